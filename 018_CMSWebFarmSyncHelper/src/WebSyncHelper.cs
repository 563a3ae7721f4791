/*
 * Applies queued web farm synchronization tasks on the current server and notifies other servers
 * that new tasks exist. ProcessMyTasks reads task batches through GetServerTasks, passes each row
 * through ProcessTask to the handler for its task type, then deletes the task or stores an error
 * on it, and stops when a batch comes back empty. At application start
 * DeleteMemorySynchronizationTasks runs a background thread that removes memory-type tasks;
 * ProcessMyTasks waits for that thread or for the ready flag before it reads tasks. Other servers
 * are notified either by HTTP through WebFarmUpdaterAsync or by rewriting a shared notify file
 * that NotifyWatcher observes. Static fields hold cached settings and the busy flag and lock,
 * shared by every request thread in the application domain.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security.Principal;
using System.Threading;
using System.Web;

using CMS.CMSHelper;
using CMS.DataEngine;
using CMS.DocumentEngine;
using CMS.FormEngine;
using CMS.GlobalHelper;
using CMS.IO;
using CMS.LicenseProvider;
using CMS.ResourceManager;
using CMS.Scheduler;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.WebFarmSync;

using File = CMS.IO.File;
using Directory = CMS.IO.Directory;
using WebFarmUpdaterAsync = CMS.GlobalHelper.WebFarmUpdaterAsync;

namespace CMS.WebFarmSyncHelper
{
    /// <summary>
    /// Every member is static, so the fields below are shared by all requests in one application
    /// domain and keep their values until that domain unloads.
    /// </summary>
    public class WebSyncHelper
    {
        /// <summary>
        /// Name of file to notify other webs to reload.
        /// </summary>
        public const string NOTIFY_FILENAME = "webfarm.sync";


        /// <summary>
        /// A negative value means the timeout has not been read yet; the ScriptTimeout getter reads
        /// it from configuration the first time it sees a negative value.
        /// </summary>
        private static int mScriptTimeout = -1;
        /// <summary>
        /// Serializes ProcessMyTasks so that only one thread drains the task queue at a time.
        /// </summary>
        private static object locker = new object();
        /// <summary>
        /// Becomes true in the background thread's finally block, in the catch when that thread
        /// cannot start, when the web farm is disabled, or when ProcessMyTasks stops waiting.
        /// </summary>
        private static bool mWebFarmReady = false;
        /// <summary>
        /// Holds the background thread only while it runs; it is reset to null when the thread
        /// finishes or fails to start, which also ends the wait loop in ProcessMyTasks.
        /// </summary>
        private static CMSThread mDeleteMemThread = null;
        /// <summary>
        /// Captured on the thread that calls DeleteMemorySynchronizationTasks so the background
        /// thread can impersonate the same account.
        /// </summary>
        private static WindowsIdentity windowsIdentity = null;
        /// <summary>
        /// Read without the lock for a quick early return in ProcessMyTasks, then checked again
        /// inside the lock before it is set.
        /// </summary>
        private static bool busy = false;
        /// <summary>
        /// Null until NotifyPath first resolves it or a caller assigns it.
        /// </summary>
        private static string mNotifyPath = null;
        /// <summary>
        /// Created on first use of NotifyWatcher and reused after that; it stays null when running
        /// on Azure.
        /// </summary>
        private static FileSystemWatcher mNotifyWatcher = null;
        /// <summary>
        /// Caches the application setting; after the first read it is never null, because a missing
        /// setting is stored as an empty string.
        /// </summary>
        private static string mWebFarmApplicationPhysicalPath = null;


        #region "Events"

        /// <summary>
        /// Handler for the custom web farm tasks.
        /// </summary>
        public delegate void TaskHandler(WebFarmTaskTypeEnum taskType, string target, string data, int taskId);


        /// <summary>
        /// Custom task handler.
        /// </summary>
        public static event TaskHandler OnProcessCustomTask;

        #endregion


        #region "Web farm ready properties"

        /// <summary>
        /// Gets the IIS application physical path.
        /// </summary>
        private static string WebFarmApplicationPhysicalPath
        {
            // The fallback argument is evaluated on every read: it reads the database setting when
            // the database is available and otherwise uses the web application physical path. Only
            // the application setting is cached.
            get
            {
                // The string.Empty default makes the field non-null after the first lookup, so the
                // configuration is read only once even when the setting is absent.
                if (mWebFarmApplicationPhysicalPath == null)
                {
                    mWebFarmApplicationPhysicalPath = ValidationHelper.GetString(SettingsHelper.AppSettings["CMSWebFarmApplicationPhysicalPath"], string.Empty);
                }

                // The cached application setting comes first, and the nested GetString calls
                // supply the database setting or the web application path as fallbacks. Used as
                // the base path when SaveDiskFile creates folders.
                return ValidationHelper.GetString(mWebFarmApplicationPhysicalPath, SqlHelperClass.IsDatabaseAvailable ? ValidationHelper.GetString(SettingsKeyProvider.GetValue("CMSWebFarmApplicationPhysicalPath"), URLHelper.WebApplicationPhysicalPath) : URLHelper.WebApplicationPhysicalPath);
            }
        }


        /// <summary>
        /// Gets current thread which is used for deleting memory sync tasks. Could be NULL if web farm sync is not enabled.
        /// </summary>
        private static CMSThread DeleteMemorySynchronizationThread
        {
            // Returns null before the thread starts, when starting it failed, and after the thread
            // finished, since each of these paths clears the field.
            get
            {
                return mDeleteMemThread;
            }
        }


        /// <summary>
        /// Web farm script timeout. If not set in web.config file, then the default value of 7200 is returned.
        /// </summary>
        public static int ScriptTimeout
        {
            get
            {
                // Assigning a negative value through the setter has the same effect as never
                // setting it: the next read loads the value from configuration again.
                if (mScriptTimeout < 0)
                {
                    // Falls back to 7200 when the setting is missing or is not an integer.
                    // ProcessMyTasks assigns this value to the current request's
                    // Server.ScriptTimeout, which is measured in seconds.
                    mScriptTimeout = ValidationHelper.GetInteger(SettingsHelper.AppSettings["CMSSchedulerScriptTimeout"], 7200);
                }

                return mScriptTimeout;
            }
            set
            {
                // A value set here replaces the configured one for the whole application domain,
                // because the field is static.
                mScriptTimeout = value;
            }
        }


        /// <summary>
        /// Denotes whether web farm memory tasks are finished deleting.
        /// </summary>
        public static bool WebFarmReady
        {
            get
            {
                // Read by ProcessMyTasks; it turns true only through the start-up logic or through
                // ProcessMyTasks itself.
                return mWebFarmReady;
            }
        }

        #endregion


        #region "File system watcher"

        /// <summary>
        /// Gets path where notify file is stored, default value is application root.
        /// </summary>
        public static string NotifyPath
        {
            // A path assigned through the setter replaces the resolved one and also changes
            // NotifyFilePath; a watcher that already exists keeps the folder it was created with.
            get
            {
                // Resolve notify path only once
                return mNotifyPath ?? (mNotifyPath = WebSyncHelperClass.GetNotificationPath(SettingsKeyProvider.WebApplicationPhysicalPath));
            }
            set
            {
                // Setting null makes the next read resolve the default path again.
                mNotifyPath = value;
            }
        }


        /// <summary>
        /// Gets full path to notify file, such as 'C:\NotifyFolder\webfarm.sync'.
        /// </summary>
        public static string NotifyFilePath
        {
            get
            {
                // EnsurePathBackSlash guarantees a separator between the folder and
                // NOTIFY_FILENAME, so a configured folder with or without a trailing backslash
                // gives the same file path.
                return DirectoryHelper.EnsurePathBackSlash(NotifyPath) + NOTIFY_FILENAME;
            }
        }


        /// <summary>
        /// Gets file system watcher initialized to look for server synchronization notifications.
        /// </summary>
        public static FileSystemWatcher NotifyWatcher
        {
            // The first call off Azure creates the folder, creates the file and the watcher; later
            // calls return the same instance.
            get
            {
                // On Azure this getter never creates a watcher and always returns null, so callers
                // must handle a null result there.
                if (!AzureHelper.IsRunningOnAzure && mNotifyWatcher == null)
                {
                    // Ensure directory is already created
                    DirectoryHelper.EnsureDiskPath(NotifyFilePath, SettingsKeyProvider.WebApplicationPhysicalPath);

                    // Synchronization won't work unless file exists
                    File.WriteAllText(NotifyFilePath, DateTime.Now.ToString());

                    // Watches only files named NOTIFY_FILENAME directly in NotifyPath, the same
                    // name that NotifyServer(string) writes.
                    mNotifyWatcher = new FileSystemWatcher(NotifyPath, NOTIFY_FILENAME);
                    // Only last-write changes raise events, which matches the way
                    // NotifyServer(string) signals by rewriting the file.
                    mNotifyWatcher.NotifyFilter = NotifyFilters.LastWrite;
                    // Events start at once, and subscribers attach handlers to the returned
                    // instance.
                    mNotifyWatcher.EnableRaisingEvents = true;
                }

                // Null on Azure, otherwise the shared watcher.
                return mNotifyWatcher;
            }
        }

        #endregion


        #region "Basic methods"

        /// <summary>
        /// Deletes given task.
        /// </summary>
        /// <param name="serverId">Server ID</param>
        /// <param name="taskId">Task ID</param>
        public static void DeleteTask(int serverId, int taskId)
        {
            // Named parameters passed to the DeleteTask query; ProcessMyTasks calls this after a
            // task succeeds so the next batch query no longer returns it.
            QueryDataParameters parameters = new QueryDataParameters();

            // Anonymous task rows have no ServerId in their column list, so ProcessMyTasks passes
            // 0 here for them.
            parameters.Add("@ServerId", serverId);
            parameters.Add("@TaskId", taskId);

            // Runs the named query; no result is used.
            ConnectionHelper.ExecuteQuery("cms.WebFarmServer.DeleteTask", parameters);
        }


        /// <summary>
        /// Stores the error message for given task.
        /// </summary>
        /// <param name="serverId">Server id the task is being processed on. When 0 then all tasks with given ID are updated.</param>
        /// <param name="taskId">Task ID</param>
        /// <param name="errorMessage">Error message to store</param>
        public static void SetErrorInTask(int serverId, int taskId, string errorMessage)
        {
            // The task ID and message are added for both branches; the server ID is added only
            // when it is positive.
            QueryDataParameters parameters = new QueryDataParameters();

            // Used as the @TaskID value inside the where condition of the update-all branch.
            parameters.Add("@TaskID", taskId);
            parameters.Add("@Message", errorMessage);

            // A positive ID marks the error for one server's copy of the task; 0 or a negative ID
            // goes to the branch that updates every row with this task ID.
            if (serverId > 0)
            {
                parameters.Add("@ServerID", serverId);

                // Per-server error update through the named query.
                ConnectionHelper.ExecuteQuery("cms.WebFarmServer.SetErrorInTask", parameters);
            }
            else
            {
                // Sets TaskErrorMessage on every task row whose TaskID matches. For anonymous
                // tasks this also removes them from later batches, because the anonymous query in
                // GetServerTasks selects only rows whose TaskErrorMessage is null.
                ConnectionHelper.ExecuteQuery("cms.WebFarmTask.updateall", parameters, "TaskID=@TaskID", null, 0, "TaskErrorMessage=@Message");
            }
        }


        /// <summary>
        /// Returns tasks which need to be processed.
        /// </summary>
        /// <param name="serverName">Name of server for which to take tasks</param>
        public static DataSet GetServerTasks(string serverName)
        {
            // Get all tasks for current server
            if (!String.IsNullOrEmpty(serverName))
            {
                // The server name is the only parameter of the per-server query; which rows it
                // returns and in what order is decided by the named query.
                QueryDataParameters parameters = new QueryDataParameters();

                parameters.Add("@ServerName", serverName);

                // Used for servers that have a name in configuration.
                return ConnectionHelper.ExecuteQuery("cms.WebFarmServer.GetTopServerTasks", parameters);
            }
            // Or for server with no name
            else
            {
                // With no server name, it selects at most 10 enabled anonymous tasks that have no
                // error yet. The listed columns cover what ProcessTask(DataRow) reads: TaskID,
                // TaskType, TaskTextData and TaskTarget.
                return ConnectionHelper.ExecuteQuery("cms.WebFarmTask.SelectAll", null,
                                                    "TaskEnabled = 1 AND TaskIsAnonymous = 1 AND TaskErrorMessage IS NULL", null,
                                                    10, "TaskID,TaskType,TaskTextData,TaskTarget,TaskMachineName");
            }
        }


        /// <summary>
        /// Gets the content of binary data property for the given task.
        /// </summary>
        /// <param name="taskId">Task ID</param>
        public static byte[] GetTaskBinaryData(int taskId)
        {
            // An ID of 0 or less returns null without querying the database.
            if (taskId > 0)
            {
                // Binary content is fetched separately from the task lists, and only by the
                // handlers that write file content.
                QueryDataParameters parameters = new QueryDataParameters();

                parameters.Add("@TaskID", taskId);

                // Loads only the binary column for the given task.
                DataSet ds = ConnectionHelper.ExecuteQuery("cms.WebFarmServer.GetTaskBinaryData", parameters);
                // An empty result, for example a task that was already deleted, falls through and
                // returns null.
                if (!DataHelper.DataSourceIsEmpty(ds))
                {
                    // Takes the first row; the as cast turns a database null into a null array,
                    // which the handlers treat as "no binary data".
                    return ds.Tables[0].Rows[0]["TaskBinaryData"] as byte[];
                }
            }

            // Null is the signal most save handlers use to drop cache entries instead of writing a
            // file.
            return null;
        }

        #endregion


        #region "Methods for Application_Start"

        /// <summary>
        /// Deletes memory typed tasks when application starts.
        /// </summary>
        public static void DeleteMemorySynchronizationTasks()
        {
            // Run only if WebFarm is enabled
            if (WebSyncHelperClass.WebFarmEnabled)
            {
                // Any exception while capturing the identity or starting the thread is caught so
                // that application start is not blocked.
                try
                {
                    // Captured here because the background thread needs the identity of the
                    // starting thread, which it impersonates.
                    windowsIdentity = WindowsIdentity.GetCurrent();

                    // Pass current identity to the thread
                    mDeleteMemThread = new CMSThread(DeleteMemorySynchronizationTasksInternal);
                    // Runs the deletion in the background so the caller returns at once;
                    // ProcessMyTasks waits for it before reading tasks.
                    mDeleteMemThread.Start();
                }
                catch
                {
                    // Do not block the processing of the tasks
                    mWebFarmReady = true;
                    // Clearing the thread together with setting the flag ends the wait loop in
                    // ProcessMyTasks at once.
                    mDeleteMemThread = null;
                }
            }
            // Web farm is disabled, no need to wait for the memory tasks
            else
            {
                // When the web farm is disabled no thread is started, so readiness is set
                // directly.
                mWebFarmReady = true;
            }
        }


        /// <summary>
        /// Delete web farm synchronization memory tasks when application starts which are not anonymous, and thus was not applied through async task.
        /// This commonly occurs then web farm task is logged right after application restart.
        /// </summary>
        private static void DeleteMemorySynchronizationTasksInternal()
        {
            // Declared outside the try so the finally block can reach it.
            WindowsImpersonationContext impersonation = null;

            // The try has no catch; an exception escapes the thread, but the finally still sets
            // the ready flag first.
            try
            {
                // Impersonate current user so the DirectorySecurity wouldn't be denied
                impersonation = windowsIdentity.Impersonate();

                // Create condition for delete
                string where = "TaskType IN (";
                // Builds a quoted list of type strings; for two memory task types A and B the loop
                // yields "TaskType IN ('A','B',", and the next two lines remove the last comma and
                // close the bracket.
                foreach (var task in WebSyncHelperClass.WebFarmMemoryTasks)
                {
                    where += "'" + WebSyncHelperClass.GetWebFarmTaskTypeString(task) + "',";
                }
                where = where.TrimEnd(',');
                where += ")";

                // Delete tasks
                WebFarmTaskInfoProvider.DeleteServerTasks(where);
            }
            // We cannot afford this to fail, otherwise CMS system would be stopped
            finally
            {
                // Set in finally so that ProcessMyTasks stops waiting even when building the
                // condition or deleting tasks throws.
                mWebFarmReady = true;

                // Ends the impersonation begun at the top before the thread exits.
                impersonation.Undo();
                // Clearing the field ends the wait loop in ProcessMyTasks, which checks both the
                // flag and this field.
                mDeleteMemThread = null;
            }
        }

        #endregion


        #region "Run-time methods"

        /// <summary>
        /// Starts synchronization of web farm.
        /// </summary>
        public static void SynchronizeWebFarm()
        {
            // With false, an update starts only when the current request has stored the
            // "cmswebfarmupdate" item.
            SynchronizeWebFarm(false);
        }


        /// <summary>
        /// Starts synchronization of web farm.
        /// </summary>
        /// <param name="forceSynchronization">If true synchronize notification is launched on web farm servers without any recently fired and finished web farm task, forcing synchronization to start</param>
        public static void SynchronizeWebFarm(bool forceSynchronization)
        {
            // Only one synchronization is permitted within a request
            if (forceSynchronization || RequestStockHelper.Contains("cmswebfarmupdate"))
            {
                // Runs when forced or when the current request stored the "cmswebfarmupdate" item;
                // otherwise the call does nothing.
                var updater = new WebFarmUpdaterAsync();
                // The current Windows identity is passed to the asynchronous updater.
                updater.RunAsync(WindowsIdentity.GetCurrent());
            }
        }


        /// <summary>
        /// Notifies webfarm server.
        /// </summary>
        /// <param name="serverId">Server ID</param>
        public static void NotifyServer(int serverId)
        {
            // Looks up the server record by ID; an unknown ID sends nothing.
            WebFarmServerInfo server = WebFarmServerInfoProvider.GetWebFarmServerInfo(serverId);
            if (server != null)
            {
                // Unlike SynchronizeWebFarm, this updater gets exactly one URL, so only the chosen
                // server is contacted.
                var updater = new WebFarmUpdaterAsync();
                // Trailing slashes are trimmed from ServerURL before the updater page path is
                // appended, so a URL stored with or without a final slash gives the same address.
                updater.Urls.Add(server.ServerURL.TrimEnd('/') + WebSyncHelperClass.WebFarmUpdaterPage);
                // Runs with the current Windows identity, like SynchronizeWebFarm.
                updater.RunAsync(WindowsIdentity.GetCurrent());
            }
        }


        /// <summary>
        /// Notifies web farm server.
        /// </summary>
        /// <param name="notificationPath">Path where the notify file is physically stored.</param>
        public static void NotifyServer(string notificationPath)
        {
            // Uses the same file name that NotifyWatcher watches, so servers whose watchers point
            // at this folder see the write.
            string filePath = DirectoryHelper.EnsurePathBackSlash(notificationPath) + NOTIFY_FILENAME;

            // Ensure directory is already created
            DirectoryHelper.EnsureDiskPath(filePath, SettingsKeyProvider.WebApplicationPhysicalPath);

            // Writing the current time updates the file's last-write time, which is the change the
            // watchers filter on.
            File.WriteAllText(filePath, DateTime.Now.ToString());
        }


        /// <summary>
        /// Returns string with the license key error message of current domain if exists.
        /// </summary>
        private static string CheckLicense()
        {
            // Null means no license problem; ProcessMyTasks treats any non-empty result as an
            // error for every task that is not a web farm server task.
            string msg = null;

            // Outside a request, for example on a background thread, the domain can be empty, and
            // the code below then derives it from configuration.
            string domain = URLHelper.GetCurrentDomain();
            if (String.IsNullOrEmpty(domain))
            {
                // For WebFarm we cannot always decide which machine is being synchronized
                string serverName = WebSyncHelperClass.ServerName;
                // A missing or disabled server record leaves the domain empty, and the license
                // lookup below then runs with that empty domain.
                if (!String.IsNullOrEmpty(serverName))
                {
                    // Server record looked up by its configured name.
                    var server = WebFarmServerInfoProvider.GetWebFarmServerInfo(serverName);
                    if ((server != null) && server.ServerEnabled)
                    {
                        // Parses the domain from the server's URL.
                        domain = LicenseKeyInfoProvider.ParseDomainName(server.ServerURL);
                    }
                }
                else
                {
                    // Allow execution of the synchronization on the server without name if the license edition exists
                    if (LicenseKeyInfoProvider.LicenseEditionExists(ProductEditionEnum.Free))
                    {
                        // A server without a name passes the check when a license of the Free
                        // edition exists, with no further feature or server-count check.
                        return null;
                    }
                }
            }

            // May return null when no license matches the domain; the message below reports such a
            // case as an unknown edition.
            LicenseKeyInfo lki = LicenseKeyInfoProvider.GetLicenseKeyInfo(domain);

            // Check whether the feature is available
            if (!LicenseKeyInfoProvider.IsFeatureAvailable(lki, FeatureEnum.WebFarm))
            {
                // The message names the domain and the edition, or an unknown edition when no
                // license was found.
                msg = "The WebFarm feature for domain " + domain + " is not supported in this edition (" + ((lki != null) ? LicenseHelper.GetEditionName(lki.Edition) : "Unknown - License not available") + ").";

                if (AzureHelper.IsRunningOnAzure)
                {
                    // On Azure the instance ID is appended to tell the failing instance apart.
                    msg += "Error occurred on Azure instance ID: " + AzureHelper.CurrentInstanceID + ".";
                }
            }

            // Check the server count
            if ((msg == null) && (lki != null))
            {
                // The server count is checked only when the feature check passed and a license
                // object exists; a failed count replaces the null result with a localized message.
                if (!lki.CheckServerCount(WebSyncHelperClass.ServerCount, VersionActionEnum.View))
                {
                    msg = ResHelper.GetString("licenselimitation.serversexceeded");
                }
            }

            // Either null or the first error found: the feature error takes precedence over the
            // server-count error.
            return msg;
        }


        /// <summary>
        /// Processes task against the web farm server.
        /// </summary>
        /// <param name="taskGuid">Task to process</param>
        public static void ProcessTask(Guid taskGuid)
        {
            // Loads the task by GUID; an unknown GUID does nothing.
            var task = WebFarmTaskInfoProvider.GetWebFarmTaskInfo(taskGuid);
            // Unlike ProcessMyTasks, this path does not check the license before running the task.
            if (task != null)
            {
                // Do the real work
                ProcessTask(WebSyncHelperClass.GetWebFarmTaskTypeEnum(task.TaskType), task.TaskTarget, task.TaskTextData, task.TaskID);
                // Delete the processed task
                task.Generalized.DeleteData();
            }
        }

        #endregion


        #region "Real business logic"

        /// <summary>
        /// Updates server when receive notification.
        /// </summary>
        /// <param name="dr">Web farm server task</param>
        private static void ProcessTask(DataRow dr)
        {
            // Missing or null columns turn into empty strings or 0 through the ValidationHelper
            // defaults.
            string textData = ValidationHelper.GetString(dr["TaskTextData"], "");
            string tblName = ValidationHelper.GetString(dr["TaskTarget"], "");
            int taskId = ValidationHelper.GetInteger(dr["TaskID"], 0);

            // The lower-case column name still finds TaskType, because DataRow lookup by column
            // name falls back to a case-insensitive match.
            string taskType = ValidationHelper.GetString(dr["taskType"], "");
            // Converts the stored type string to the enum that the switch in the next overload
            // uses.
            WebFarmTaskTypeEnum taskTypeEnum = WebSyncHelperClass.GetWebFarmTaskTypeEnum(taskType);

            // The target column is passed as the target; the local is named after a table only.
            ProcessTask(taskTypeEnum, tblName, textData, taskId);
        }


        /// <summary>
        /// Updates server when received notification.
        /// </summary>
        /// <param name="taskType">Task type</param>
        /// <param name="target">Target</param>
        /// <param name="data">Text data</param>
        /// <param name="taskId">Task id</param>
        internal static void ProcessTask(CMS.SettingsProvider.WebFarmTaskTypeEnum taskType, string target, string data, int taskId)
        {
            // The action context covers the whole switch and the log update at the end;
            // LogWebFarmTasks is false for everything done inside.
            using (var context = new CMSActionContext { LogWebFarmTasks = false })
            {
                // Only handlers that write file content assign this; at the end it is used to
                // record the data size in the log row.
                byte[] binaryData = null;

                // Log entry prefixed with "DO: " and the task type; it may be null, which skips
                // the size update below.
                DataRow dr = WebSyncHelperClass.LogWebFarmOperation("DO: " + taskType, data, null, target);

                // Task types with no case here fall through the switch without action, but they
                // are still logged above.
                switch (taskType)
                {
                    // Clear CMSObject hashtables
                    case WebFarmTaskTypeEnum.ClearObjectHashtables:
                        // Clears the object hashtables; the false argument is passed on as is.
                        CMSObjectHelper.ClearHashtables(false);
                        break;

                    // Process object by integer ID task
                    case WebFarmTaskTypeEnum.ObjectIntegerIdentifierTask:
                        // Data carries the object's integer ID; the generic argument selects the
                        // dictionaries keyed by int.
                        ProviderDictionary<int, BaseInfo>.ProcessWebFarmTask(target, data, null);
                        // For page template targets the "template|" cache key is also touched;
                        // data "12" touches "template|12".
                        if (target.StartsWithCSafe("cms.pagetemplate"))
                        {
                            CacheHelper.TouchKey("template|" + data);
                        }
                        // End of the integer identifier case.
                        break;

                    // Process object by Guid ID task
                    case WebFarmTaskTypeEnum.ObjectGuidIdentifierTask:
                    // ComplexEvent has no body of its own and shares the GUID-keyed handling.
                    case WebFarmTaskTypeEnum.ComplexEvent:
                        // Data is handled with the dictionaries keyed by Guid.
                        ProviderDictionary<Guid, BaseInfo>.ProcessWebFarmTask(target, data, null);
                        break;

                    // Process object by string id task
                    case WebFarmTaskTypeEnum.ObjectStringIdentifierTask:
                        // Dictionaries keyed by string handle this task type.
                        ProviderDictionary<string, BaseInfo>.ProcessWebFarmTask(target, data, null);
                        break;

                    // Process custom object
                    case WebFarmTaskTypeEnum.CustomObjectIdentifierTask:
                        // Custom object tasks go through the same string-keyed handling as string
                        // identifier tasks.
                        ProviderDictionary<string, BaseInfo>.ProcessWebFarmTask(target, data, null);
                        break;

                    // Unload AppDomain task
                    case WebFarmTaskTypeEnum.UnloadAppDomain:
                        // Unloads this server's application domain through HttpRuntime, so the
                        // application restarts.
                        HttpRuntime.UnloadAppDomain();
                        break;

                    // Search engine
                    case WebFarmTaskTypeEnum.IndexSearchTasks:
                        // Processes the search tasks; target and data are not used.
                        SearchTaskInfoProvider.ProcessTasks();
                        break;

                    // Save attachment to disk
                    case WebFarmTaskTypeEnum.SaveAttachment:
                        {
                            // Expected format "site;attachmentGuid;name;extension;final", so at
                            // least five parts are needed.
                            string[] textDataparams = data.Split(';');
                            if (textDataparams.Length > 4)
                            {
                                string siteName = textDataparams[0];
                                string attGuid = textDataparams[1];
                                string attName = textDataparams[2];
                                string attExt = textDataparams[3];
                                // Convert.ToBoolean accepts only "True" or "False" in any letter
                                // case; any other value throws, and in ProcessMyTasks that
                                // exception is stored as the task's error.
                                bool finalFile = Convert.ToBoolean(textDataparams[4]);
                                // Loads the file content only after the format check passed.
                                binaryData = GetTaskBinaryData(taskId);

                                // With content the attachment is written to disk; without it the
                                // cached copy is dropped so it can be loaded from the database.
                                if (binaryData != null)
                                {
                                    // Extraction to physical form, no re-indexing
                                    AttachmentInfoProvider.SaveFileToDisk(siteName, attGuid, attName, attExt, binaryData, finalFile, true);
                                }
                                else
                                {
                                    // No binary data => need reload from DB
                                    // Remove the document.
                                    CacheHelper.TouchKey("attachment|" + attGuid.ToLowerCSafe(), false, false);
                                }
                            }
                        }
                        break;

                    // Delete file from disk
                    case WebFarmTaskTypeEnum.DeleteFile:
                        {
                            // Expected format "attachmentGuid;fileName;final"; a GUID that cannot
                            // be parsed becomes Guid.Empty and a bad flag becomes false.
                            string[] deleteFileParams = data.Split(';');
                            if (deleteFileParams.Length > 2)
                            {
                                Guid attachmentGUID = ValidationHelper.GetGuid(deleteFileParams[0], Guid.Empty);
                                string fileName = deleteFileParams[1];
                                bool finalFile = ValidationHelper.GetBoolean(deleteFileParams[2], false);

                                // Extraction to physical form, no re-indexing
                                AttachmentInfoProvider.DeleteFile(attachmentGUID, fileName, finalFile, true);
                            }
                        }
                        // End of the file deletion case.
                        break;

                    // Update alias
                    case WebFarmTaskTypeEnum.UpdateAlias:
                        // Removes the alias cache entry keyed by "DocumentAliasInfo_" plus the
                        // task data.
                        CacheHelper.Remove("DocumentAliasInfo_" + data);
                        break;

                    // Save media file
                    case WebFarmTaskTypeEnum.MediaSavemedia:
                        {
                            // Pipe-separated "site|library|folder|file|extension|guid" with an
                            // optional seventh flag, so six parts are required.
                            string[] saveMediaFileParams = data.Split('|');
                            if (saveMediaFileParams.Length > 5)
                            {
                                string siteName = saveMediaFileParams[0];
                                string libraryName = saveMediaFileParams[1];
                                string folderPath = saveMediaFileParams[2];
                                string fileName = saveMediaFileParams[3];
                                string fileExtenstion = saveMediaFileParams[4];
                                string mediaFileGuid = saveMediaFileParams[5];
                                // Default used when the task carries only six parts.
                                bool finalFile = true;

                                // Get final file information (true by default due to backward compatibility)
                                if (saveMediaFileParams.Length > 6)
                                {
                                    // An unreadable flag also defaults to true.
                                    finalFile = ValidationHelper.GetBoolean(saveMediaFileParams[6], true);
                                }

                                // Binary content decides between writing the file and dropping its
                                // cache entries.
                                binaryData = GetTaskBinaryData(taskId);
                                if (binaryData != null)
                                {
                                    // Save the file to the disk
                                    ModuleCommands.MediaLibrarySaveFileToDisk(siteName, libraryName, folderPath, fileName, fileExtenstion, ValidationHelper.GetGuid(mediaFileGuid, Guid.Empty), binaryData, true, finalFile);
                                }
                                else
                                {
                                    // Drop the cached file if there are no binary data
                                    CacheHelper.TouchKey("mediafile|" + mediaFileGuid.ToLowerCSafe());
                                    // Both the file key and its preview key are touched, so both
                                    // cached versions go.
                                    CacheHelper.TouchKey("mediafilepreview|" + mediaFileGuid.ToLowerCSafe());
                                }
                            }
                        }
                        break;

                    // Delete media file
                    case WebFarmTaskTypeEnum.MediaDeletemediafile:
                        {
                            // Pipe-separated "siteId|fileId|fileName|final"; IDs that cannot be
                            // parsed become 0.
                            string[] deleteMediaFileParams = data.Split('|');

                            if (deleteMediaFileParams.Length > 3)
                            {
                                int siteId = ValidationHelper.GetInteger(deleteMediaFileParams[0], 0);
                                int fileId = ValidationHelper.GetInteger(deleteMediaFileParams[1], 0);
                                string fileName = deleteMediaFileParams[2];
                                bool finalFile = ValidationHelper.GetBoolean(deleteMediaFileParams[3], false);

                                // Delete the file
                                ModuleCommands.MediaLibraryDeleteMediaFile(siteId, fileId, fileName, finalFile, true);
                            }
                        }
                        break;

                    // Copy media file
                    case WebFarmTaskTypeEnum.MediaCopyfile:
                        {
                            // Pipe-separated "library|siteId|sourcePath|targetPath".
                            string[] copyMediaFileParams = data.Split('|');
                            if (copyMediaFileParams.Length > 2)
                            {
                                string libraryName = copyMediaFileParams[0];
                                int siteId = ValidationHelper.GetInteger(copyMediaFileParams[1], 0);
                                string sourcePath = copyMediaFileParams[2];
                                string targetpath = copyMediaFileParams[3];

                                // Copy the file
                                ModuleCommands.MediaLibraryCopyMediaFile(libraryName, siteId, sourcePath, targetpath, true);
                            }
                        }
                        break;

                    // Move media file
                    case WebFarmTaskTypeEnum.MediaMoveFile:
                        {
                            // Pipe-separated "library|siteId|fileId|fileName|targetPath".
                            string[] moveMediaFileParams = data.Split('|');
                            if (moveMediaFileParams.Length > 3)
                            {
                                string libraryName = moveMediaFileParams[0];
                                int siteId = ValidationHelper.GetInteger(moveMediaFileParams[1], 0);
                                int fileId = ValidationHelper.GetInteger(moveMediaFileParams[2], 0);
                                string fileName = moveMediaFileParams[3];
                                string targetpath = moveMediaFileParams[4];

                                // Move the file
                                ModuleCommands.MoveMediaFile(libraryName, siteId, fileId, fileName, targetpath, true);
                            }
                        }
                        break;

                    // Delete media file preview
                    case WebFarmTaskTypeEnum.MediaDeleteMediaFilePreview:
                        {
                            // Pipe-separated "site|fileId|fileName".
                            string[] deleteMediaFilePreviewparams = data.Split('|');

                            if (deleteMediaFilePreviewparams.Length > 2)
                            {
                                string siteName = deleteMediaFilePreviewparams[0];
                                int fileId = ValidationHelper.GetInteger(deleteMediaFilePreviewparams[1], 0);
                                string fileName = deleteMediaFilePreviewparams[2];

                                // Delete the file
                                ModuleCommands.MediaLibraryDeleteMediaFilePreview(siteName, fileId, fileName, true);
                            }
                        }
                        break;

                    // Create media folder
                    case WebFarmTaskTypeEnum.MediaCreateFolder:
                        {
                            // Pipe-separated "library|siteId|folderName".
                            string[] createFolderParams = data.Split('|');
                            if (createFolderParams.Length > 2)
                            {
                                string library = createFolderParams[0];
                                int siteId = ValidationHelper.GetInteger(createFolderParams[1], 0);
                                string folderName = createFolderParams[2];

                                // Create folder
                                ModuleCommands.MediaLibraryCreateFolder(library, siteId, folderName, true, true);
                            }
                        }
                        break;

                    // Rename media folder
                    case WebFarmTaskTypeEnum.MediaRenameFolder:
                        {
                            // Pipe-separated "library|siteId|oldPath|newName".
                            string[] renameMediaFolderParams = data.Split('|');
                            if (renameMediaFolderParams.Length > 3)
                            {
                                string library = renameMediaFolderParams[0];
                                int siteId = ValidationHelper.GetInteger(renameMediaFolderParams[1], 0);
                                string oldPath = renameMediaFolderParams[2];
                                string newName = renameMediaFolderParams[3];

                                // Rename the folder
                                ModuleCommands.MediaLibraryRenameFolder(library, siteId, oldPath, newName, true, true);
                            }
                        }
                        break;

                    // Copy media folder
                    case WebFarmTaskTypeEnum.MediaCopyfolder:
                        {
                            // Pipe-separated "library|siteId|sourcePath|targetPath".
                            string[] copyMediaFolderParams = data.Split('|');
                            if (copyMediaFolderParams.Length > 3)
                            {
                                string libraryName = copyMediaFolderParams[0];
                                int siteId = ValidationHelper.GetInteger(copyMediaFolderParams[1], 0);
                                string sourcePath = copyMediaFolderParams[2];
                                string targetpath = copyMediaFolderParams[3];

                                // Copy the folder
                                ModuleCommands.MediaLibraryCopyFolder(libraryName, siteId, sourcePath, targetpath, true, true);
                            }
                        }
                        break;

                    // Move media folder
                    case WebFarmTaskTypeEnum.MediaMoveFolder:
                        {
                            // Pipe-separated "library|siteId|oldPath|newPath".
                            string[] existingMediaFolderParams = data.Split('|');
                            if (existingMediaFolderParams.Length > 3)
                            {
                                string libraryName = existingMediaFolderParams[0];
                                int siteId = ValidationHelper.GetInteger(existingMediaFolderParams[1], 0);
                                string oldPath = existingMediaFolderParams[2];
                                string newPath = existingMediaFolderParams[3];

                                // Move the folder
                                ModuleCommands.MediaLibraryMoveFolder(libraryName, siteId, oldPath, newPath, true, true);
                            }
                        }
                        break;

                    // Delete media folder
                    case WebFarmTaskTypeEnum.MediaDeleteFolder:
                        {
                            // Two formats: "library|siteId|folderPath" deletes by library and site
                            // ID, and "site|folderPath" uses the overload keyed by site name; a
                            // single part does nothing.
                            string[] deleteFolderParams = data.Split('|');

                            if (deleteFolderParams.Length > 2)
                            {
                                string library = deleteFolderParams[0];
                                int siteId = ValidationHelper.GetInteger(deleteFolderParams[1], 0);
                                string folderPath = deleteFolderParams[2];

                                // Delete the folder
                                ModuleCommands.MediaLibraryDeleteFolder(library, siteId, folderPath, true, true);
                            }
                            else if (deleteFolderParams.Length == 2)
                            {
                                // In the two-part form the first part is a site name, not a
                                // library name.
                                string siteName = deleteFolderParams[0];
                                string folderPath = deleteFolderParams[1];

                                ModuleCommands.MediaLibraryDeleteFolder(siteName, folderPath, true, true);
                            }
                        }
                        break;

                    // Save forums attachment
                    case WebFarmTaskTypeEnum.ForumsSaveAttachment:
                        {
                            // Expected format "site;attachmentGuid;name;extension".
                            string[] textAttachmentparams = data.Split(';');
                            if (textAttachmentparams.Length > 3)
                            {
                                string siteName = textAttachmentparams[0];
                                string forumAttGuid = textAttachmentparams[1];
                                string attName = textAttachmentparams[2];
                                string attExt = textAttachmentparams[3];
                                binaryData = GetTaskBinaryData(taskId);

                                if (binaryData != null)
                                {
                                    ModuleCommands.ForumsSaveFileToDisk(siteName, forumAttGuid, attName, attExt, binaryData, true);
                                }
                                else
                                {
                                    // The cache key includes the site ID, so an unknown site name
                                    // skips the cache removal.
                                    SiteInfo si = SiteInfoProvider.GetSiteInfo(siteName);
                                    if (si != null)
                                    {
                                        // No binary data - remove from cache
                                        CacheHelper.TouchKey("forumattachment|" + forumAttGuid.ToLowerCSafe() + "|" + si.SiteID);
                                    }
                                }
                            }
                        }
                        break;

                    // Delete forums attachment file from disk
                    case WebFarmTaskTypeEnum.ForumsDeleteAttachment:
                        {
                            // Expected format "site;fileName;final".
                            string[] deleteForumsFileParams = data.Split(';');
                            if (deleteForumsFileParams.Length > 2)
                            {
                                string siteName = deleteForumsFileParams[0];
                                string fileName = deleteForumsFileParams[1];
                                bool finalFile = ValidationHelper.GetBoolean(deleteForumsFileParams[2], false);

                                ModuleCommands.ForumsDeleteAttachmentFile(siteName, fileName, finalFile, true);
                            }
                        }
                        break;

                    // Save meta file
                    case WebFarmTaskTypeEnum.SaveMetaFile:
                        {
                            // Expected format "site;guid;fieldName;extension;final"; the flag is
                            // read with Convert.ToBoolean, which throws on values other than true
                            // or false.
                            string[] textMetaFileparams = data.Split(';');
                            if (textMetaFileparams.Length > 3)
                            {
                                string siteName = textMetaFileparams[0];
                                string metaFileGuid = textMetaFileparams[1];
                                string metaFieldName = textMetaFileparams[2];
                                string metaFileExtension = textMetaFileparams[3];
                                bool finalFile = Convert.ToBoolean(textMetaFileparams[4]);
                                binaryData = GetTaskBinaryData(taskId);

                                if (binaryData != null)
                                {
                                    // Extraction to physical form, no re-indexing
                                    MetaFileInfoProvider.SaveFileToDisk(siteName, metaFileGuid, metaFieldName, metaFileExtension, binaryData, finalFile, true);
                                }
                                else
                                {
                                    // No binary data => need reload from DB
                                    // Remove the document.
                                    CacheHelper.TouchKey("metafile|" + metaFileGuid.ToLowerCSafe(), false, false);
                                }
                            }
                        }
                        break;

                    // Delete file from disk
                    case WebFarmTaskTypeEnum.DeleteMetaFile:
                        {
                            // Expected format "site;fileName;final".
                            string[] deleteMetaFileParams = data.Split(';');

                            if (deleteMetaFileParams.Length > 2)
                            {
                                string siteName = deleteMetaFileParams[0];
                                string fileName = deleteMetaFileParams[1];
                                bool finalFile = ValidationHelper.GetBoolean(deleteMetaFileParams[2], false);

                                // Extraction to physical form, no re-indexing
                                MetaFileInfoProvider.DeleteFile(siteName, fileName, finalFile, true);
                            }
                        }
                        break;

                    // Save avatar file
                    case WebFarmTaskTypeEnum.SaveAvatarFile:
                        {
                            // Expected format "site;avatarGuid;extension".
                            string[] saveAvatarFileparams = data.Split(';');
                            if (saveAvatarFileparams.Length > 2)
                            {
                                string siteName = saveAvatarFileparams[0];
                                string avatarFileGuid = saveAvatarFileparams[1];
                                string avatarFileExtension = saveAvatarFileparams[2];
                                binaryData = GetTaskBinaryData(taskId);

                                if (binaryData != null)
                                {
                                    AvatarInfoProvider.SaveAvatarFileToDisk(siteName, avatarFileGuid, avatarFileExtension, binaryData, true);
                                }
                                else
                                {
                                    // No binary data => need reload from DB
                                    // Remove the document.
                                    CacheHelper.TouchKey("avatarfile|" + siteName.ToLowerCSafe(), false, false);
                                }
                            }
                        }
                        break;

                    // Delete avatar file
                    case WebFarmTaskTypeEnum.DeleteAvatarFile:
                        {
                            // Expected format "site;fileName;final".
                            string[] deleteAvatarFileParams = data.Split(';');

                            if (deleteAvatarFileParams.Length > 2)
                            {
                                string siteName = deleteAvatarFileParams[0];
                                string fileName = deleteAvatarFileParams[1];
                                bool finalFile = ValidationHelper.GetBoolean(deleteAvatarFileParams[2], false);

                                AvatarInfoProvider.DeleteAvatarFile(siteName, fileName, finalFile, true);
                            }
                        }
                        break;

                    // Save bizform file
                    case WebFarmTaskTypeEnum.SaveBizFormFile:
                        // Check if task data contains any data
                        if (!string.IsNullOrEmpty(data))
                        {
                            // Get file path and name from data
                            var dataParts = data.Split('|');

                            // Data must be "folder|fileName" with exactly one pipe; any other
                            // count leaves the case without action.
                            if (dataParts.Length == 2)
                            {
                                // The file name is appended directly to the folder path returned
                                // for the first part.
                                var filepath = FormHelper.GetBizFormFilesFolderPath(dataParts[0]) + dataParts[1];

                                // Check if the folder already exists, if not, create it
                                DirectoryHelper.EnsureDiskPath(filepath, URLHelper.WebApplicationPhysicalPath);

                                // Get and save the file from database
                                DataHelper.SaveFileToDisk(filepath, GetTaskBinaryData(taskId));
                            }
                        }
                        // End of the form file save case.
                        break;

                    // Delete bizform file
                    case WebFarmTaskTypeEnum.DeleteBizFormFile:
                        {
                            // Get file path and name from data
                            var dParts = data.Split('|');

                            // Same "folder|fileName" format as the save case; a file that does not
                            // exist is skipped.
                            if (dParts.Length == 2)
                            {
                                var filename = dParts[1];
                                var filepath = FormHelper.GetBizFormFilesFolderPath(dParts[0]) + filename;

                                // Check, if the file exists and then delete it
                                if (File.Exists(filepath))
                                {
                                    File.Delete(filepath);
                                }
                            }
                        }
                        break;


                    // Touch cache
                    case WebFarmTaskTypeEnum.TouchCacheMethod:
                        // Target is lower-cased before matching, so the names compare without
                        // regard to letter case; unknown targets do nothing.
                        switch (target.ToLowerCSafe())
                        {
                            case "settingskeyprovider":
                                // Each false argument below is passed on to the cleared component
                                // as is.
                                SettingsKeyProvider.Clear(false);
                                break;

                            case "sqlresourcemanager":
                                // Data names the entry to remove from the resource hash.
                                SqlResourceManager.RemoveFromHash(data);
                                break;

                            case "websynchelperclass":
                                WebSyncHelperClass.Clear(false);
                                break;

                            case "recalculatevaluescleanup":
                                // The data is split on semicolons and passed as an array.
                                String[] parameters = data.Split(';');
                                ModuleCommands.ECommerceRecalculateValuesCleanup(parameters);
                                break;

                            // Kicked users methods
                            case "addusertokicked":
                                // Data is the user ID; a non-numeric value becomes 0.
                                AuthenticationHelper.AddUserToKicked(ValidationHelper.GetInteger(data, 0));
                                break;

                            case "removeuserfromkicked":
                                AuthenticationHelper.RemoveUserFromKicked(ValidationHelper.GetInteger(data, 0));
                                break;

                            // Session methods
                            case "removeuserfromsessions":
                                SessionManager.RemoveUser(ValidationHelper.GetInteger(data, 0), false);
                                break;

                            case "removeauthenticateduserfromsessions":
                                string authParams = ValidationHelper.GetString(data, string.Empty);
                                // Data must be "name;userId" with exactly one semicolon; other
                                // shapes are ignored.
                                string[] authParamsArray = authParams.Split(';');
                                if (authParamsArray.Length == 2)
                                {
                                    SessionManager.RemoveAuthenticatedUser(authParamsArray[0], ValidationHelper.GetInteger(authParamsArray[1], 0), false);
                                }
                                break;

                            // Write current online users to database
                            case "updatedatabasession":
                                // The database session is written only when the scheduler does not
                                // run within requests and online users are both enabled and stored
                                // in the database.
                                if (!SchedulingHelper.RunSchedulerWithinRequest && SessionManager.OnlineUsersEnabled && SessionManager.StoreOnlineUsersInDatabase)
                                {
                                    SessionManager.UpdateDatabaseSession();
                                }
                                break;

                            // Resolved class names
                            case "resolvedclassnames":
                                // Clears the resolved class names; data is not used.
                                DataClassInfoProvider.ClearClassNames(false);
                                break;

                            // Module methods
                            case "removereadonlyobjects":
                                // Data names which read-only objects to remove; null becomes an
                                // empty string.
                                CMSObjectHelper.RemoveReadOnlyObjects(ValidationHelper.GetString(data, string.Empty), false);
                                break;

                            case "clearreadonlyobjects":
                                CMSObjectHelper.ClearReadOnlyObjects(false);
                                break;

                            // Class structure helper methods
                            case "removeclassstructureinfos":
                                // Data selects the class structure info to remove.
                                ClassStructureInfo.Remove(ValidationHelper.GetString(data, string.Empty), false);
                                break;

                            case "clearclassstructureinfos":
                                ClassStructureInfo.Clear(false);
                                break;

                            // Custom table items methods
                            case "clearcustomtableitems":
                                CustomTableItemProvider.Clear(false);
                                break;

                            case "removecustomtableitem":
                                // Data selects the custom table item entry to remove.
                                CustomTableItemProvider.Remove(ValidationHelper.GetString(data, string.Empty), false);
                                break;

                            // BizForm items methods
                            case "clearbizformitems":
                                BizFormItemProvider.Clear(false);
                                break;

                            case "removebizformitem":
                                // Data selects the form item entry to remove.
                                BizFormItemProvider.Remove(ValidationHelper.GetString(data, string.Empty), false);
                                break;
                        }
                        break;

                    // Invalidation of the objects across the WebFarm servers
                    case WebFarmTaskTypeEnum.ObjectInvalidated:
                        {
                            // Target is an object type name; an unknown type leaves the task
                            // without action.
                            TypeInfo ti = TypeInfo.GetTypeInfo(target);
                            if (ti != null)
                            {
                                // Data holds the object ID; non-numeric data becomes 0.
                                int id = ValidationHelper.GetInteger(data, 0);
                                ti.ObjectInvalidated(id, false);
                            }
                        }
                        break;

                    // Invalidation of all objects across the WebFarm servers
                    case WebFarmTaskTypeEnum.AllObjectsInvalidated:
                        {
                            TypeInfo type = TypeInfo.GetTypeInfo(target);
                            if (type != null)
                            {
                                // Marks every object of the type as invalid, with false passed as
                                // in the other cases.
                                type.InvalidateAllObjects(false);
                            }
                        }
                        break;

                    // Touch cache keys
                    case WebFarmTaskTypeEnum.TouchCacheKeys:
                        // Data holds the keys to touch, passed as one string.
                        CacheHelper.TouchKeys(data, false, false);
                        break;

                    // Clear cache by prefix/appendprefix
                    case WebFarmTaskTypeEnum.ClearCacheByPrefix:
                        {
                            // The split count of 2 splits only at the first pipe, so "true|a|b"
                            // gives addPrefix true and the prefix "a|b".
                            string[] clearByPrefixParams = data.Split(new char[] {'|'}, 2);
                            // Data without any pipe yields a single part and is ignored.
                            if (clearByPrefixParams.Length == 2)
                            {
                                // Determine type of the prefix
                                bool addPrefix = ValidationHelper.GetBoolean(clearByPrefixParams[0], false);
                                string prefix = clearByPrefixParams[1];
                                CacheHelper.ClearCache(prefix, addPrefix, false);
                            }
                        }
                        break;

                    // Process object by its cache key
                    case WebFarmTaskTypeEnum.ClearCacheByKey:
                        {
                            // Same "flag|value" split as the prefix case, so a cache key can
                            // itself contain pipes.
                            string[] clearByKeyParams = data.Split(new char[] {'|'}, 2);
                            if (clearByKeyParams.Length == 2)
                            {
                                // Determine type of the prefix
                                bool addPrefix = ValidationHelper.GetBoolean(clearByKeyParams[0], false);
                                string cacheKey = clearByKeyParams[1];
                                CacheHelper.Remove(cacheKey, addPrefix, true, false);
                            }
                        }
                        break;


                    // Delete directory
                    case WebFarmTaskTypeEnum.DeleteDirectory:
                        {
                            // Check if task data contains any data
                            string folderPath = data;
                            // Data is a virtual folder path; an empty value does nothing.
                            if (!string.IsNullOrEmpty(folderPath))
                            {
                                // Convert virtual folder path into the full physical path
                                folderPath = FileHelper.GetFullFolderPhysicalPath(folderPath, null);

                                // Delete directory if exists
                                if (Directory.Exists(folderPath))
                                {
                                    // The delete is recursive, so the folder's files and
                                    // subfolders go too.
                                    Directory.Delete(folderPath, true);
                                }
                            }
                        }
                        break;


                    // Delete file
                    case WebFarmTaskTypeEnum.DeleteDiskFile:
                        {
                            // Check if task data contains any data
                            string deleteFilePath = data;
                            // Data is a virtual file path; a file that does not exist is skipped.
                            if (!string.IsNullOrEmpty(deleteFilePath))
                            {
                                // Convert virtual folder path into the full physical path
                                deleteFilePath = FileHelper.GetFullFilePhysicalPath(deleteFilePath, null);

                                // Delete file if exists
                                if (File.Exists(deleteFilePath))
                                {
                                    File.Delete(deleteFilePath);
                                }
                            }
                        }
                        break;


                    // Save file
                    case WebFarmTaskTypeEnum.SaveDiskFile:
                        {
                            // Check if task data contains any data
                            string saveFilePath = data;
                            // Loaded before the checks; an empty path or missing content leaves
                            // the disk untouched.
                            binaryData = GetTaskBinaryData(taskId);
                            if (!String.IsNullOrEmpty(saveFilePath) && (binaryData != null))
                            {
                                // Convert virtual folder path into the full physical path
                                saveFilePath = FileHelper.GetFullFilePhysicalPath(saveFilePath, null);

                                // Missing folders are created relative to
                                // WebFarmApplicationPhysicalPath, the configurable farm path, not
                                // the form case's web application path.
                                DirectoryHelper.EnsureDiskPath(saveFilePath, WebFarmApplicationPhysicalPath);

                                // Overwrites any existing file with the task's content.
                                File.WriteAllBytes(saveFilePath, binaryData);
                            }
                        }
                        break;


                    // Execute provider method
                    case WebFarmTaskTypeEnum.ExecuteProviderMethod:
                        {
                            // Target format "providerClass|methodName|final": for "Prov|Run|true"
                            // cut is 4 and cutl is 8, giving "Prov", Substring(5, 3) = "Run" and
                            // final true.
                            int cut = target.IndexOf('|');
                            int cutl = target.LastIndexOf('|');

                            // Get provider type from target
                            string providerClass = target.Substring(0, cut);

                            // Get provider method name from target
                            string methodName = target.Substring(cut + 1, cutl - cut - 1);

                            // Get parameter from target
                            bool final = ValidationHelper.GetBoolean(target.Substring(cutl + 1), false);

                            // Resolve the provider from the name
                            AbstractProvider dataProvider = AbstractProvider.GetProvider(providerClass, true);
                            // A provider that cannot be resolved leaves the task without action.
                            if (dataProvider != null)
                            {
                                // Binary content is loaded only when the final flag is true;
                                // otherwise the provider receives null.
                                binaryData = (final) ? GetTaskBinaryData(taskId) : null;

                                // Execute action with given parameters
                                dataProvider.ProcessWebFarmTask(methodName, data, binaryData);
                            }
                        }
                        break;

                    // Custom task
                    case WebFarmTaskTypeEnum.CustomTask:
                        // The event is raised only when handlers are attached; without subscribers
                        // a custom task is logged but does nothing.
                        if (OnProcessCustomTask != null)
                        {
                            // Handlers receive the task arguments unchanged.
                            OnProcessCustomTask(taskType, target, data, taskId);
                        }
                        break;
                }

                // Update log with correct file size
                if ((dr != null) && (binaryData != null))
                {
                    // Stores a readable size string in the log row's BinaryData column, not the
                    // content itself.
                    dr["BinaryData"] = SystemDataHelper.GetSizeString(binaryData.Length);
                }
            }
        }


        /// <summary>
        /// Process web farm tasks (tasks cannot be started from the InitApp method)
        /// </summary>
        public static void ProcessMyTasks()
        {
            // Returns at once without touching the lock while another thread is processing; such a
            // caller does not wait for the queue to drain.
            if (busy)
            {
                return;
            }

            // Outside a request there is no context, and the timeout is left unchanged.
            if (HttpContext.Current != null)
            {
                // Raises the request's script timeout so that long queues are not cut off by the
                // default limit.
                HttpContext.Current.Server.ScriptTimeout = ScriptTimeout;
            }

            // The license is checked once per call, before the lock, and the result applies to
            // every batch below.
            string licenseError = CheckLicense();
            bool valid;

            // Two threads can pass the first busy check together; the lock plus this second check
            // lets only one of them process.
            lock (locker)
            {
                if (!busy)
                {
                    try
                    {
                        // Set inside the try so the finally resets it whatever happens next.
                        busy = true;
                        // First wait until memory tasks are finished
                        while (!WebFarmReady && (DeleteMemorySynchronizationThread != null))
                        {
                            Thread.Sleep(100);
                        }
                        // Forces readiness so later calls skip the wait even when the start-up
                        // logic never ran.
                        mWebFarmReady = true;

                        // Get tasks for current server
                        DataSet ds = GetServerTasks(WebSyncHelperClass.ServerName);
                        // Keeps fetching batches until one is empty; this relies on each handled
                        // row being deleted or marked with an error so the next query returns
                        // other rows.
                        while (!DataHelper.DataSourceIsEmpty(ds))
                        {
                            // Remembers the row being handled so the catch below can mark that
                            // task with the error.
                            DataRow dr = null;
                            try
                            {
                                foreach (DataRow row in ds.Tables[0].Rows)
                                {
                                    // Check the license validity
                                    valid = true;

                                    dr = row;
                                    // Read through GetDataRowValue with a default of 0, because
                                    // anonymous task rows do not include a ServerId column.
                                    int serverId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(row, "ServerId"), 0);
                                    int taskId = ValidationHelper.GetInteger(row["TaskId"], 0);

                                    // If license error exists, allow only the web farm server tasks
                                    if (!String.IsNullOrEmpty(licenseError))
                                    {
                                        string tblName = ValidationHelper.GetString(row["TaskTarget"], "");
                                        string textData = ValidationHelper.GetString(row["TaskTextData"], "");
                                        // With a license error, only tasks whose text data or
                                        // target starts with "cms.webfarmserver", or whose target
                                        // starts with the UnloadAppDomain name, still run; the
                                        // rest get the error.
                                        valid = textData.StartsWithCSafe("cms.webfarmserver") || tblName.StartsWithCSafe("cms.webfarmserver") || tblName.StartsWithCSafe(WebFarmTaskTypeEnum.UnloadAppDomain.ToString());
                                    }

                                    // If license is correct, process the task
                                    if (valid)
                                    {
                                        // The task runs before it is deleted, so a failure leaves
                                        // it in place for the catch to mark.
                                        ProcessTask(row);

                                        // Delete task after its processing
                                        DeleteTask(serverId, taskId);
                                    }
                                    // Set the error information
                                    else
                                    {
                                        // The license message is stored on the task instead of
                                        // running it; for anonymous rows serverId is 0, which
                                        // updates every row with this task ID.
                                        SetErrorInTask(serverId, taskId, licenseError);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Update task with error message
                                if (dr != null)
                                {
                                    // The lower-case "taskId" still finds the TaskID column
                                    // through DataRow's case-insensitive lookup. Rows after the
                                    // failing one in the same batch are not touched and return
                                    // with the next query if still pending.
                                    SetErrorInTask(ValidationHelper.GetInteger(DataHelper.GetDataRowValue(dr, "ServerId"), 0), ValidationHelper.GetInteger(dr["taskId"], 0), ex.Message);
                                }
                            }

                            // Get the next batch of tasks
                            ds = GetServerTasks(WebSyncHelperClass.ServerName);
                        }
                    }
                    finally
                    {
                        // Reset in finally so an exception does not leave the flag set, which
                        // would make every later call return at once.
                        busy = false;
                    }
                }
            }
        }

        #endregion
    }
}
