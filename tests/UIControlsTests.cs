using System.Collections.Generic;
using System.IO;
using System.Web.UI.WebControls;

using CMS.ExtendedControls;
using CMS.UIControls;

using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The page bases' gates (security attributes, global administrators, licence).
    /// </summary>
    public class UIControlsTests
    {
        // A page of the given base (in CMS.UIControls unless named in full); the user named by the query parameter "as" is the signed-in user.
        internal static string GatedPage(string baseClass)
        {
            return "<%@ Page Language=\"C#\" Inherits=\"" + (baseClass.Contains(".") ? baseClass : "CMS.UIControls." + baseClass) + "\" %>"
                + "<script runat=\"server\">protected override void OnPreInit(EventArgs e) { Context.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(Request.QueryString[\"as\"]), null); base.OnPreInit(e); }</script>"
                + "<html><body>gated content</body></html>";
        }


        [Fact]
        public void J41_GatesRefuseOrAllow()
        {
            var host = SiteHost.Create(new Dictionary<string, string>
            {
                { "categories.aspx", GatedPage("CMSCategoriesPage") },
                { "siteman.aspx", GatedPage("GlobalAdminPage") },
                { "blogs.aspx", GatedPage("CMSMyBlogsPage") },
            });

            // reader lacks CMS.Categories Read: access denied
            var refused = host.Request("GET", "/categories.aspx", "as=reader");
            Assert.Equal(302, refused.Status);
            Assert.Contains("/CMSMessages/AccessDenied.aspx?resource=CMS.Categories&permission=Read", refused.Headers["Location"]);

            // editor holds the permission and the UI elements through the role CategoryEditors
            var allowed = host.Request("GET", "/categories.aspx", "as=editor");
            Assert.Equal(200, allowed.Status);
            Assert.Contains("gated content", allowed.Body);

            Assert.Contains("/CMSMessages/AccessDenied.aspx", host.Request("GET", "/siteman.aspx", "as=editor").Headers["Location"]);
            Assert.Equal(200, host.Request("GET", "/siteman.aspx", "as=administrator").Status);

            // No licence key is made: the blogs feature is refused under the request's domain
            var licence = host.Request("GET", "/blogs.aspx", "as=administrator");
            Assert.Equal(302, licence.Status);
            Assert.Contains("/CMSMessages/LicenseLimit.aspx?feature=Blogs", licence.Headers["Location"]);
        }


        [Fact]
        public void J41_LogonSignsInAndReturnsOrShowsItsMessage()
        {
            var host = SiteHost.Create();
            const string returnUrl = "ReturnUrl=%2fCMSModules%2fCategories%2fCategories.aspx";

            var wrong = OutputFilterTests.SignIn(host, returnUrl, "editor", "wrong");
            Assert.Equal(200, wrong.Status);
            Assert.Contains("The user name or password is not valid.", wrong.Body);
            Assert.Contains("The user name or password is not valid.", OutputFilterTests.SignIn(host, returnUrl, "nobody", "editor").Body);

            // editor signs in and is back at the categories, which it may read
            var signedIn = OutputFilterTests.SignIn(host, returnUrl, "editor", "editor");
            Assert.Equal(302, signedIn.Status);
            Assert.EndsWith("/CMSModules/Categories/Categories.aspx", signedIn.Headers["Location"]);
            var page = host.Request("GET", "/CMSModules/Categories/Categories.aspx", headers: new Dictionary<string, string> { { "Cookie", OutputFilterTests.Cookie(host, signedIn) } });
            Assert.Equal(200, page.Status);
            Assert.Contains("<h1>Categories</h1>", page.Body);
        }


        [Fact]
        public void UIElementMissingAfterPermissionRedirectsToUIElementDenied()
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "categories.aspx", GatedPage("CMSCategoriesPage") } });
            host.Run(() => CMS.SettingsProvider.SqlHelperClass.ExecuteQuery("DELETE FROM CMS_RoleUIElement WHERE ElementID IN (SELECT ElementID FROM CMS_UIElement WHERE ElementName = 'Categories')", null, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery));

            var response = host.Request("GET", "/categories.aspx", "as=editor");

            Assert.Contains("/CMSMessages/AccessDenied.aspx?resource=CMS.Administration&uielement=Categories", response.Headers["Location"]);
        }


        private class ExamplePage : CMSAPIExamplePage
        {
        }


        private class Actions : HeaderActions
        {
            public void Perform(string command)
            {
                RaiseActionPerformed(this, new CommandEventArgs(command, null));
            }
        }


        [Fact]
        public void J41_TabCookieReadCodeHeaderActionsAndSilverlight()
        {
            var host = SiteHost.Create(new Dictionary<string, string>
            {
                { "settab.aspx", "<%@ Page Language=\"C#\" %><% CMS.UIControls.UIContext.PropertyTab = CMS.UIControls.PropertyTabEnum.Metadata; %>" },
                { "gettab.aspx", "<%@ Page Language=\"C#\" %><%= CMS.UIControls.UIContext.PropertyTab %>" },
                { "silverlight.aspx", "<%@ Page Language=\"C#\" %><%@ Register Assembly=\"CMS\" Namespace=\"CMS.UIControls\" TagPrefix=\"cms\" %><form runat=\"server\"><cms:SilverlightApplication ID=\"app\" runat=\"server\" ApplicationPath=\"~/ClientBin/App.xap\" /></form>" },
            });

            string cookie = host.Request("GET", "/settab.aspx").Headers["Set-Cookie"];
            Assert.Contains("CMSPropertyTab=3", cookie);
            Assert.Equal("Metadata", host.Request("GET", "/gettab.aspx", "", null, new Dictionary<string, string> { { "Cookie", "CMSPropertyTab=3" } }).Body);

            string code = Path.Combine(Path.GetTempPath(), "example.cs.txt");
            File.WriteAllText(code, "class X\n{\n    private void Before() { }\n\n    public void Create()\n    {\n        string s = \"}\"; // }\n        /* } */ char c = 'a';\n        if (s != null) { c = 'x'; }\n    }\n\n    private void After() { }\n}\n");
            var page = new ExamplePage();
            var box = new ExtendedTextArea();
            page.Controls.Add(box);
            page.ReadCode(code, "Create");
            Assert.StartsWith("public void Create()", box.Text);
            Assert.Contains("if (s != null) { c = 'x'; }", box.Text);
            Assert.DoesNotContain("After", box.Text);

            var actions = new Actions();
            string performed = null;
            actions.ActionPerformed += (sender, e) => performed = e.CommandName;
            actions.Perform("save");
            Assert.Equal("save", performed);

            string silverlight = host.Request("GET", "/silverlight.aspx").Body;
            Assert.Contains("<object", silverlight);
            Assert.Contains("/ClientBin/App.xap?guid=", silverlight);
        }
    }
}
