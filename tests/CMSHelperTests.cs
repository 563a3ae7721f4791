/*
 * Tests how the site resolves the current site and user of a request, and what that user may do.
 * Requests carry a forms authentication cookie made by AuthCookie inside the host. Small pages
 * added to the site print the current site, the user and the session's original user, or call the
 * parameter checks or impersonation. PermissionCase and CookieMaker are serializable objects whose
 * methods run inside the host through Eval. The impersonation tests follow redirects and cookies
 * by hand and check the event log entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;

using CMS.CMSHelper;
using CMS.DataEngine;
using CMS.DocumentEngine;
using CMS.EventLog;
using CMS.GlobalHelper;
using CMS.SiteProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// 001 current context in the site over a fresh database: the current user and site of a
    /// request, the parameter checks of parameters.config, the current user's
    /// permission checks and impersonation.
    /// </summary>
    public class CMSHelperTests
    {
        /// <summary>
        /// The third part, OriginalUserName, stays empty unless the session holds an impersonation.
        /// </summary>
        private const string WhoamiPage = "<%@ Page Language=\"C#\" %><%= CMS.CMSHelper.CMSContext.CurrentSiteName %> / <%= CMS.CMSHelper.CMSContext.CurrentUser.UserName %> / <%= Session[\"OriginalUserName\"] %>";

        /// <summary>
        /// Takes the target user and return url from the query string, and writes stayed only if
        /// UserImpersonate returns without ending the response.
        /// </summary>
        private const string ImpersonatePage = "<%@ Page Language=\"C#\" %><% CMS.CMSHelper.CMSContext.CurrentUser.UserImpersonate(CMS.SiteProvider.UserInfoProvider.GetUserInfo(Request.QueryString[\"user\"]), Request.QueryString[\"url\"], true); %>stayed";


        [Theory]
        [InlineData(null, "Default / public / ")]
        [InlineData("administrator", "Default / administrator / ")]
        [InlineData("nobody", "Default / public / ")]
        public void CurrentUserAndSiteOfARequestComeFromTheDatabase(string signedIn, string expected)
        {
            // Requests of the test host come to 127.0.0.1, the domain of the site Default
            var host = SiteHost.Create(new Dictionary<string, string> { { "whoami.aspx", WhoamiPage } });
            var headers = new Dictionary<string, string>();
            if (signedIn != null)
            {
                // A cookie for nobody is still sent and is expected to leave the request as the
                // public user.
                headers["Cookie"] = AuthCookie(host, signedIn);
            }

            var response = host.Request("GET", "/whoami.aspx", "", null, headers);

            Assert.Equal(expected, response.Body);
        }


        /// <summary>
        /// The shipped parameters.config allows every parameter under /%, only returnurl under
        /// /cmspages/%, and only returnurl on the page CMSMessages/RestorePostback.aspx.
        /// </summary>
        [Theory]
        [InlineData("CheckPath(\"/products/shoes\")", "foo=1", 200, "ok")]
        [InlineData("CheckPath(\"/cmspages/logon.aspx\")", "ReturnUrl=%2f", 200, "ok")]
        [InlineData("CheckPath(\"/cmspages/logon.aspx\")", "returnurl=%2f&foo=1", 404, null)]
        [InlineData("CheckPage(\"~/CMSMessages/RestorePostback.aspx\")", "returnurl=%2f", 200, "ok")]
        [InlineData("CheckPage(\"~/CMSMessages/RestorePostback.aspx\")", "foo=1", 404, null)]
        public void ParametersConfigDecidesWhichParametersARequestMayHave(string check, string query, int status, string body)
        {
            // The check expression is spliced into the page code, so each row runs CheckPath or
            // CheckPage against its own query.
            var host = SiteHost.Create(new Dictionary<string, string> { { "check.aspx", "<%@ Page Language=\"C#\" %><% CMS.CMSHelper.CheckParameters." + check + "; %>ok" } });

            var response = host.Request("GET", "/check.aspx", query);

            Assert.Equal(status, response.Status);
            // For rejected queries the status alone is checked, as 404.
            if (body != null)
            {
                Assert.Equal(body, response.Body);
            }
        }


        [Fact]
        public void ReportedParametersFailTheRequestNamingTheInvalidOnes()
        {
            var host = SiteHost.Create(new Dictionary<string, string>
            {
                { "check.aspx", "<%@ Page Language=\"C#\" %><% CMS.CMSHelper.CheckParameters.ReportParameters = true; try { CMS.CMSHelper.CheckParameters.CheckPath(\"/cmspages/logon.aspx\"); } catch (CMS.CMSHelper.InvalidParametersException e) { Response.Write(e.Message); } %>" }
            });

            var response = host.Request("GET", "/check.aspx", "returnurl=%2f&foo=1&bar=2");

            // The message quotes the raw URL and lists, one per line, only the parameters not
            // allowed under the checked path.
            Assert.Equal("Invalid parameters: '/check.aspx?returnurl=%2f&foo=1&bar=2'\n\nQueryString parameters: \nfoo\nbar\n\nTo allow additional parameters, edit the parameters.config file. Current path: '/cmspages/logon.aspx'.", response.Body);
        }


        /// <summary>
        /// editor holds CMS.Content Modify and the UI element Content through the role Editors
        /// (granted CMS.EventLog Modify here too), reader holds nothing, administrator is a
        /// global administrator.
        /// </summary>
        [Theory]
        [InlineData("editor", "True True True Allowed False")]
        [InlineData("reader", "False False False Denied False")]
        [InlineData("administrator", "True True True Allowed True")]
        public void CurrentUserPermissionsPerResourceUIElementAndObject(string userName, string expected)
        {
            var host = SiteHost.Create();

            string result = host.Eval(new PermissionCase { UserName = userName }.Run);

            Assert.Equal(expected, result);
        }


        [Serializable]
        public class PermissionCase
        {
            public string UserName;

            public string Run()
            {
                // Adds the resource CMS.EventLog with a Modify permission and grants it to the
                // role Editors, so the per-object check on an event log entry has a permission to
                // find.
                var resource = new DataClass("cms.resource");
                resource.SetValue("ResourceName", "CMS.EventLog");
                resource.Insert();
                var permission = new DataClass("cms.permission");
                permission.SetValue("PermissionName", "Modify");
                permission.SetValue("ResourceID", resource.DataRow["ResourceID"]);
                permission.Insert();
                GlobalPermissionProvider.SetRolePermission(ValidationHelper.GetInteger(RoleInfoProvider.GetRoles("RoleName = 'Editors'", null).Tables[0].Rows[0]["RoleID"], 0), ValidationHelper.GetInteger(permission.DataRow["PermissionID"], 0));

                HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
                try
                {
                    var user = new CurrentUserInfo(UserInfoProvider.GetUserInfo(UserName), true);
                    // The results follow the expected strings in order: resource, UI element,
                    // object, document, then membership of group 1.
                    return user.IsAuthorizedPerResource("CMS.Content", "Modify")
                        + " " + user.IsAuthorizedPerUIElement("CMS.Content", "Content")
                        + " " + user.IsAuthorizedPerObject(PermissionsEnum.Modify, new EventLogInfo(), CMSContext.CurrentSiteName)
                        + " " + user.IsAuthorizedPerDocument(new TreeNode { NodeSiteID = CMSContext.CurrentSiteID }, NodePermissionsEnum.Modify)
                        + " " + user.IsGroupMember(1);
                }
                finally
                {
                    HttpContext.Current = null;
                }
            }
        }


        [Fact]
        public void GlobalAdministratorImpersonatesAnotherUser()
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "whoami.aspx", WhoamiPage }, { "impersonate.aspx", ImpersonatePage } });

            var response = host.Request("GET", "/impersonate.aspx", "user=editor&url=~/whoami.aspx", null, new Dictionary<string, string> { { "Cookie", AuthCookie(host, "administrator") } });

            Assert.Equal(302, response.Status);
            Assert.EndsWith("/whoami.aspx", response.Headers["Location"]);
            // Keeps only the name=value part of each Set-Cookie line and sends them back together
            // on the next request.
            var cookies = response.Headers["Set-Cookie"].Split('\n').Select(c => c.Split(';')[0]).ToArray();
            Assert.Equal("Default / editor / administrator", host.Request("GET", "/whoami.aspx", "", null, new Dictionary<string, string> { { "Cookie", string.Join("; ", cookies) } }).Body);
            Assert.Equal("Impersonate|User administrator has logged in as user editor.", host.Eval(() =>
            {
                // The first Administration entry is expected to be the one written by the
                // impersonation.
                var row = new EventLogProvider().GetObjectQuery().WhereEquals("Source", "Administration").First();
                return row.EventCode + "|" + row.EventDescription;
            }));
        }


        [Fact]
        public void ImpersonatingAUserWhoIsNoEditorEndsAtTheSiteRootThroughTheRedirectPage()
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "impersonate.aspx", ImpersonatePage } });

            var response = host.Request("GET", "/impersonate.aspx", "user=reader", null, new Dictionary<string, string> { { "Cookie", AuthCookie(host, "administrator") } });

            Assert.Equal(302, response.Status);
            // The expected target is the site root, reached through the redirect page with
            // frame=top.
            Assert.EndsWith("/CMSMessages/Redirect.aspx?frame=top&url=~/", response.Headers["Location"]);
            Assert.Contains("top.location.href = '/';", host.Request("GET", "/CMSMessages/Redirect.aspx", "frame=top&url=~/").Body);
            // Without frame=top the redirect page answers with a plain HTTP redirect instead of
            // script.
            Assert.EndsWith("/whoami.aspx", host.Request("GET", "/CMSMessages/Redirect.aspx", "url=~/whoami.aspx").Headers["Location"]);
        }


        [Fact]
        public void UserWhoIsNoAdministratorCannotImpersonate()
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "impersonate.aspx", ImpersonatePage } });

            var response = host.Request("GET", "/impersonate.aspx", "user=administrator", null, new Dictionary<string, string> { { "Cookie", AuthCookie(host, "editor") } });

            Assert.Equal(200, response.Status);
            Assert.Equal("stayed", response.Body);
            // No forms authentication cookie may be issued, so the editor's identity stays
            // unchanged.
            Assert.False(response.Headers.ContainsKey("Set-Cookie") && response.Headers["Set-Cookie"].Contains(".ASPXAUTH"));
        }


        /// <summary>
        /// Forms authentication cookie of the user, made in the site.
        /// </summary>
        internal static string AuthCookie(SiteHost host, string userName)
        {
            // Made inside the host so the ticket is encrypted with the site's own forms settings
            // and keys.
            return host.Eval(new CookieMaker { UserName = userName }.Make);
        }


        [Serializable]
        public class CookieMaker
        {
            public string UserName;

            public string Make()
            {
                // A non-persistent ticket valid for 20 minutes, under the configured cookie name.
                return FormsAuthentication.FormsCookieName + "=" + FormsAuthentication.Encrypt(new FormsAuthenticationTicket(UserName, false, 20));
            }
        }
    }
}
