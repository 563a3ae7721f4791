using System.Collections.Generic;
using System.Web.Security;

using Xunit;

namespace CMS.Tests
{
    public class OutputFilterTests
    {
        [Fact]
        public void HtmlResponseGoesThroughTheOutputFilter()
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "page.aspx", "<%@ Page Language=\"C#\" %><a href=\"~/x.aspx\">x</a>" } });

            var response = host.Request("GET", "/page.aspx");

            Assert.Contains("<a href=\"/x.aspx\">", response.Body);
        }


        [Fact]
        public void FormPostAtExpiredLoginIsRestoredAfterLogin()
        {
            var host = SiteHost.Create(new Dictionary<string, string>
            {
                { "secure/web.config", "<configuration><system.web><authorization><deny users=\"?\" /></authorization></system.web></configuration>" },
                { "secure/form.aspx", "<%@ Page Language=\"C#\" %>form" }
            });
            host.Request("GET", "/");
            string auth = host.Eval(() => FormsAuthentication.FormsCookieName + "=" + FormsAuthentication.Encrypt(new FormsAuthenticationTicket("admin", false, 20)));
            // The setting is taken up on an authenticated request
            host.Request("GET", "/secure/form.aspx", headers: new Dictionary<string, string> { { "Cookie", auth } });

            // The post of a user whose login has expired is saved, and the user is sent to log in
            var post = host.Request("POST", "/secure/form.aspx", body: "field=posted+value");
            Assert.Equal(302, post.Status);
            string stateCookie = post.Headers["Set-Cookie"].Split(';')[0];
            Assert.StartsWith("FormState=", stateCookie);

            // Back after the login, the page gets the saved form to post again
            var back = host.Request("GET", "/secure/form.aspx", headers: new Dictionary<string, string> { { "Cookie", auth + "; " + stateCookie } });
            Assert.Contains("name=\"field\" value=\"posted value\"", back.Body);
            Assert.DoesNotContain("form</", back.Body);
        }
    }
}
