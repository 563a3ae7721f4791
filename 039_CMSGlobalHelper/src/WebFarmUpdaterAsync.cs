using System;
using System.Net;
using System.Data;
using System.Threading;
using System.Collections;
using System.Security.Principal;

using CMS.SettingsProvider;
using CMS.DataEngine;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Notifies other web farm servers on a background thread, optionally as a given Windows user.
    /// </summary>
    public class WebFarmUpdaterAsync
    {
        #region "Variables"

        private ArrayList mUrls = null;
        private WindowsIdentity mWindowsIdentity = null;

        #endregion


        #region "Properties"

        /// <summary>
        /// Gets or sets the URLs list to ping.
        /// </summary>
        public ArrayList Urls
        {
            get
            {
                // The list is created on first access so callers can add addresses without
                // assigning one.
                if (this.mUrls == null)
                {
                    this.mUrls = new ArrayList();
                }
                return this.mUrls;
            }
            set
            {
                this.mUrls = value;
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// This constructor creates a new instance of the WebFarm updater.
        /// </summary>
        public WebFarmUpdaterAsync()
        {
        }

        
        /// <summary>
        /// Runs the asynchronous update process using given windows identity.
        /// </summary>
        public void RunAsync(WindowsIdentity wi)
        {
            // Impersonation applies per thread, so the identity is stored here and applied inside
            // Run on the new thread.
            this.mWindowsIdentity = wi;
            ThreadStart tStart = new ThreadStart(Run);
            CMSThread thread = new CMSThread(tStart);
            thread.Start();
        }


        /// <summary>
        /// Notifies the given URL that a web farm even has been synced.
        /// </summary>
        /// <param name="url">URL to be notified</param>
        public void NotifyURL(string url)
        {
            DataRow dr = null;
            try
            {
                // The log row is created before the request so that a failure can be recorded
                // against it.
                dr = WebSyncHelperClass.LogWebFarmOperation("NOTIFY", null, null, url);

                WebClient wc = new WebClient();
                wc.DownloadData(new Uri(url));
                wc.Dispose();
            }
            catch (Exception ex)
            {
                ModuleEntry.ProcessModuleCommand("CMS.EventLog", "LogFullEvent", new object[] { "E", DateTime.Now, "WebFarm", "NOTIFY", 0, string.Empty, 0, string.Empty, string.Empty, ex.Message, 0, url, SqlHelperClass.MachineName, string.Empty, string.Empty });

                if (dr != null)
                {
                    // The exception is attached to the log row only if logging succeeded, so a
                    // failed call can still be traced from the web farm log.
                    dr["TextData"] = ex;
                }
            }
        }


        /// <summary>
        /// Runs the notification of URL list.
        /// </summary>
        public void Run()
        {
            // Notify all specified URLs
            if ((this.mUrls != null) && (mUrls.Count > 0))
            {
                WindowsImpersonationContext imp = null;
                try
                {
                    // Without an identity, the calls run under the thread's own account.
                    if (mWindowsIdentity != null)
                    {
                        imp = mWindowsIdentity.Impersonate();
                    }

                    // Go trough list of URLs and notify them
                    foreach (string url in Urls)
                    {
                        // NotifyURL catches every exception, so one failing address does not stop
                        // the rest from being notified.
                        NotifyURL(url);
                    }
                }
                finally
                {
                    // Undoing in finally restores the thread's identity even if a notification
                    // throws.
                    if (mWindowsIdentity != null)
                    {
                        imp.Undo();
                    }
                }
            }
            // Notify all URLs from web farm server list
            else
            {
                // A null or empty Urls list falls back to notifying every known server.
                WindowsImpersonationContext imp = null;
                try
                {
                    if (this.mWindowsIdentity != null)
                    {
                        imp = mWindowsIdentity.Impersonate();
                    }

                    // Each server entry is a string array, and only its first element is used as
                    // the address to notify.
                    foreach (string[] server in WebSyncHelperClass.Servers.Values)
                    {
                        NotifyURL(server[0]);
                    }                    
                }
                finally
                {
                    if (mWindowsIdentity != null)
                    {
                        imp.Undo();
                    }
                }            
            }
        }

        #endregion
    }
}
