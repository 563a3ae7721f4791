using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Threading;
using System.Data;
using System.IO;
using System.Security.Principal;

using CMS.Core;
using CMS.Base;
using CMS.DataEngine;
using CMS.IO;
using CMS.Helpers;
using CMS.LicenseProvider;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.IDataConnectionLibrary;
using CMSUrlHelper = CMS.GlobalHelper.URLHelper;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// Provides synchronization methods and helpers for a web farm/web garden environment
    /// </summary>
    public class WebSyncHelper
    {
        #region "Constants"

        /// <summary>
        /// Webfarm notification filename
        /// </summary>
        public const string NOTIFY_FILENAME = "webfarm.sync";

        #endregion


        #region "Delegates"

        /// <summary>
        /// Delegate for actions executed on CUSTOM type of task
        /// </summary>
        public delegate void TaskHandler(string taskType, string target, string data, int taskId);

        #endregion


        #region "Events"

        /// <summary>
        /// Event fired by webfarm synchronization after processing the custom webfarm task
        /// </summary>
        public static event TaskHandler OnProcessCustomTask;

        #endregion


        #region "Private variables"

        private static int mScriptTimeout = -1;

        private static readonly object locker = new object();
        private static bool mWebFarmReady;
        // Thread for deleting all webfarm 'in memory' tasks on application load
        private static CMSThread mDeleteMemThread;

        private static WindowsIdentity windowsIdentity;
        private static bool busy;

        private static string mNotifyPath;

        private static FileSystemWatcher mNotifyWatcher;

        private static readonly CMSStatic<List<WebFarmServerInfo>> mEnabledServers = new CMSStatic<List<WebFarmServerInfo>>();
        private static readonly CMSStatic<int?> mServerCount = new CMSStatic<int?>();
        private static bool? mWebFarmEnabled;
        private static string mWebFarmUpdaterPage;
        private static string mMaxWebFarmFileSize;
        private static bool? mUpdateWebFarmWithinRequest;
        private static bool? mSynchronizeFiles;
        private static bool? mSynchronizeDeleteFiles;
        private static string mWebFarmUpdaterClass;

        // List of web farm tasks which will be processed only in memory (and created as DB tasks only in case the application should be restared)
        private static readonly List<string> mWebFarmMemoryTasks = new List<string> 
            {
                "DELETEITEMINT",
                "DELETEITEMSTRING",
                "DELETEITEMGUID",
                "RESTARTAPPLICATION",
                "TOUCHCACHEITEM",
                "INVALIDATEOBJECT",
                "INVALIDATEALLOBJECTS",
                "DICTIONARYCOMMAND"
            };

        private static IWebFarmUpdater mUpdater;
        private static bool? mUseDbWebFarmUpdater;

        private static bool? mTeamDevelopmentEnabled;

        /// <summary>
        /// Server id to hold current server
        /// </summary>
        private static int mServerId;

        private static readonly object mLock = new object();

        #endregion


        #region "Delete memory tasks"

        /// <summary>
        /// Thread for deleting all webfarm 'in memory' tasks on application load
        /// </summary>
        private static CMSThread DeleteMemorySynchronizationThread
        {
            get
            {
                return mDeleteMemThread;
            }
        }

        #endregion


        #region "Webfarm Context"

        /// <summary>
        /// Gets or sets script timeout used for web farm processing (in seconds)
        /// </summary>
        public static int ScriptTimeout
        {
            get
            {
                // Any negative value, including one assigned through the setter, causes the value
                // to be reloaded from the setting on the next read.
                if (mScriptTimeout < 0)
                {
                    // Default value is 2 hours (in seconds)
                    mScriptTimeout = ValidationHelper.GetInteger(SettingsHelper.AppSettings["CMSSchedulerScriptTimeout"], 7200);
                }

                return mScriptTimeout;
            }
            set
            {
                mScriptTimeout = value;
            }
        }


        /// <summary>
        /// Returns true if webfarm is ready to process the tasks
        /// </summary>
        public static bool WebFarmReady
        {
            get
            {
                return mWebFarmReady;
            }
        }

        #endregion


        #region "File synchronization properties"

        /// <summary>
        /// Gets or sets the notification path
        /// </summary>
        public static string NotifyPath
        {
            get
            {
                return mNotifyPath ?? (mNotifyPath = GetNotificationPath(SystemContext.WebApplicationPhysicalPath));
            }
            set
            {
                mNotifyPath = value;
            }
        }


        /// <summary>
        /// Gets or sets the notify FileSystemWatcher
        /// </summary>
        public static FileSystemWatcher NotifyWatcher
        {
            get
            {
                // Do not use web farm synchronization on Azure
                if (!SystemContext.IsRunningOnAzure && (mNotifyWatcher == null))
                {
                    // Ensure notification path
                    NotifyServer(NotifyPath);

                    mNotifyWatcher = new FileSystemWatcher(NotifyPath, NOTIFY_FILENAME)
                    {
                        NotifyFilter = NotifyFilters.LastWrite,
                        EnableRaisingEvents = true
                    };
                }
                return mNotifyWatcher;
            }
            internal set
            {
                mNotifyWatcher = value;
            }
        }


        /// <summary>
        /// If true, web farm notifications are processed within each request. Otherwise they are processed only once per 5 minutes (default value).
        /// </summary>
        public static bool UpdateWebFarmWithinRequest
        {
            get
            {
                if (SystemContext.IsRunningOnAzure)
                {
                    return false;
                }

                if (mUpdateWebFarmWithinRequest == null)
                {
                    // Get default value
                    return SettingsKeyInfoProvider.GetBoolValue("CMSWebFarmUpdateWithinRequest", "CMSWebFarmUpdateWithinRequest", true);
                }

                return mUpdateWebFarmWithinRequest.Value;
            }
            set
            {
                mUpdateWebFarmWithinRequest = value;
            }
        }

        #endregion

        #region "Methods"


        /// <summary>
        /// Gets enabled servers in current site.
        /// </summary>
        public static List<WebFarmServerInfo> EnabledServers
        {
            get
            {
                var e = mEnabledServers.Value;
                // Null means not loaded. Setting the property to null forces a reload from the
                // database.
                if (e == null)
                {
                    e = WebFarmServerInfoProvider.GetAllEnabledServers()
                        .Items.As<WebFarmServerInfo>()
                        .ToList();

                    mEnabledServers.Value = e;
                }

                return e;
            }
            private set
            {
                mEnabledServers.Value = value;
            }
        }


        /// <summary>
        /// Gets enabled servers in current site in which perform synchronization.
        /// </summary>
        public static List<WebFarmServerInfo> ServersToUpdate
        {
            get
            {
                // Removes the current server by comparing names without regard to case, so only
                // the other servers are updated.
                return EnabledServers.Where(s => s.ServerName.ToLower() != ServerName.ToLowerCSafe()).ToList();
            }
        }


        /// <summary>
        /// Gets or sets the URL of a page which is used to process the web farm tasks
        /// </summary>
        public static string WebFarmUpdaterPage
        {
            get
            {
                return mWebFarmUpdaterPage ?? (mWebFarmUpdaterPage = "/CMSPages/webfarmupdater.aspx");
            }
            set
            {
                mWebFarmUpdaterPage = value;

                // Changing the page refreshes the server caches and creates a CLEARWEBFARMSERVERS
                // task for the other servers.
                Clear(true);
            }
        }


        /// <summary>
        /// Gets the maximal file size (in kilobytes) which is synchronized within the web farm.
        /// </summary>
        public static long MaxWebFarmFileSize
        {
            get
            {
                if (mMaxWebFarmFileSize == null)
                {
                    mMaxWebFarmFileSize = ValidationHelper.GetString(SettingsHelper.AppSettings["CMSWebFarmMaxFileSize"], String.Empty);
                }
                // The AppSettings value takes precedence over the database setting. When neither
                // is set, or the database is unavailable, the default is Int32.MaxValue kilobytes.
                int max = ValidationHelper.GetInteger(mMaxWebFarmFileSize, DatabaseHelper.IsDatabaseAvailable ? ValidationHelper.GetInteger(SettingsKeyInfoProvider.GetValue("CMSWebFarmMaxFileSize"), Int32.MaxValue) : Int32.MaxValue);

                // The value is multiplied as a long, so the maximum default, 2147483647 KB,
                // becomes 2199023254528 bytes without overflowing an int.
                return max * 1024L;
            }
        }


        /// <summary>
        /// ID of the server which is currently being deleted
        /// </summary>
        public static int CurrentlyDeletedServerID { get; set; }


        /// <summary>
        /// If true, web farm file auto-synchronization is enabled. If false, automatic file synchronization is disabled and files are
        /// synchronized only when the 'Synchronize files' checkbox is checked after modifying the file on web producion server.
        /// </summary>
        public static bool SynchronizeFiles
        {
            get
            {
                if (SystemContext.IsRunningOnAzure)
                {
                    return false;
                }

                if (mSynchronizeFiles == null)
                {
                    // Get default value
                    return SettingsKeyInfoProvider.GetBoolValue("CMSWebFarmSynchronizeFiles", "CMSWebFarmSynchronizeFiles", true);
                }

                return mSynchronizeFiles.Value;
            }
            set
            {
                mSynchronizeFiles = value;
            }
        }


        /// <summary>
        /// If true, 'Files synchronization' configuration item automatically synchronizes the files deletion between web producion and staging, etc... servers
        /// </summary>
        public static bool SynchronizeDeleteFiles
        {
            get
            {
                if (SystemContext.IsRunningOnAzure)
                {
                    return false;
                }
                
                if (mSynchronizeDeleteFiles == null)
                {
                    // Get default value
                    return SettingsKeyInfoProvider.GetBoolValue("CMSWebFarmSynchronizeDeleteFiles", "CMSWebFarmSynchronizeDeleteFiles", true);
                }

                return mSynchronizeDeleteFiles.Value;
            }
            set
            {
                mSynchronizeDeleteFiles = value;
            }
        }


        /// <summary>
        /// Gets number of different server in web farm
        /// </summary>
        public static int ServerCount
        {
            get
            {
                int? count = mServerCount.Value;
                if (!count.HasValue)
                {
                    mServerCount.Value = count = WebFarmServerInfoProvider.GetWebFarmServers()
                                                                          .WhereEquals("ServerEnabled", 1)
                                                                          .Count();
                }

                return count.Value;
            }
        }


        /// <summary>
        /// Gets or sets current webfarm server name
        /// </summary>
        public static string ServerName
        {
            get
            {
                return SystemContext.ServerName;
            }
            set 
            {
                SystemContext.ServerName = value;
            }
        }


        /// <summary>
        /// Gets current webfarm server ID
        /// </summary>
        public static int ServerId
        {
            get
            {
                // Zero means not yet resolved, so lookups are repeated on every read until a
                // record exists for ServerName.
                if (mServerId == 0)
                {
                    // Get server Id
                    var currentServer = WebFarmServerInfoProvider.GetWebFarmServerInfo(ServerName);
                    if (currentServer != null)
                    {
                        mServerId = currentServer.ServerID;
                    }
                }

                return mServerId;
            }
        }


        /// <summary>
        /// Returns true if web farm is enabled for current application instance.
        /// </summary>
        public static bool WebFarmInstanceEnabled
        {
            get
            {
                // Web farm is always enabled when running on cloud environment
                if (SystemContext.IsRunningOnAzure)
                {
                    return true;
                }

                if (mWebFarmEnabled == null)
                {
                    return SettingsKeyInfoProvider.GetBoolValue("CMSWebFarmEnabled", "CMSWebFarmEnabled", false);
                }

                return mWebFarmEnabled.Value;
            }
        }


        /// <summary>
        /// Returns true if web farm is enabled for current server.
        /// </summary>
        public static bool WebFarmEnabled
        {
            get
            {
                // Hidden instances are always considered to be servers 
                // Their purpose is to process the webfarm tasks, not to be modified directly by user
                if (InstanceIsHiddenWebFarmServer)
                {
                    return true;
                }

                // Test web farm settings
                bool enabled = ((WebFarmInstanceEnabled) && (!String.IsNullOrEmpty(ServerName)));
                // Test if server is defined in web farmn servers table
                if (enabled)
                {
                    // The server must appear in the enabled server list, compared without regard
                    // to case. A configured name that is missing from the table leaves the farm
                    // disabled.
                    return EnabledServers.Any(s => s.ServerName.ToLowerCSafe() == ServerName.ToLowerCSafe());
                }

                return false;
            }
            set
            {
                mWebFarmEnabled = value;
            }
        }


        /// <summary>
        /// List of tasks which will be executed only in memory
        /// </summary>
        public static IEnumerable<string> WebFarmMemoryTasks
        {
            get
            {
                return mWebFarmMemoryTasks;
            }
        }


        /// <summary>
        /// Property used to indicate that specified application should use web farm tasks
        /// </summary>
        public static bool UseTasksForExternalApplication
        {
            get;
            set;
        }


        /// <summary>
        /// Determines whether the DB web farm updater is used
        /// </summary>
        public static bool UseDbWebFarmUpdater
        {
            get
            {
                if (!ConnectionHelper.IsConnectionStringInitialized || !WebFarmEnabled)
                {
                    return false;
                }

                // Use DB updater for team development
                if (TeamDevelopmentEnabled)
                {
                    return true;
                }

                // Check the current settings - DB updater is used if used via settings or via AppSettings class
                bool useDbWebFarmUpdater = (mUseDbWebFarmUpdater != null) 
                    ? mUseDbWebFarmUpdater.Value
                    : SettingsKeyInfoProvider.GetBoolValue("CMSWebFarmUseDBUpdater", "CMSWebFarmUseDBUpdater", false);

                // Check native DB updater forced via CMSWebFarmUpdaterClass
                if (!useDbWebFarmUpdater)
                {
                    string currentUpdaterType = WebFarmUpdaterClass;
                    if (!string.IsNullOrEmpty(currentUpdaterType))
                    {
                        // A configured updater class that names the native DB updater, compared
                        // without regard to case, also enables it.
                        useDbWebFarmUpdater = currentUpdaterType.EqualsCSafe("cms.webfarmsynchelper.dbwebfarmupdater", true);
                    }
                }

                if (!useDbWebFarmUpdater)
                {
                    if (SystemContext.IsRunningOnAzure || GenerateWebFarmServers || ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSWWAGInstallation"], false))
                    {
                        // On Azure, with generated servers or with the CMSWWAGInstallation app
                        // setting, the DB updater is forced and the result is cached for later
                        // calls.
                        mUseDbWebFarmUpdater = useDbWebFarmUpdater = true;
                    }
                }

                return useDbWebFarmUpdater;
            }
        }


        /// <summary>
        /// Gets a value that indicates whether web farm servers should be generated
        /// </summary>
        public static bool GenerateWebFarmServers
        {
            get
            {
                if (TeamDevelopmentEnabled)
                {
                    return true;
                }

                return SettingsKeyInfoProvider.GetBoolValue("CMSWebFarmGenerateServers", "CMSWebFarmGenerateServers", false);
            }
        }


        /// <summary>
        /// Gets a value that indicates whether generated webfarm servers will be deleted at the end of the request.
        /// </summary>
        public static bool DeleteGeneratedWebFarmServers
        {
            get
            {
                return GenerateWebFarmServers && SettingsKeyInfoProvider.GetBoolValue("CMSWebFarmDeleteGeneratedServers");
            }
        }


        /// <summary>
        /// Determines whether team development is enabled.
        /// </summary>
        public static bool TeamDevelopmentEnabled
        {
            get
            {
                if (mTeamDevelopmentEnabled == null)
                {
                    mTeamDevelopmentEnabled = ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSTeamDevelopmentEnabled"], false);
                }

                return mTeamDevelopmentEnabled.Value;
            }
        }


        /// <summary>
        /// Returns class which handles the webfarm updates IE. which processes the webfarm tasks.
        /// </summary>
        public static string WebFarmUpdaterClass
        {
            get
            {
                if (mWebFarmUpdaterClass == null)
                {
                    mWebFarmUpdaterClass = ValidationHelper.GetString(SettingsHelper.AppSettings["CMSWebFarmUpdaterClass"], String.Empty);
                }

                // Check if app settings value is given
                return ValidationHelper.GetString(mWebFarmUpdaterClass, DatabaseHelper.IsDatabaseAvailable ? SettingsKeyInfoProvider.GetValue("CMSWebFarmUpdaterClass") : String.Empty);
            }
        }


        /// <summary>
        /// Gets or sets a value identifying that current server instance is hidden web farm server - which
        /// means the processing of tasks is disabled.
        /// </summary>
        public static bool InstanceIsHiddenWebFarmServer
        {
            get;
            set;
        }

        #endregion


        #region "Single task operations"

        /// <summary>
        /// Deletes task for given server
        /// </summary>
        /// <param name="serverId">Server ID</param>
        /// <param name="taskId">Task ID</param>
        public static void DeleteTask(int serverId, int taskId)
        {
            QueryDataParameters parameters = new QueryDataParameters();
            parameters.Add("@ServerId", serverId);
            parameters.Add("@TaskId", taskId);

            ConnectionHelper.ExecuteQuery("cms.WebFarmServer.DeleteTask", parameters);
        }


        /// <summary>
        /// Sets error for given task
        /// </summary>
        /// <param name="serverId">Server ID</param>
        /// <param name="taskId">Task ID</param>
        /// <param name="errorMessage">Error message</param>
        public static void SetErrorInTask(int serverId, int taskId, string errorMessage)
        {
            QueryDataParameters parameters = new QueryDataParameters();
            parameters.Add("@TaskID", taskId);
            parameters.Add("@Message", errorMessage);

            // A positive server ID stores the error on that server's task link. Otherwise the
            // error is written to the task row itself, which is where anonymous tasks keep it.
            if (serverId > 0)
            {
                parameters.Add("@ServerID", serverId);
                ConnectionHelper.ExecuteQuery("cms.WebFarmServer.SetErrorInTask", parameters);
            }
            else
            {
                ConnectionHelper.ExecuteQuery("cms.WebFarmTask.updateall", parameters, "TaskID=@TaskID", null, 0, "TaskErrorMessage=@Message");
            }
        }


        /// <summary>
        /// Gets all tasks for given server
        /// </summary>
        /// <param name="serverName">Name of the server</param>
        public static DataSet GetServerTasks(string serverName)
        {
            WebFarmServerInfo server = WebFarmServerInfoProvider.GetWebFarmServerInfo(serverName);
            // An unknown server name becomes ID 0, so anonymous tasks are returned instead.
            return GetServerTasks(server != null ? server.ServerID : 0);
        }


        /// <summary>
        /// Gets binary data for given task by its ID
        /// </summary>
        /// <param name="taskId">Task ID</param>
        public static byte[] GetTaskBinaryData(int taskId)
        {
            if (taskId > 0)
            {
                // Get task info with binary data
                DataSet ds = WebFarmTaskInfoProvider.GetWebFarmTasks()
                    .Column("TaskBinaryData")
                    .WhereEquals("TaskID", taskId)
                    .WhereNotNull("TaskBinaryData");

                // Get binary data object
                if (!DataHelper.DataSourceIsEmpty(ds))
                {
                    return ds.Tables[0].Rows[0]["TaskBinaryData"] as byte[];
                }
            }

            return null;
        }

        #endregion


        #region "Common tasks"

        /// <summary>
        /// Cleans up all WebFarm memory synchronization tasks (they can be invalid after web application restarts) in separate thread
        /// </summary>
        public static void DeleteMemorySynchronizationTasks()
        {
            // Memory tasks are only cleaned up when this server takes part in the farm. Otherwise
            // the farm is ready at once.
            if (WebFarmEnabled)
            {
                try
                {
                    // Get impersonation
                    windowsIdentity = WindowsIdentity.GetCurrent();
                    
                    var currentThread = new CMSThread(DeleteMemorySynchronizationTasksInternal);
                    mDeleteMemThread = currentThread;
                    currentThread.Start();
                }
                catch
                {
                    mWebFarmReady = true;
                    mDeleteMemThread = null;
                }
            }
            else
            {
                mWebFarmReady = true;
            }
        }


        /// <summary>
        /// Cleans up all WebFarm memory synchronization tasks (they can be invalid after web application restarts).
        /// </summary>
        private static void DeleteMemorySynchronizationTasksInternal()
        {
            WindowsImpersonationContext currentContext = null;
            try
            {
                // Runs the delete under the identity of the thread that started the cleanup,
                // because the new thread would otherwise carry its own token.
                currentContext = windowsIdentity.Impersonate();

                // Builds an IN list from the registered memory task types, doubling single quotes
                // so each type stays a valid SQL string literal. For example, the types
                // DELETEITEMINT and TOUCHCACHEITEM give TaskType IN
                // ('DELETEITEMINT','TOUCHCACHEITEM').
                string where = "TaskType IN (";
                foreach (string taskType in WebFarmMemoryTasks)
                {
                    where += "'" + (taskType ?? String.Empty).Replace("'", "''") + "',";
                }

                where = where.TrimEnd(',');
                where += ")";

                WebFarmTaskInfoProvider.DeleteServerTasks(where);
            }
            finally
            {
                // Readiness is set in finally so ProcessMyTasks never waits forever, even when the
                // delete throws.
                mWebFarmReady = true;

                // Undo is called in finally to drop the impersonation. If Impersonate itself
                // threw, the context is still null here.
                currentContext.Undo();

                mDeleteMemThread = null;
            }
        }

        #endregion


        #region "Processing web farm tasks"

        /// <summary>
        /// Returns the license error message, or null if there are no license limitations for web farm
        /// </summary>
        private static string CheckLicense()
        {
            string result = null;

            // Outside a request, the license domain comes from this server's URL. Without a server
            // name, an Enterprise Marketing Solution license skips the check altogether.
            string domain = RequestContext.CurrentDomain;
            if (string.IsNullOrEmpty(domain))
            {
                // Not on web site, get domain from server entry
                string currentServerName = ServerName;
                if (!string.IsNullOrEmpty(currentServerName))
                {
                    var currentServer = WebFarmServerInfoProvider.GetWebFarmServerInfo(currentServerName);
                    if (currentServer != null && currentServer.ServerEnabled)
                    {
                        domain = LicenseKeyInfoProvider.ParseDomainName(currentServer.ServerURL);
                    }
                }
                else
                {
                    // Ignore license if not on web site and no license key is used (not filtered to domain)
                    if (LicenseKeyInfoProvider.LicenseEditionExists(ProductEditionEnum.EnterpriseMarketingSolution))
                    {
                        return null;
                    }
                }
            }

            // Check webfarm servers limits
            var field = LicenseKeyInfoProvider.GetLicenseKeyInfo(domain) ?? LicenseKeyInfoProvider.GetBestLicense(FeatureEnum.WebFarm);
            if (!LicenseKeyInfoProvider.IsFeatureAvailable(field, FeatureEnum.WebFarm))
            {
                result = string.Format("The WebFarm feature for domain {0} is not supported in this edition ({1}).", domain, (field != null) ? LicenseHelper.GetEditionName(field.Edition) : "Unknown - License not available");
                if (SystemContext.IsRunningOnAzure)
                {
                    result += string.Format("Error occurred on Azure instance ID: {0}.", AzureHelper.CurrentInstanceID);
                }
            }

            // The server limit is checked as if one more server were being inserted, using the
            // count of enabled servers.
            if ((result == null) && (field != null) && !field.CheckServerCount(ServerCount, ObjectActionEnum.Insert))
            {
                result = CoreServices.Localization.GetString("licenselimitation.serversexceeded");
            }

            return result;
        }


        /// <summary>
        /// Processes the given webfarm task
        /// </summary>
        /// <param name="taskGuid">GUID of the webfarm task to process</param>
        public static void ProcessTask(Guid taskGuid)
        {
            var task = WebFarmTaskInfoProvider.GetWebFarmTaskInfo(taskGuid);
            if (task != null)
            {
                ProcessTask(task.TaskType, task.TaskTarget, task.TaskTextData, task.TaskID);

                // Delete metafile
                task.Generalized.DeleteData();
            }
        }


        /// <summary>
        /// Process data row task
        /// </summary>
        /// <param name="dr">Task data</param>
        private static void ProcessTask(DataRow dr)
        {
            string data = ValidationHelper.GetString(dr["TaskTextData"], "");
            string target = ValidationHelper.GetString(dr["TaskTarget"], "");
            int taskId = ValidationHelper.GetInteger(dr["TaskID"], 0);
            string taskType = ValidationHelper.GetString(dr["taskType"], "");

            ProcessTask(taskType, target, data, taskId);
        }


        /// <summary>
        /// Processes the given task.
        /// </summary>
        /// <param name="taskType">Task type</param>
        /// <param name="target">Task target</param>
        /// <param name="data">Task data</param>
        /// <param name="taskId">Task ID</param>
        private static void ProcessTask(string taskType, string target, string data, int taskId)
        {
            DataRow drLog = null;

            // Init the context in the synchronization space
            using (new CMSActionContext { LogWebFarmTasks = false })
            {
                drLog = WebFarmDebug.LogWebFarmOperation("DO: " + taskType, data, null, target);

                // Create flexible callback method which provides binary data for objects if needed
                Func<byte[]> obtainer = () => GetTaskBinaryData(taskId);
                // Binary data is loaded lazily, so the database is only read when a handler asks
                // for it.
                BinaryData binaryData = new BinaryData(obtainer);

                // Process task fires either implicitly handled internally created (webfarm tasks enabled) or task is explicitly processed (tasks are not created for given synchronization)
                bool handled = WebFarmTaskManager.ExecuteTask(taskType, target, data, binaryData, taskId);
                // Tasks handled by registered handlers end here, and their binary size is not
                // logged.
                if (handled)
                {
                    return;
                }

                // Handle by synchronization helper
                switch (taskType)
                {
                    case "CUSTOM":
                    {
                        if (OnProcessCustomTask != null)
                        {
                            OnProcessCustomTask(taskType, target, data, taskId);
                        }
                    }
                    break;
                }

                // Log task data
                if (drLog != null)
                {
                    drLog["BinaryData"] = DataHelper.GetSizeString(binaryData.Length);
                }
            }
        }


        /// <summary>
        /// Processes latest tasks
        /// </summary>
        public static void ProcessMyTasks()
        {
            // Checked once without the lock so a concurrent caller returns at once instead of
            // blocking. It is checked again inside the lock because another thread may set it in
            // between.
            if (busy)
            {
                return;
            }

            // Only a request context has a script timeout. Watcher and background threads have no
            // HttpContext and skip this step.
            if (HttpContext.Current != null)
            {
                HttpContext.Current.Server.ScriptTimeout = ScriptTimeout;
            }

            // The license is evaluated once per run, before taking the lock, and the result
            // applies to every batch processed in this call.
            string licenseErrorMessage = CheckLicense();

            lock (locker)
            {
                if (!busy)
                {
                    DataSet ds;
                    try
                    {
                        busy = true;

                        // Wait for the finish of deleting of 'in memory' web farm tasks
                        while (!WebFarmReady && (DeleteMemorySynchronizationThread != null))
                        {
                            Thread.Sleep(100);
                        }

                        // Marks the farm ready from here on, so later calls skip the wait even
                        // when the cleanup thread failed to start.
                        mWebFarmReady = true;

                        // Tasks are fetched in batches of at most ten and the batch is fetched
                        // again after each pass. Every processed task is deleted and every failed
                        // or unlicensed task gets an error message, which drops it from the query,
                        // so the loop ends once nothing unhandled is left.
                        ds = GetServerTasks(ServerId);
                        while (!DataHelper.DataSourceIsEmpty(ds))
                        {
                            DataRow dr = null;
                            try
                            {
                                foreach (DataRow row in ds.Tables[0].Rows)
                                {
                                    // Check license
                                    bool licenseOk = true;

                                    dr = row;

                                    // With a license error, only tasks that touch web farm server
                                    // objects or restart the application still run. This lets
                                    // server records be corrected even while the limit is
                                    // exceeded; every other task only gets the license message.
                                    if (!string.IsNullOrEmpty(licenseErrorMessage))
                                    {
                                        string taskTarget = ValidationHelper.GetString(dr["TaskTarget"], "");
                                        string taskTextData = ValidationHelper.GetString(dr["TaskTextData"], "");
                                        licenseOk = taskTextData.StartsWithCSafe("cms.webfarmserver") || taskTarget.StartsWithCSafe("cms.webfarmserver") ||
                                                    taskTarget.StartsWithCSafe("RESTARTAPPLICATION");
                                    }

                                    if (licenseOk)
                                    {
                                        ProcessTask(dr);
                                        DeleteTask(serverId: ValidationHelper.GetInteger(DataHelper.GetDataRowValue(dr, "ServerId"), 0), taskId: ValidationHelper.GetInteger(dr["TaskId"], 0));
                                    }
                                    else
                                    {
                                        SetErrorInTask(serverId: ValidationHelper.GetInteger(DataHelper.GetDataRowValue(dr, "ServerId"), 0), taskId: ValidationHelper.GetInteger(dr["TaskId"], 0), errorMessage: licenseErrorMessage);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                if (dr != null)
                                {
                                    SetErrorInTask(serverId: ValidationHelper.GetInteger(DataHelper.GetDataRowValue(dr, "ServerId"), 0), taskId: ValidationHelper.GetInteger(dr["taskId"], 0), errorMessage: ex.Message);
                                }
                            }

                            ds = GetServerTasks(ServerId);
                        }
                    }
                    finally
                    {
                        busy = false;
                    }
                }
            }
        }


        /// <summary>
        /// Gets all enabled servers.
        /// </summary>
        [Obsolete("This method is obsolete use WebFarmServerInfoProvider.GetAllEnabledServers() instead.")]
        public static DataSet GetAllEnabledServers()
        {
            return WebFarmServerInfoProvider.GetAllEnabledServers();
        }


        /// <summary>
        /// Returns if server with given name is enabled.
        /// </summary>
        [Obsolete("This method is obsolete use EnabledServers property instead.")]
        public static bool IsServerEnabled(int serverId)
        {
            return ServersToUpdate.Exists(x => x.ServerID == serverId);
        }


        /// <summary>
        /// Gets enabled server names.
        /// </summary>
        [Obsolete("This method is obsolete use EnabledServers property instead.")]
        public static IEnumerable<string> GetEnabledServerNames()
        {
            return ServersToUpdate.Select(x => x.ServerName);
        }


        /// <summary>
        /// Clears server counts in cache
        /// </summary>
        /// <param name="logWebFarm">If true, Log synchronization task into web farm log</param>
        /// <param name="serverId">ID of the server which is additionally given the task and notified</param>
        public static void Clear(bool logWebFarm = true, int serverId = 0)
        {
            // Clear all server cache info
            WebFarmServerInfoProvider.Clear(false);

            // Clear cache
            EnabledServers = null;
            mServerId = 0;

            // Get the new count of servers
            mServerCount.Value = default(int?);

            if (logWebFarm)
            {
                // Create webfarm task
                CreateTask("CLEARWEBFARMSERVERS", null, null, null);

                if (serverId > 0)
                {
                    // Create the task for the given server and notify it
                    CreateTask("CLEARWEBFARMSERVERS", null, null, null, serverId);
                    NotifyServer(serverId);
                }
            }
        }


        /// <summary>
        /// Registers in-memory task type
        /// </summary>
        /// <param name="taskType">Task type to register</param>
        public static void RegisterWebFarmMemoryTask(string taskType)
        {
            // Only type names added before the startup cleanup thread builds its filter are
            // removed on startup.
            mWebFarmMemoryTasks.Add(taskType);
        }


        /// <summary>
        /// Returns true if given file size is not bigger than maximal allowed file size for file synchronizing.
        /// </summary>
        /// <param name="fileSize">File size</param>
        public static bool IsFileSynchronizationAllowed(long fileSize)
        {
            return (fileSize <= MaxWebFarmFileSize);
        }


        /// <summary>
        /// Creates new task with given parameters.
        /// </summary>
        /// <param name="taskType">Task type</param>
        /// <param name="taskTarget">Task target</param>
        /// <param name="taskTextData">Task text data</param>
        /// <param name="taskBinaryData">Task binary data</param>
        /// <param name="serverId">Id of the server to create task for</param>
        public static bool CreateTask(string taskType, string taskTarget, string taskTextData, BinaryData taskBinaryData, int serverId = 0)
        {
            bool isAnonymousTask = false;
            if (!WebFarmEnabled)
            {
                // Outside a web site, with external application tasks turned on, the task is
                // stored as anonymous and is not addressed to a particular server. These are the
                // tasks that GetServerTasks(0) returns.
                if (!SystemContext.IsWebSite && UseTasksForExternalApplication)
                {
                    isAnonymousTask = true;
                }
                else
                {
                    return false;
                }
            }

            // Check if file synchronization is allowed
            if ((taskBinaryData != null) && !IsFileSynchronizationAllowed(taskBinaryData.Length))
            {
                return false;
            }

            // Return false in case of case that all file synchronization tasks are skipped
            if (!WebFarmTaskManager.CanCreateTask(taskType))
            {
                return false;
            }

            // We do skip tasks if not needed
            if (!isAnonymousTask && (serverId == 0))
            {
                if ((ServersToUpdate == null) || (ServersToUpdate.Count == 0))
                {
                    return false;
                }
            }

            DateTime created = DateTime.Now;
            
            // Log web farm task task
            WebFarmDebug.LogWebFarmOperation(taskType, taskTextData, taskBinaryData, taskTarget);
            
            QueryDataParameters parameters = new QueryDataParameters();
            parameters.Add("@TaskType", taskType);
            parameters.Add("@TaskTextData", ValidationHelper.GetString(taskTextData, string.Empty));
            parameters.Add("@TaskCreated", created);
            parameters.Add("@TaskTarget", taskTarget);
            parameters.Add("@TaskMachineName", SystemContext.MachineName);
            parameters.Add("@TaskBinary", (taskBinaryData != null) ? taskBinaryData.Data : null, typeof(byte[]));
            parameters.Add("@TaskIsAnonymous", isAnonymousTask);
            // Zero targets every server, and a positive ID targets only that server.
            parameters.Add("@TargetServerId", serverId);
            // The originating server ID goes to the insert procedure along with the task data.
            parameters.Add("@CurrentServerId", ServerId);

            ConnectionHelper.ExecuteQuery("Proc_CMS_WebfarmTask_Insert", parameters, QueryTypeEnum.StoredProcedure, false);

            // Flags the request so that NotifyServers wakes the other servers. Anonymous tasks
            // leave the flag false.
            WebFarmContext.ServersRequireUpdate = !isAnonymousTask;

            return true;
        }


        /// <summary>
        /// Gets WebFarmUpdater instance based on settings keys, the value should be class name of the WebFarmUpdater
        /// </summary>
        public static IWebFarmUpdater GetWebFarmUpdater()
        {
            // Check if web farm task updater is defined
            string webFarmUpdaterClass = SettingsHelper.AppSettings["CMSWebFarmUpdaterClass"];

            if (!string.IsNullOrEmpty(webFarmUpdaterClass))
            {
                // The first resolved updater is cached, and later changes to the setting are
                // ignored while the process runs.
                if (mUpdater == null)
                {
                    // Get the updater class from its name
                    if (webFarmUpdaterClass.Contains("."))
                    {
                        string assemblyName = webFarmUpdaterClass.Substring(0, webFarmUpdaterClass.LastIndexOf('.'));
                        // The part before the last dot is taken as the assembly name. For example,
                        // a.b.C loads class a.b.C from assembly a.b.
                        mUpdater = ClassHelper.GetClass<IWebFarmUpdater>(assemblyName, webFarmUpdaterClass);
                    }
                    // A name without a dot, or a class that cannot be found, throws on every call
                    // because nothing gets cached.
                    if (mUpdater == null)
                    {
                        throw new Exception("[WebSyncHelperClass.GetWebFarmUpdater]: Web farm updater specified by CMSWebFarmUpdaterClass key couldn't been found.");
                    }
                }

                return mUpdater;
            }

            // No updater is defined
            if (!UpdateWebFarmWithinRequest)
            {
                return null;
            }

            return new UrlWebFarmUpdater();
        }


        /// <summary>
        /// Returns path for notifications
        /// </summary>
        /// <param name="serverPhysicalPath">Server's physical path</param>
        public static string GetNotificationPath(string serverPhysicalPath)
        {
            if (serverPhysicalPath == null)
            {
                return null;
            }

            // Trailing backslashes are trimmed so the separator is not doubled. For example,
            // C:\site\ gives C:\site\App_Data\CMSModules\WebFarm (with the local separator).
            return System.IO.Path.Combine(serverPhysicalPath.TrimEnd(new [] { '\\' }), "App_Data", "CMSModules", "WebFarm");
        }


        /// <summary>
        /// Executes the notification of web farm servers
        /// </summary>
        /// <param name="forceSynchronization">If true, servers are updated no matter of ServersRequireUpdate flag</param>
        public static void NotifyServers(bool forceSynchronization)
        {
            // Process the web farm only when on
            if (!WebFarmEnabled)
            {
                return;
            }

            // Starts the single database updater thread if it is not already running.
            if (UseDbWebFarmUpdater)
            {
                // Ensure single instance of webfarm updater thread
                ThreadWorker<DbWebFarmUpdater>.EnsureRunningThread();
            }

            // Make sure web farm updater class for async web farm is configured
            WebFarmUpdaterAsync.EnsureUpdater(GetWebFarmUpdater());

            // Notify the servers only if a change was made or the synchronization is forced
            var shouldSynchronize = forceSynchronization || WebFarmContext.ServersRequireUpdate;

            if (shouldSynchronize)
            {
                WebFarmUpdaterAsync updater = new WebFarmUpdaterAsync();
                updater.Run();
            }
        }


        /// <summary>
        /// Notifies the specified web farm server.
        /// </summary>
        /// <param name="serverId">Server ID</param>
        public static void NotifyServer(int serverId)
        {
            WebFarmServerInfo server = WebFarmServerInfoProvider.GetWebFarmServerInfo(serverId);
            if (server != null)
            {
                var updater = new WebFarmUpdaterAsync();
                updater.Urls.Add(server.ServerURL);
                updater.Run();
            }
        }


        /// <summary>
        /// Notifies the webfarm server by passed notification path
        /// </summary>
        /// <param name="notificationPath">Notification path (relative path to server url)</param>
        public static void NotifyServer(string notificationPath)
        {
            // Modify notification timestamp
            string path = CMS.IO.Path.Combine(SystemContext.WebApplicationPhysicalPath, notificationPath);
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
            // Every write changes the file's last write time, which is what the notification
            // watcher listens for.
            path = CMS.IO.Path.EnsureEndBackslash(path) + NOTIFY_FILENAME;

            // Create file
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(new System.IO.FileStream(path, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite)))
            {
                sw.Write(true);
            }
        }


        /// <summary>
        /// Registers WebFarm
        /// </summary>
        public static void InitWebFarm()
        {
            if (!WebFarmInstanceEnabled)
            {
                return;
            }

            // Handle web farm initialization
            DeleteMemorySynchronizationTasks();
            CreateAutomaticServer();
        }


        /// <summary>
        /// Sets ServerName for WebFarm and creates/updates WebFarmServer info depending on current settings
        /// </summary>
        internal static void CreateAutomaticServer()
        {
            // Do not create WF server info for web farm servers
            if (InstanceIsHiddenWebFarmServer)
            {
                return;
            }

            string displayName;
            string serverURL;

            if (SystemContext.IsRunningOnAzure)
            {
                // Azure server    
                displayName = GetAzureWebFarmName();
                serverURL = AzureHelper.CurrentInternalEndpoint ?? "http://127.0.0.1";
            }
            else if (GenerateWebFarmServers || ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSWWAGInstallation"], false))
            {
                // Generated and development servers switch the farm on for this instance even when
                // the setting is off.
                WebFarmEnabled = true;

                // Development server
                serverURL = RequestContext.URL.Scheme + "://" + CMSUrlHelper.GetIPv4Address(RequestContext.ServerHostAddress) + SystemContext.ApplicationPath;

                // When no server name is configured, one is generated and assigned to
                // SystemContext.ServerName before the record is saved, so the stored record
                // matches the running instance.
                if (string.IsNullOrEmpty(ServerName))
                {
                    displayName = SystemContext.MachineName + SystemContext.ApplicationPath;

                    // CMSWebFarmServerName setting is not defined, generate a server name
                    ServerName = WebFarmServerInfoProvider.GetAutomaticServerName();
                }
                else
                {
                    displayName = ServerName;
                }
            }
            else
            {
                // Neither Azure web farm or generating webfarm servers in development is active, do nothing
                return;
            }

            // Update or create server info 
            lock (mLock)
            {
                // An existing record with the same name is reused and overwritten, so the server
                // is re-enabled and its URL refreshed on every start.
                var server = WebFarmServerInfoProvider.GetWebFarmServerInfo(serverName: ServerName) ?? new WebFarmServerInfo();
                {
                    server.ServerName = ServerName;
                    server.ServerEnabled = true;
                    server.ServerDisplayName = displayName;
                    server.ServerURL = serverURL;
                    WebFarmServerInfoProvider.SetWebFarmServerInfo(server);
                }
            }
        }


        /// <summary>
        /// Returns Azure WebFarm server name
        /// </summary>
        public static string GetAzureWebFarmName()
        {
            return AzureHelper.CurrentInstanceID + "_" + AzureHelper.DeploymentID;
        }


        /// <summary>
        /// Registers WebFarm changes handlers
        /// </summary>
        public static void RegisterWatchers()
        {
            NotifyWatcher.Changed += NotifyWatcher_Changed;
        }

        #endregion


        #region "Handlers"

        /// <summary>
        /// NotifyWatcher change handler
        /// </summary>
        private static void NotifyWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            try
            {
                // The event fires on a thread-pool thread that has no request context. This call
                // allows the following code to run without one.
                CMSThread.AllowEmptyContext();

                // Events are turned off while tasks run, so writes to the file during processing
                // do not start nested runs. Events are turned back on in finally even after a
                // failure.
                NotifyWatcher.EnableRaisingEvents = false;
                ProcessMyTasks();   
            }
            catch (Exception se)
            {
                CoreServices.EventLog.LogException("FileSystemWatcher", "Changed", se, true);
            }
            finally
            {
                NotifyWatcher.EnableRaisingEvents = true;
            }
        }
        #endregion


        #region "Private methods"

        private static DataSet GetServerTasks(int serverId)
        {
            // A positive ID returns that server's queue, skipping tasks that have an error or are
            // disabled. Zero or an unknown server returns the anonymous tasks from the main task
            // table instead. Both results are limited to ten rows per batch.
            if (serverId > 0)
            {
                return WebFarmServerTaskInfoProvider.GetWebFarmServerTasks()
                    .Columns("CMS_WebFarmServerTask.TaskID", "TaskType", "ServerID", "TaskTextData", "TaskTarget", "TaskMachineName")
                    .Source(s => s.InnerJoin<WebFarmTaskInfo>("TaskID", "TaskID"))
                    .WhereEquals("ServerID", serverId)
                    .WhereEquals("TaskEnabled", 1)
                    .WhereNull("ErrorMessage")
                    .TopN(10);
            }

            return WebFarmTaskInfoProvider.GetWebFarmTasks()
                .Columns("TaskID", "TaskType", "TaskTextData", "TaskTarget", "TaskMachineName")
                .WhereEquals("TaskEnabled", 1)
                .WhereEquals("TaskIsAnonymous", 1)
                .WhereNull("TaskErrorMessage")
                .TopN(10);
        }


        /// <summary>
        /// Deletes the server info for current server in case we are running on Azure or generated servers are deleted.
        /// </summary>
        public static void DeleteDynamicServer()
        {
            // If we are generating the server only for the duration of current request, delete it now
            if (WebFarmEnabled && (SystemContext.IsRunningOnAzure || DeleteGeneratedWebFarmServers))
            {
                var currentServerInfo = WebFarmServerInfoProvider.GetWebFarmServerInfo(serverName: ServerName);
                WebFarmServerInfoProvider.DeleteWebFarmServerInfo(currentServerInfo);
            }
        }
        #endregion
    }
}
