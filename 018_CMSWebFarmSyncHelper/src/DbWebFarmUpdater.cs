using System;
using System.Data;
using System.Threading;
using System.Security.Principal;

using CMS.Scheduler;
using CMS.WebFarmSync;
using CMS.ResourceManager;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.SettingsProvider;

namespace CMS.WebFarmSyncHelper
{
    /// <summary>
    /// Database provider of web farm updater.
    /// </summary>
    public class DbWebFarmUpdater : IWebFarmUpdater
    {
        #region "Variables"

        private const string SERVERS_UPDATED = "WebFarmServersUpdated";
        private const int POLL_INTERVAL = 1000;
        private WindowsIdentity identity;

        #endregion


        #region "Properties"

        /// <summary>
        /// Last update of this web farm server.
        /// </summary>
        public static DateTime ServerLastUpdated
        {
            get;
            set;
        }


        /// <summary>
        /// Background polling thread.
        /// </summary>
        public static Thread PollThread
        {
            get;
            set;
        }


        /// <summary>
        /// Lock object
        /// </summary>
        private static object lockObject = new object();

        #endregion


        #region "IWebFarmUpdater members"

        /// <summary>
        /// Notifies other servers in the farm that this server has changes.
        /// </summary>
        /// <param name="url">URL address where to call update</param> 
        public void Notify(string url)
        {
            // The request-stock flag limits the update query to once per request, however many
            // changes the request makes.
            if (!RequestStockHelper.Contains(SERVERS_UPDATED))
            {
                QueryDataParameters parameters = new QueryDataParameters();
                parameters.Add("@ServerLastUpdated", DateTime.UtcNow);
                parameters.Add("@ServerName", WebSyncHelperClass.ServerName);
                // Only the other servers' rows get the current UTC time, so this server's own
                // poller is not woken by its own changes.
                ConnectionHelper.ExecuteQuery("cms.webfarmserver.updateall", parameters, "ServerName != @ServerName", null, 0, "ServerLastUpdated = @ServerLastUpdated");
                RequestStockHelper.Add(SERVERS_UPDATED, true);
            }
        }

        #endregion


        #region "Background thread methods"

        /// <summary>
        /// Ensures that the polling thread is running, creates the thread if not
        /// </summary>
        public static void EnsureThread()
        {
            // Only the database updater runs a polling thread; otherwise nothing is started.
            if (WebSyncHelperClass.UseDbWebFarmUpdater)
            {
                // The lock stops two concurrent callers from both finding no live thread and each
                // starting a poller.
                lock (lockObject)
                {
                    // Create the thread
                    if ((PollThread == null) || !PollThread.IsAlive)
                    {
                        DbWebFarmUpdater updater = new DbWebFarmUpdater();
                        updater.RunAsync(WindowsIdentity.GetCurrent());
                    }
                }
            }
        }


        /// <summary>
        /// Runs the database-based web farm update asynchronously
        /// </summary>
        public void RunAsync(WindowsIdentity wi)
        {
            // Kept so that Run, on the new thread, can impersonate the identity captured from the
            // calling thread.
            identity = wi;

            // Run thread
            CMSThread thread = new CMSThread(Run);
            // PollThread is set before Start so that a later EnsureThread call, under the lock,
            // already sees the new thread.
            PollThread = thread.InnerThread;

            thread.Start();
        }


        /// <summary>
        /// Main thread loop which checks for the new tasks.
        /// </summary>
        private void CheckNewTasks()
        {
            // The loop never exits normally, so the thread lives until the process ends or an
            // exception escapes.
            while (true)
            {
                QueryDataParameters parameters = new QueryDataParameters();
                parameters.Add("@ServerName", WebSyncHelperClass.ServerName);
                DataSet ds = ConnectionHelper.ExecuteQuery("cms.webfarmserver.selectall", parameters, "ServerName = @ServerName", null, 0, "ServerLastUpdated");
                // If this server has no row, nothing is processed this round and the poller just
                // waits again.
                if (!DataHelper.DataSourceIsEmpty(ds))
                {
                    // Check if there are any updates
                    DateTime serverLastUpdated = ValidationHelper.GetDateTime(ds.Tables[0].Rows[0]["ServerLastUpdated"], DateTimeHelper.ZERO_TIME);

                    // If updated, check tasks
                    if (serverLastUpdated > ServerLastUpdated)
                    {
                        // The timestamp is taken before processing, so a notification written
                        // while ProcessMyTasks runs is newer and causes another pass. A missing
                        // value reads as ZERO_TIME and never counts as an update.
                        ServerLastUpdated = DateTime.UtcNow;
                        WebSyncHelper.ProcessMyTasks();
                    }
                }

                // This sets the maximum delay between another server's notification and this
                // server starting its tasks, about one second.
                Thread.Sleep(POLL_INTERVAL);
            }
        }


        /// <summary>
        /// Runs the thread.
        /// </summary>
        private void Run()
        {
            // Ensure proper impersonation
            WindowsImpersonationContext ctx = null;

            try
            {
                ctx = identity.Impersonate();
                CheckNewTasks();
            }
            finally
            {
                // This reverts the impersonation when the polling loop ends through an exception.
                ctx.Undo();
            }
        }

        #endregion
    }
}
