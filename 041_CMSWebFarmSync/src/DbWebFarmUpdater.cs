using System;
using System.Data;
using System.Linq;

using CMS.Base;
using CMS.DataEngine;
using CMS.EventLog;
using CMS.Helpers;
using CMS.GlobalHelper;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// Web farm updater for DB based syncronization.
    /// </summary>
    public class DbWebFarmUpdater : ThreadWorker<DbWebFarmUpdater>
    {
        #region "Constants"

        /// <summary>
        /// Poll interval.
        /// </summary>
        private const int POLL_INTERVAL = 1000;

        #endregion


        #region "Variables"

        /// <summary>
        /// Event log strategies.
        /// </summary>
        private static EventLogStrategies mEventLogStrategies;

        #endregion


        #region "Properties"

        /// <summary>
        /// Worker default interval.
        /// </summary>
        protected override int DefaultInterval
        {
            // Each worker pass runs Process once, so the server check and the task query both hit
            // the database at this rate.
            get
            {
                // The value is 1000 ms, so polling happens once per second, ten times slower than
                // the 100 ms interval of WebFarmUpdaterAsync.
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
                // Created on first read. Errors from CheckNewTasks come back on every poll while
                // their cause lasts, and this is the strategy they are logged through.
                if (mEventLogStrategies == null)
                {
                    mEventLogStrategies = new EventLogStrategies();
                    mEventLogStrategies.CurrentEventlogStrategy = new PreventMultipleEventsLogStrategy();
                }

                return mEventLogStrategies;
            }
            set
            {
                // Setting null makes the next read create the default strategy again.
                mEventLogStrategies = value;
            }
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Starts the worker.
        /// </summary>
        [Obsolete("Use DbWebFarmUpdater.EnsureRunningThread instead")]
        public static void EnsureRunning()
        {
            // Ensure running
            EnsureRunningThread();
        }

        #endregion


        #region "Protected methods"

        /// <summary>
        /// Processes the web farm tasks of the current server.
        /// </summary>
        protected override void Process()
        {
            // Make sure database has record for current server
            EnsureCurrentServer();

            // Handle tasks for current server in DB
            CheckNewTasks();

            // Stop thread when farm sync is off
            if (!WebSyncHelper.UseDbWebFarmUpdater)
            {
                // The setting is checked after the pass, so the pass that finds synchronization
                // turned off still registers the server and handles its pending tasks.
                Reset();
            }
        }


        /// <summary>
        /// Checks if there are new tasks to be executed
        /// </summary>
        private static void CheckNewTasks()
        {
            try
            {
                // Set on every pass, so a change to the debug setting applies from the next poll.
                WebFarmDebug.DebugCurrentRequest = WebFarmDebug.Settings.Enabled;

                // Check if there are tasks without error for current server
                bool tasksAvailable = WebFarmServerTaskInfoProvider.GetWebFarmServerTasks()
                                                                .Where("ServerId", QueryOperator.Equals, WebSyncHelper.ServerId)
                                                                .Where("ErrorMessage", QueryUnaryOperator.IsNull)
                                                                .TopN(1)
                                                                .HasResults();

                // The query above returns at most one row, and only for this server's tasks
                // without an ErrorMessage. Tasks that failed before never start processing by
                // themselves.
                if (tasksAvailable)
                {
                    WebSyncHelper.ProcessMyTasks();
                }
            }
            catch (Exception ex)
            {
                // The exception stops here and does not leave Process. The next poll runs the same
                // check again.
                LoggingStrategy.CurrentEventlogStrategy.LogEvent(EventType.ERROR, "DbWebFarmUpdater", "CheckNewTasks", String.Empty, ex);
            }
        }


        /// <summary>
        /// Create automatic server if server information is not in the database yet
        /// </summary>
        private static void EnsureCurrentServer()
        {
            // Registration runs only on Azure, with generated web farm servers, or with the
            // CMSWWAGInstallation app setting. Otherwise the server must already be in the
            // database. A missing or non-boolean setting counts as false.
            if (SystemContext.IsRunningOnAzure || // Azure environment is detected 
                WebSyncHelper.GenerateWebFarmServers || // Or automatically generated web farm servers are enabled
                ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSWWAGInstallation"], false)) // Or in Windows Azure installation
            {
                // Check if current server is registered in the database yet
                bool serverRecordExists = WebFarmServerInfoProvider.GetWebFarmServers()
                                                    .Where("ServerName", QueryOperator.Equals, WebSyncHelper.ServerName)
                                                    .TopN(1)
                                                    .HasResults();

                // No record exists for current server
                if (!serverRecordExists)
                {
                    //Log first start for this server. This is used to create new server records every time a new Azure instance comes online.
                    WebSyncHelper.Clear(false, WebSyncHelper.ServerId);

                    // The lookup is by ServerName, so each new server name gets its own record.
                    // Clear runs first with the current ServerId.
                    WebSyncHelper.CreateAutomaticServer();
                }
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
