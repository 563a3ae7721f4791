/*
 * Tests that a blog post's pending trackback pings are sent by a scheduled sender task after an
 * ordinary request to the site. StartReceiver launches a receiver process under mono on the first
 * free port of 8120-8129. BlogCase, run inside the site host, creates the blog, a post whose
 * pinged URLs point at that port, one sender task for the post and one for a nonexistent document.
 * The test then polls the post's stored URL list until no entry is ready, and checks the statuses,
 * the ping recorded by the receiver and both task results.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

using CMS.DocumentEngine;
using CMS.Scheduler;
using CMS.SiteProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The scheduled task TrackbackSender (028) pings the trackback URLs of a blog post, in the
    /// background after a request, at the stand-in receiver (stubs/Trackback, on the first free port of
    /// 8120-8129).
    /// </summary>
    public class BlogTests
    {
        [Serializable]
        private class BlogCase
        {
            public int Port;

            /// <summary>
            /// The blog /Blog ("My blog") with the post /Blog/Hello pinging a trackback path and an
            /// unknown path, and the sender tasks for the post and for a missing document.
            /// </summary>
            public void Create()
            {
                var tree = new TreeProvider(UserInfoProvider.GetUserInfo("administrator"));
                var blog = new TreeNode("cms.blog") { DocumentName = "Blog" };
                blog.SetValue("BlogName", "My blog");
                DocumentHelper.InsertDocument(blog, 1, tree);

                var post = new TreeNode("cms.blogpost") { DocumentName = "Hello" };
                post.SetValue("BlogPostTitle", "Hello");
                // The test expects this to reach the receiver as the excerpt Some bold text, with
                // tags removed and the newline turned into a space.
                post.SetValue("BlogPostSummary", "<p>Some <b>bold</b>\ntext</p>");
                // Every entry starts as ready with an empty error and message, and {0} is filled
                // with the path on the receiver.
                string url = "<url value=\"http://127.0.0.1:" + Port + "{0}\" status=\"ready\" error=\"\" message=\"\" />";
                post.SetValue("BlogPostPingedUrls", "<trackbacks>" + string.Format(url, "/trackback/1") + string.Format(url, "/other") + "</trackbacks>");
                DocumentHelper.InsertDocument(post, blog.NodeID, tree);

                // Document 999 is expected to be missing, which gives the second task the result
                // Blog post not found!
                foreach (int id in new[] { post.DocumentID, 999 })
                {
                    // A next run time one minute in the past makes each task due at once.
                    TaskInfoProvider.SetTaskInfo(new TaskInfo { TaskName = "Trackbacks" + id, TaskEnabled = true, TaskAssemblyName = "CMS.Blogs", TaskClass = "CMS.Blogs.TrackbackSender", TaskData = id.ToString(), TaskNextRunTime = DateTime.Now.AddMinutes(-1), TaskInterval = "once;2024-01-01T00:00:00;1" });
                }
            }
        }


        private static string PingedUrls()
        {
            // Reads the post back from the database rather than using the inserted node, so the
            // sender's updates are visible.
            return Convert.ToString(new TreeProvider().SelectSingleNode("Default", "/Blog/Hello", "en-US", false, null, false).GetValue("BlogPostPingedUrls"));
        }


        private static string TaskResults()
        {
            // Results are joined in TaskID order, so the post's task comes first, and an empty
            // first part means it finished with no result text.
            return string.Join("|", TaskInfoProvider.GetTasks("TaskName LIKE 'Trackbacks%'", "TaskID", 0, null).Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => r["TaskLastResult"]));
        }


        /// <summary>
        /// Starts the trackback receiver on the first free port of 8120-8129.
        /// </summary>
        private static Process StartReceiver(string record, out int port)
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(BlogTests).Assembly.Location), "TrackbackStub.exe");
            for (port = 8120; port < 8130; port++)
            {
                // A receiver that prints a first line is taken as bound to its port. One that
                // exits without output closes stdout, so ReadLine returns null and the next port
                // is tried.
                var process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " \"" + record + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
                if (process.StandardOutput.ReadLine() != null)
                {
                    return process;
                }
                process.WaitForExit();
            }
            throw new Exception("No free port for the trackback receiver in 8120-8129.");
        }


        [Fact]
        public void TrackbackSenderPingsThePostsUrlsAfterARequestAndMarksThemPinged()
        {
            // The receiver appends each ping to this file, tab-separated, with the form body as
            // the second field.
            string record = Path.GetTempFileName();
            int port;
            Process receiver = StartReceiver(record, out port);
            try
            {
                var host = SiteHost.Create();
                host.Run(new BlogCase { Port = port }.Create);

                // A plain request to the root is what lets the scheduler run the due tasks in the
                // background.
                host.Request("GET", "/");

                string pinged = host.Eval(PingedUrls);
                // Polls for up to ten seconds while any entry still has the status ready.
                for (int i = 0; (i < 100) && pinged.Contains("ready"); i++)
                {
                    Thread.Sleep(100);
                    pinged = host.Eval(PingedUrls);
                }
                string url = "<url value=\"http://127.0.0.1:" + port + "{0}\" status=\"pinged\" error=\"{1}\" message=\"{2}\" />";
                // The known path ends with error false and no message, while the unknown path ends
                // with error true and the receiver's message.
                Assert.Equal("<trackbacks>" + string.Format(url, "/trackback/1", "false", "") + string.Format(url, "/other", "true", "Unknown trackback path /other.") + "</trackbacks>", pinged);

                var ping = HttpUtility.ParseQueryString(File.ReadAllLines(record)[0].Split('\t')[1]);
                Assert.Equal("Hello|Some bold text|My blog", ping["title"] + "|" + ping["excerpt"] + "|" + ping["blog_name"]);
                // The url sent is the post's permanent link: a 36-character GUID followed by the
                // document name.
                Assert.Matches("^http://[^/]+/permanent/[0-9a-f-]{36}/Hello\\.aspx$", ping["url"]);
                Assert.Equal("|Blog post not found!", host.Eval(TaskResults));
            }
            finally
            {
                // Runs even on failure, so the receiver frees its port and the record file is
                // removed.
                receiver.Kill();
                File.Delete(record);
            }
        }
    }
}
