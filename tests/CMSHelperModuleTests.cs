/*
 * Checks that the CMS.CMSHelper module answers commands looked up by name through
 * ModuleEntry.ProcessModuleCommand. Commands runs inside a request from a page the test adds, so a
 * current site and user exist. It prepares a user, a directory tree and a password mail, runs each
 * command, and joins the results with spaces. The test compares that string, then checks the one
 * mail caught by a local SMTP receiver.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CMS.DataEngine;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The commands of the CMS.CMSHelper module, run by name in a request of the site.
    /// </summary>
    public class CMSHelperModuleTests
    {
        /// <summary>
        /// Runs each command of the module (from the page cmd.aspx) and returns their results.
        /// </summary>
        public static string Commands(string dir)
        {
            Func<string, object[], object> run = (name, parameters) => ModuleEntry.ProcessModuleCommand("CMS.CMSHelper", name, parameters);
            var user = UserInfoProvider.GetUserInfo("editor");
            user.Email = "editor@localhost";
            // Element 7 starts false and is read back after SendUserPassword, which is expected to
            // have set it to true in this array.
            var password = new object[] { user, "secret", null, "Membership.Password", "Default", "site@localhost", null, false };
            System.IO.Directory.CreateDirectory(dir + "/from/sub");
            System.IO.File.WriteAllText(dir + "/from/sub/a.txt", "a");
            var results = new List<object>
            {
                run("ResolveMacros", new object[] { "{% CMSContext.CurrentSiteName %}" }),
                run("ResolveMacrosWithParameters", new object[] { "{% a %}", new[,] { { "a", "<b>" } }, true }),
                ((UserInfo)run("GetCurrentUser", null)).UserName,
                run("GetCurrentDocument", null) == null,
                run("GetCurrentSiteName", null),
                run("GetCurrentSiteId", null),
                run("GetCampaign", null) == null,
                run("ViewModeIsLiveSite", null),
                run("IsLiveSite", null),
                run("ClearHashtables", new object[] { false }) == null,
                run("SystemVersionNumber", null) != null,
                run("GetFileCacheDependency", new object[] { dir + "/from/sub/a.txt" }).GetType().Name,
                run("touchkeys", new object[] { new List<string> { "key" }, false, false }) == null,
                run("LocalizeString", new object[] { "x" }),
                run("CopyDirectory", new object[] { dir + "/from", dir + "\\to" }) == null && System.IO.File.Exists(dir + "/to/sub/a.txt"),
                run("SendUserPassword", password) == null && (bool)password[7]
            };
            try
            {
                // A wrong argument type is expected to throw InvalidCastException, and the
                // exception's name becomes the last result.
                run("ClearHashtables", new object[] { 1 });
            }
            catch (InvalidCastException ex)
            {
                results.Add(ex.GetType().Name);
            }
            return string.Join(" ", results);
        }


        [Fact]
        public void CommandsRunByName()
        {
            using (var smtp = new SmtpReceiver())
            {
                var host = SiteHost.Create(new Dictionary<string, string> { { "cmd.aspx", "<%@ Page Language=\"C#\" %><%= CMS.Tests.CMSHelperModuleTests.Commands(Request.QueryString[\"dir\"]) %>" } });
                // Points the site's mail server at the receiver before the request sends the
                // password mail.
                Keys.Set(host, "CMSSMTPServer", "127.0.0.1:" + smtp.Port);

                // The directory is passed as a query parameter because Commands builds its file
                // tree under it.
                var response = host.Request("GET", "/cmd.aspx", "dir=" + smtp.Dir + "-files");

                Assert.Equal("Default &lt;b&gt; public True Default 1 True True True True True CMSCacheDependency True x True True InvalidCastException", response.Body);
                Assert.Equal(new[] { "editor@localhost|Your password|<p>Your user name is editor and your password is secret.</p>" }, smtp.Mails(1));
            }
        }
    }
}
