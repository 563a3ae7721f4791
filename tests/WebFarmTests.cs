/*
 * Runs two hosted site instances as servers A and B of a web farm that share one data directory,
 * and checks how synchronization tasks are queued, run and announced. Server.Join runs first
 * inside each host to set its server name, and B is given A's App_Data folder so both hosts reach
 * the same data. Farm registers both servers and creates two tasks from A, and ServerTasks reads
 * the pending task rows back through A after each step. The second test drives the URL updater,
 * the async updater's queue and the thread queue processor inside one host and compares a single
 * returned string.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;

using CMS.Base;
using CMS.DataEngine;
using CMS.SettingsProvider;
using CMS.WebFarmSync;
using WebFarmUpdaterAsync = CMS.WebFarmSync.WebFarmUpdaterAsync;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Two servers A and B of a web farm on one database: tasks made in A wait for B, whose web farm
    /// updater page runs them behind the licence check.
    /// </summary>
    public class WebFarmTests
    {
        /// <summary>
        /// Marked serializable because its Join method is passed as a delegate into a host's Run,
        /// and Join must come before any farm code in that host because it sets the server name.
        /// </summary>
        [Serializable]
        private class Server
        {
            public string Name;
            public string DataDirectory;

            public void Join()
            {
                // Only B gets a data directory, so B uses A's App_Data instead of its own and sees
                // the tasks A creates.
                if (DataDirectory != null)
                {
                    AppDomain.CurrentDomain.SetData("DataDirectory", DataDirectory);
                }
                SystemContext.ServerName = Name;
            }
        }


        /// <summary>
        /// Turns on the web farm setting, registers A and B as enabled servers with URLs on one
        /// local port, empties the task queue and creates two tasks. It is run in A, and the first
        /// assertion expects both tasks to be addressed to B only.
        /// </summary>
        private static void Farm()
        {
            SettingsKeyProvider.SetValue(new SettingsKeyInfo { KeyName = "CMSWebFarmEnabled", KeyValue = "True" });
            foreach (string name in new[] { "A", "B" })
            {
                WebFarmServerInfoProvider.SetWebFarmServerInfo(new WebFarmServerInfo { ServerName = name, ServerDisplayName = name, ServerURL = "http://127.0.0.1:8169/" + name, ServerEnabled = true });
            }
            // Clearing first makes the later string comparisons see only the tasks created here.
            WebSyncHelper.Clear(false);
            WebSyncHelper.CreateTask("CLEARWEBFARMSERVERS", "cms.webfarmserver", null, null);
            WebSyncHelper.CreateTask("TouchCacheMethod", "settingskeyprovider", null, null);
        }


        /// <summary>
        /// Lists every pending server-task row, ordered by TaskID, as server name, task type and
        /// error message joined with " | ". A task with no error ends in a trailing space, so "B
        /// CLEARWEBFARMSERVERS " followed by the separator gives the two spaces in the first
        /// expected string.
        /// </summary>
        private static string ServerTasks()
        {
            var rows = ConnectionHelper.ExecuteQuery("cms.webfarmservertask.selectall", null, null, "TaskID", 0, null).Tables[0].Rows.Cast<DataRow>();
            // A task that server B runs and deletes between the two queries is left out
            return string.Join(" | ", from r in rows
                                      let task = ConnectionHelper.ExecuteQuery("cms.webfarmtask.select", new object[,] { { "@ID", r["TaskID"], null } }).Tables[0]
                                      where task.Rows.Count > 0
                                      select WebFarmServerInfoProvider.GetWebFarmServerInfo(Convert.ToInt32(r["ServerID"])).ServerName + " " + new WebFarmTaskInfo(task.Rows[0]).TaskType + " " + r["ErrorMessage"]);
        }


        [Fact]
        public void TaskOfAWaitsForBWhoseUpdaterPageRunsItBehindTheLicence()
        {
            var a = SiteHost.Create();
            var b = SiteHost.Create();
            a.Run(new Server { Name = "A" }.Join);
            // Evaluated inside A so the path is A's application root, which B then uses as its
            // data directory.
            string data = a.Eval(() => System.IO.Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data"));
            b.Run(new Server { Name = "B", DataDirectory = data }.Join);

            a.Run(Farm);
            Assert.Equal("B CLEARWEBFARMSERVERS  | B TouchCacheMethod ", a.Eval(ServerTasks));

            // B's updater page processes its pending tasks. Afterwards the clear task is gone,
            // while TouchCacheMethod stays with the licence error recorded against it.
            var response = b.Request("GET", "/CMSPages/webfarmupdater.aspx");
            // Passing the body as the message shows the page output if the status is not 200.
            Assert.True(response.Status == 200, response.Body);
            string left = "B TouchCacheMethod The WebFarm feature for domain 127.0.0.1 is not supported in this edition (Unknown - License not available).";
            Assert.Equal(left, a.Eval(ServerTasks));

            // With the database updater, B finds and runs its new task by itself
            a.Run(() => SettingsKeyProvider.SetValue(new SettingsKeyInfo { KeyName = "CMSWebFarmUseDBUpdater", KeyValue = "True" }));
            b.Request("GET", "/");
            a.Run(() => WebSyncHelper.CreateTask("CLEARWEBFARMSERVERS", "cms.webfarmserver", null, null));
            // Polls at most 50 times at 100 ms, about 5 s, until B has run and removed the new
            // clear task. The assertion after the loop then reports the last state if B never did.
            for (int i = 0; (i < 50) && (a.Eval(ServerTasks) != left); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.Equal(left, a.Eval(ServerTasks));
        }


        /// <summary>
        /// Counts the notifications in the site.
        /// </summary>
        [Serializable]
        public class CountingUpdater : IWebFarmUpdater
        {
            /// <summary>
            /// Static, so it collects every URL passed to any instance in the host, and Notify
            /// locks it because notifications can arrive from another thread.
            /// </summary>
            public static readonly System.Collections.Generic.List<string> Urls = new System.Collections.Generic.List<string>();

            public void Notify(string url)
            {
                lock (Urls)
                {
                    Urls.Add(url);
                }
            }
        }


        /// <summary>
        /// Runs inside one host and returns the logged WebFarm event codes, the URLs the counting
        /// updater received and the count of queued actions that ran, separated by spaces.
        /// </summary>
        private static string Updaters()
        {
            // The URL updater calls a server's updater page, and logs a URL nobody answers
            new UrlWebFarmUpdater().Notify("http://127.0.0.1:8167/CMSPages/webfarmupdater.aspx");
            new UrlWebFarmUpdater().Notify("http://127.0.0.1:8168/CMSPages/webfarmupdater.aspx");
            // The expected result has exactly one NOTIFY code, from the unanswered port, so the
            // call answered on 8167 logs nothing.
            string logged = string.Join(",", new CMS.EventLog.EventLogProvider().GetObjectQuery().WhereEquals("Source", "WebFarm").Select(e => e.EventCode));

            // A URL waiting in the queue of the async updater is not queued again
            WebFarmUpdaterAsync.EnsureUpdater(new CountingUpdater());
            var updater = new WebFarmUpdaterAsync();
            // The two entries differ only by the trailing slash, yet the counting updater receives
            // one URL, with the updater page path appended.
            updater.Urls.Add("http://127.0.0.1:8166/");
            updater.Urls.Add("http://127.0.0.1:8166");
            updater.Run();

            // Nor an action of a key waiting in the queue processor
            var running = new System.Threading.ManualResetEvent(false);
            var release = new System.Threading.ManualResetEvent(false);
            int runs = 0;
            // The first action blocks the processor until release is set, so both "key" actions
            // are queued while it waits. running.WaitOne makes sure the blocker has started before
            // they are added.
            ThreadQueueProcessor.Enqueue("first", () => { running.Set(); release.WaitOne(); });
            running.WaitOne(5000);
            ThreadQueueProcessor.Enqueue("key", () => runs++);
            ThreadQueueProcessor.Enqueue("key", () => runs++);
            release.Set();
            // Gives the queue time to drain. The expected count of 1 shows that the second action
            // with the same key was dropped.
            System.Threading.Thread.Sleep(1000);
            return logged + " " + string.Join(",", CountingUpdater.Urls) + " " + runs;
        }


        [Fact]
        public void UpdatersNotifyEachUrlOnce()
        {
            // The listener answers one request on port 8167 and records its path, showing that the
            // URL updater called the updater page there.
            var listener = new System.Net.HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:8167/");
            listener.Start();
            string heard = null;
            var serve = System.Threading.Tasks.Task.Run(() =>
            {
                var context = listener.GetContext();
                heard = context.Request.Url.AbsolutePath;
                context.Response.Close();
            });
            try
            {
                var a = SiteHost.Create();
                Assert.Equal("NOTIFY http://127.0.0.1:8166/CMSPages/webfarmupdater.aspx 1", a.Eval(Updaters));
                // Waits up to 5 s for the listener task before heard is read.
                serve.Wait(5000);
                Assert.Equal("/CMSPages/webfarmupdater.aspx", heard);
            }
            finally
            {
                // Stopping in finally frees the port even when an assertion fails.
                listener.Stop();
            }
        }
    }
}
