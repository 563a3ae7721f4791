using System;
using System.Collections.Generic;
using System.Linq;

using CMS.Base;
using CMS.DataEngine;
using CMS.EventLog;
using CMS.Helpers;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// Web farm updater implementing <see cref="IWebFarmUpdater"/> providing an asynchronous call to notify.
    /// </summary>
    /// <remarks>
    /// <para>Asynchronous calls are processed sequentially with a 0.1 second delay between each call so that the web server is not overloaded by simultaneous calls.</para>
    /// <para>Implementation uses an independent <see cref="ThreadWorker{TThreadWorker}"/> instance.</para>
    /// </remarks>
    public class WebFarmUpdaterAsync : ThreadQueueWorker<string, WebFarmUpdaterAsync>
    {
        #region "Constants"

        /// <summary>
        /// Poll interval.
        /// </summary>
        private const int POLL_INTERVAL = 100;
        
        #endregion


        #region "Variables"

        /// <summary>
        /// Event log strategies.
        /// </summary>
        private static EventLogStrategies mEventLogStrategies;


        /// <summary>
        /// List of URLs to be updated as string collection.
        /// </summary>
        private List<string> mUrls;

        /// <summary>
        /// URL updater.
        /// </summary>
        private static IWebFarmUpdater mUpdater;

        #endregion


        #region "Properties"

        /// <summary>
        /// List of URLs to be updated as string collection.
        /// </summary>
        public List<string> Urls
        {
            get
            {
                // Never returns null. An empty list makes NotifyAllServers fall back to
                // WebSyncHelper.ServersToUpdate.
                return mUrls ?? (mUrls = new List<string>());
            }
            set
            {
                mUrls = value;
            }
        }


        /// <summary>
        /// True if items are checked by same name (Item.Equals(item).
        /// </summary>
        protected override bool CheckDuplicity
        {
            get
            {
                // Queued URLs are compared as strings, so a server URL already waiting is not
                // queued a second time.
                return true;
            }
        }


        /// <summary>
        /// Worker default interval.
        /// </summary>
        protected override int DefaultInterval
        {
            get
            {
                // 100 ms between queue passes, which is the 0.1 second delay given in the class
                // remarks.
                return POLL_INTERVAL;
            }
        }


        /// <summary>
        /// Default event log strategies.
        /// </summary>
        protected internal static EventLogStrategies LoggingStrategy
        {
            get
            {
                if (mEventLogStrategies == null)
                {
                    mEventLogStrategies = new EventLogStrategies();
                    mEventLogStrategies.CurrentEventlogStrategy = new PreventMultipleEventsLogStrategy();
                }

                return mEventLogStrategies;
            }
            set
            {
                mEventLogStrategies = value;
            }
        }
        #endregion


        #region "Static constructor"

        /// <summary>
        /// Static constructor.
        /// </summary>
        static WebFarmUpdaterAsync()
        {
            // Set After handler to check updater implementation settings
            Events.ProcessItems.After += ProcessItemsOnAfter;
        }


        /// <summary>
        /// Set updater to null to ensure correct updater class if updater class has changed.
        /// </summary>
        /// <param name="sender">Event sender (not used)</param>
        /// <param name="threadQueueWorkerEventArgs">Event arguments</param>
        private static void ProcessItemsOnAfter(object sender, ThreadQueueWorkerEventArgs<string> threadQueueWorkerEventArgs)
        {
            // No items had been processed
            if (threadQueueWorkerEventArgs.ItemsProcessed == 0)
            {
                // Idle passes skip the settings lookup, so the updater type is checked only after
                // real work.
                return;
            }

            // Update updater
            var updaterFromSettings = WebSyncHelper.GetWebFarmUpdater();
            // A null on either side, or a different concrete type, drops the cached updater.
            // EnsureUpdater only fills the field while it is null, so clearing it lets the next
            // call install the updater from settings.
            if ((updaterFromSettings == null) || (mUpdater == null) || (updaterFromSettings.GetType() != mUpdater.GetType()))
            {
                mUpdater = null;

                // Reset worker so it is restarted with correctly set updater
                Reset();
            }
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Enqueues a notification for each server URL when the updater is set, otherwise resets the worker.
        /// </summary>
        public void Run()
        {
            // With no updater, nothing is queued and the worker is reset.
            if (mUpdater != null)
            {
                NotifyAllServers();
            }
            else
            {
                Reset();
            }
        }


        /// <summary>
        /// Sets updater to static updater if static updater is not yet set.
        /// </summary>
        /// <param name="updater">Updater to use on next static call</param>
        public static void EnsureUpdater(IWebFarmUpdater updater)
        {
            // The first caller wins. Later updaters are ignored until ProcessItemsOnAfter clears
            // the field.
            mUpdater = mUpdater ?? updater;
        }

        #endregion


        #region "Private methods"

        /// <summary>
        /// Ensures notify update of web farm server filtered from this instance of updater.
        /// </summary>
        private void NotifyAllServers()
        {
            // URLs set on this instance take precedence over the server list from WebSyncHelper.
            IEnumerable<string> serversToUpdate = Urls.Any() ? Urls : WebSyncHelper.ServersToUpdate.Select(s => s.ServerURL);
            foreach (string serverUrlItem in serversToUpdate)
            {
                string serverUrl = serverUrlItem;
                // The match ignores case, so a URL that already ends with the updater page is left
                // unchanged.
                if (!serverUrl.EndsWith(WebSyncHelper.WebFarmUpdaterPage, StringComparison.InvariantCultureIgnoreCase))
                {
                    // The trailing slash is trimmed first, so "srv/app/" and "srv/app" produce the
                    // same URL and count as one queue item.
                    serverUrl = serverUrl.TrimEnd('/') + WebSyncHelper.WebFarmUpdaterPage;
                }

                Enqueue(serverUrl, true);
            }
        }


        /// <summary>
        /// Process enqueued item.
        /// </summary>
        protected override void ProcessItem(string item)
        {
            if (String.IsNullOrEmpty(item))
            {
                // Null or empty items are dropped without logging.
                return;
            }

            // Set for each item, so a change to the debug setting applies from the next
            // notification.
            WebFarmDebug.DebugCurrentRequest = WebFarmDebug.Settings.Enabled;

            // The updater can be cleared after an item is queued. Items processed while it is null
            // are dropped without a call.
            try
            {
                // Process notification item
                if (mUpdater != null)
                {
                    mUpdater.Notify(item);
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and the queue goes on with the next item.
                LoggingStrategy.CurrentEventlogStrategy.LogEvent(EventType.ERROR, "WebFarmUpdaterAsync", "ProcessItem", String.Empty, ex);
            }
        }


        /// <summary>
        /// Execute post-process actions.
        /// </summary>
        protected override void Finish()
        {
            // No post-process actions
        }

        #endregion
    }
}
