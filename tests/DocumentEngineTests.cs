/*
 * Builds documents in a fresh site database and reads them back through TreeHelper on a hosted
 * page. Checks selection by path, culture, class, publish window and user. Also runs FileImport
 * outside a request and inside a fake one. CreateNews sets up the documents for the selection
 * page, and ImportTwoFiles sets up the import tests. Each of these returns a string that its test
 * compares as a whole. FileImport errors are turned into their messages, and a licence refusal
 * becomes a marker at the front of the result, so the tests can compare what was created and which
 * source files are left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;

using CMS.DocumentEngine;
using CMS.FileManager;
using CMS.LicenseProvider;
using CMS.SiteProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// 065 document engine through 001 TreeHelper and 029 FileImport, over a fresh
    /// database of the site.
    /// </summary>
    public class DocumentEngineTests
    {
        /// <summary>
        /// Each part is separated by '|'. The de-DE lookups differ only in their fourth argument:
        /// false gives null, and true falls back to the en-US version. The class filter cms.file
        /// lists only First. The reader user gets null and the administrator gets the document.
        /// Show prints "null" for a missing node.
        /// </summary>
        private const string SelectPage = "<%@ Page Language=\"C#\" %><%@ Import Namespace=\"CMS.CMSHelper\" %><%@ Import Namespace=\"System.Linq\" %>"
            + "<%= Show(TreeHelper.SelectSingleNode(\"/News/First\")) %>|<%= Show(TreeHelper.GetDocument(\"Default\", \"/News/First\", \"de-DE\", false, null, true)) %>"
            + "|<%= Show(TreeHelper.GetDocument(\"Default\", \"/News/First\", \"de-DE\", true, null, true)) %>"
            + "|<%= string.Join(\",\", TreeHelper.SelectNodes(\"/News/%\", false, \"cms.file\").Tables.Cast<System.Data.DataTable>().SelectMany(t => t.Rows.Cast<System.Data.DataRow>()).Select(r => r[\"DocumentName\"])) %>"
            + "|<%= Show(TreeHelper.GetDocument(\"Default\", \"/News/First\", \"en-US\", false, null, true, true, CMS.SiteProvider.UserInfoProvider.GetUserInfo(\"reader\"))) %>"
            + "|<%= Show(TreeHelper.GetDocument(\"Default\", \"/News/First\", \"en-US\", false, null, true, true, CMS.SiteProvider.UserInfoProvider.GetUserInfo(\"administrator\"))) %>"
            + "<script runat=\"server\">string Show(CMS.DocumentEngine.TreeNode n) { return (n == null) ? \"null\" : n.DocumentName + \"/\" + n.DocumentCulture; }</script>";


        /// <summary>
        /// /News (folder) with the files First, Old (expired yesterday), Future (published from
        /// tomorrow) and the blog Blog, all in en-US.
        /// </summary>
        private static string CreateNews()
        {
            // The documents are inserted as the administrator.
            var tree = new TreeProvider(UserInfoProvider.GetUserInfo("administrator"));
            var news = new TreeNode("CMS.Folder") { DocumentName = "News" };
            DocumentHelper.InsertDocument(news, 1, tree);
            foreach (var name in new[] { "First", "Old", "Future", "Blog" })
            {
                // Blog is created with a different class, so a cms.file filter leaves it out.
                var node = new TreeNode((name == "Blog") ? "cms.blog" : "cms.file") { DocumentName = name };
                // Blog sets BlogName and the file documents set FileName, each to the document
                // name.
                node.SetValue((name == "Blog") ? "BlogName" : "FileName", name);
                if (name == "Old")
                {
                    // Expired one day before now, so Old is left out of published selections.
                    node.DocumentPublishTo = DateTime.Now.AddDays(-1);
                }
                if (name == "Future")
                {
                    // Published only from one day after now, so Future is not yet visible. Both
                    // dates are relative to the current time, so the test never goes stale.
                    node.DocumentPublishFrom = DateTime.Now.AddDays(1);
                }
                DocumentHelper.InsertDocument(node, news.NodeID, tree);
            }
            return "";
        }


        [Fact]
        public void TreeHelperSelectsPublishedDocumentsByPathCultureClassAndPermission()
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "select.aspx", SelectPage } });
            host.Eval(CreateNews);

            var response = host.Request("GET", "/select.aspx");

            Assert.Equal("First/en-US|null|First/en-US|First|null|First/en-US", response.Body);
        }


        /// <summary>
        /// Imports a\b\x.txt and a\b\y.txt under the root as the administrator, deleting the sources;
        /// returns the folders and files made, the bytes of x.txt's attachment and whether the sources are left.
        /// </summary>
        private static string ImportTwoFiles()
        {
            // A new directory named after a GUID keeps the source files apart from earlier runs.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string[] files = { Path.Combine(dir, "x.txt"), Path.Combine(dir, "y.txt") };
            File.WriteAllText(files[0], "bytes of x");
            File.WriteAllText(files[1], "y");
            string result = "";
            try
            {
                // The second array gives the target paths under "/", built from the
                // backslash-separated segments. The final true deletes the sources after the
                // import.
                FileImport.ImportFiles("Default", "/", "en-US", files, new[] { "a\\b\\x.txt", "a\\b\\y.txt" }, UserInfoProvider.GetUserInfo("administrator").UserID, true);
            }
            catch (LicenseException)
            {
                // When the licence is refused, the result starts with this marker. The listing and
                // source count below are still added.
                result = "licence refused|";
            }

            var tree = new TreeProvider();
            // Lists all folders and files of the site, ordered by alias path. Each folder appears
            // once even though both files share it.
            var all = tree.SelectNodes("Default", "/%", "##ALL##", false, "cms.folder;cms.file", null, "NodeAliasPath", -1, false);
            result += string.Join(",", all.Tables.Cast<System.Data.DataTable>().SelectMany(t => t.Rows.Cast<System.Data.DataRow>()).Select(r => r["NodeAliasPath"]));
            var x = tree.SelectSingleNode("Default", "/a/b/x.txt", "en-US", false, "cms.file", true);
            if (x != null)
            {
                // The file document stores its attachment's GUID, which is passed as a query
                // parameter to find the stored bytes.
                var attachment = CMS.DataEngine.ConnectionHelper.ExecuteQuery("cms.attachment.selectall", new object[,] { { "@GUID", x.GetValue("FileAttachment"), null } }, "AttachmentGUID = @GUID");
                // The bytes are decoded as UTF-8, so they compare equal to the text written to
                // x.txt.
                result += "|" + System.Text.Encoding.UTF8.GetString((byte[])attachment.Tables[0].Rows[0]["AttachmentBinary"]);
            }
            // Counts the source files still on disk: 0 after a successful import with deletion, 2
            // when the import was refused.
            return result + "|" + files.Count(File.Exists);
        }


        [Fact]
        public void FileImportCreatesFoldersOnceAndFilesWithTheirBytesOutsideARequest()
        {
            var host = SiteHost.Create();

            Assert.Equal("/a,/a/b,/a/b/x.txt,/a/b/y.txt|bytes of x|0", host.Eval(ImportTwoFiles));
        }


        [Fact]
        public void FileImportUnderARequestDomainNeedsTheSecurityLicence()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                // Setting a current HttpContext makes the import run as if inside a web request.
                HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
                return ImportTwoFiles();
            });

            // The licence was refused, nothing was created, and both source files remain.
            Assert.Equal("licence refused||2", result);
        }


        [Theory]
        [InlineData(99, "/", "[FileImport.ImportFiles]: User ID '99' not found.")]
        [InlineData(2, "/Missing", "[FileImport.ImportFiles]: Target node '/Missing' does not exist.")]
        public void FileImportRefusesAnUnknownUserOrTarget(int userId, string target, string message)
        {
            var host = SiteHost.Create();

            // The theory's values are copied into an ImportCase, whose Import method runs inside
            // the host.
            string result = host.Eval(new ImportCase { UserID = userId, Target = target }.Import);

            Assert.Equal(message, result);
        }


        [Serializable]
        private class ImportCase
        {
            public int UserID;
            public string Target;

            public string Import()
            {
                try
                {
                    // Only the user and the target differ between rows. The source path and a null
                    // list of target paths are never reached when the user or target check fails.
                    FileImport.ImportFiles("Default", Target, "en-US", new[] { "/nonexistent/x.txt" }, null, UserID, false);
                    return "imported";
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }
        }
    }
}
