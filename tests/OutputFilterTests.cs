using System.Collections.Generic;
using System.Linq;
using System.Web.Security;

using Xunit;

namespace CMS.Tests
{
    public class OutputFilterTests
    {
        [Fact]
        public void HtmlResponseGoesThroughTheOutputFilter()
        {
            var host = SiteHost.Create(new Dictionary<string, string>
            {
                { "page.aspx", "<%@ Page Language=\"C#\" %><a href=\"~/x.aspx\">x</a>" },
                { "logged.aspx", "<%@ Page Language=\"C#\" %><% CMS.OutputFilter.OutputHelper.LogCurrentOutputToFile = true; %>logged page" }
            });

            var response = host.Request("GET", "/page.aspx");

            Assert.Contains("<a href=\"/x.aspx\">", response.Body);

            // A request whose output is to be logged goes to the output log
            host.Request("GET", "/logged.aspx");
            Assert.Contains("logged page", host.Eval(() => System.IO.File.ReadAllText(CMS.GlobalHelper.URLHelper.GetPhysicalPath("~/App_Data/logs/output.log"))));
        }


        // Posts the user name and password to the site's logon page with the query (its ReturnUrl) and cookies.
        internal static Response SignIn(SiteHost host, string query, string userName, string password, string cookies = null)
        {
            return host.Request("POST", "/CMSPages/logon.aspx", query, "UserName=" + userName + "&Password=" + password,
                (cookies != null) ? new Dictionary<string, string> { { "Cookie", cookies } } : null);
        }


        // "name=value" of the cookie the response sets, the forms authentication cookie when no name is given.
        internal static string Cookie(SiteHost host, Response response, string name = null)
        {
            name = name ?? host.Eval(() => FormsAuthentication.FormsCookieName);
            return response.Headers["Set-Cookie"].Split('\n').Select(c => c.Split(';')[0]).First(c => c.StartsWith(name + "="));
        }


        [Fact]
        public void FormPostAtExpiredLoginIsRestoredAfterLogin()
        {
            var host = SiteHost.Create(new Dictionary<string, string>
            {
                { "secure/web.config", "<configuration><system.web><authorization><deny users=\"?\" /></authorization></system.web></configuration>" },
                { "secure/form.aspx", "<%@ Page Language=\"C#\" %>form" }
            });
            // The setting is taken up on an authenticated request
            string auth = Cookie(host, SignIn(host, "", "editor", "editor"));
            host.Request("GET", "/secure/form.aspx", headers: new Dictionary<string, string> { { "Cookie", auth } });

            // The post of a user whose login has expired is saved, and the user is sent to log in
            var post = host.Request("POST", "/secure/form.aspx", body: "field=posted+value");
            Assert.Equal(302, post.Status);
            string login = post.Headers["Location"];
            Assert.StartsWith("/CMSPages/logon.aspx?ReturnUrl=", login);
            string stateCookie = Cookie(host, post, "FormState");

            // The logon page returns to the page, which gets the saved form to post again
            var signedIn = SignIn(host, login.Substring(login.IndexOf('?') + 1), "editor", "editor", stateCookie);
            Assert.Equal(302, signedIn.Status);
            Assert.EndsWith("/secure/form.aspx", signedIn.Headers["Location"]);
            var back = host.Request("GET", "/secure/form.aspx", headers: new Dictionary<string, string> { { "Cookie", Cookie(host, signedIn) + "; " + stateCookie } });
            Assert.Contains("name=\"field\" value=\"posted value\"", back.Body);
            Assert.DoesNotContain("form</", back.Body);
        }
    }
}
