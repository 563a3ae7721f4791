using System;
using System.Collections;
using System.Data;

using CMS.DataEngine;
using CMS.IDataConnectionLibrary;

namespace CMS.SettingsProvider
{
    /// <summary>
    /// Types of the tasks one server of a web farm leaves for the others.
    /// </summary>
    public enum WebFarmTaskTypeEnum
    {
        /// <summary>
        /// Write the online users' sessions to the database.
        /// </summary>
        UPDATEDATABASESYNC,

        /// <summary>
        /// An object was changed: drop its cached copies (target: object type, data: object ID).
        /// </summary>
        ObjectInvalidated,

        /// <summary>
        /// All objects of a type were changed (target: object type).
        /// </summary>
        AllObjectsInvalidated,

        /// <summary>
        /// Reload what a class keeps in memory (target: the class or command, data: its parameters).
        /// </summary>
        Reload,

        /// <summary>
        /// Clear the hashtables of all modules.
        /// </summary>
        ClearObjectHashtables,

        /// <summary>
        /// Drop an object from the provider dictionaries keyed by an integer (target: dictionary, data: key).
        /// </summary>
        ObjectIntegerIdentifierTask,

        /// <summary>
        /// Drop an object from the provider dictionaries keyed by a GUID.
        /// </summary>
        ObjectGuidIdentifierTask,

        /// <summary>
        /// Drop an object from the provider dictionaries keyed by a GUID, after a complex event.
        /// </summary>
        ComplexEvent,

        /// <summary>
        /// Drop an object from the provider dictionaries keyed by a string.
        /// </summary>
        ObjectStringIdentifierTask,

        /// <summary>
        /// Drop an object from the provider dictionaries keyed by a custom string.
        /// </summary>
        CustomObjectIdentifierTask,

        /// <summary>
        /// Restart the application.
        /// </summary>
        UnloadAppDomain,

        /// <summary>
        /// Process the search index tasks.
        /// </summary>
        IndexSearchTasks,

        /// <summary>
        /// Save a document attachment file (data: site;guid;name;extension;final).
        /// </summary>
        SaveAttachment,

        /// <summary>
        /// Delete a document attachment file (data: guid;file name;final).
        /// </summary>
        DeleteFile,

        /// <summary>
        /// Drop a cached document alias (data: alias).
        /// </summary>
        UpdateAlias,

        /// <summary>
        /// Save a media file (data: site|library|folder|name|extension|guid[|final]).
        /// </summary>
        MediaSavemedia,

        /// <summary>
        /// Delete a media file (data: site ID|file ID|name|final).
        /// </summary>
        MediaDeletemediafile,

        /// <summary>
        /// Copy a media file (data: library|site ID|source|target).
        /// </summary>
        MediaCopyfile,

        /// <summary>
        /// Move a media file (data: library|site ID|file ID|name|target).
        /// </summary>
        MediaMoveFile,

        /// <summary>
        /// Delete the preview of a media file (data: site|file ID|name).
        /// </summary>
        MediaDeleteMediaFilePreview,

        /// <summary>
        /// Create a media library folder (data: library|site ID|folder).
        /// </summary>
        MediaCreateFolder,

        /// <summary>
        /// Rename a media library folder (data: library|site ID|old path|new name).
        /// </summary>
        MediaRenameFolder,

        /// <summary>
        /// Copy a media library folder (data: library|site ID|source|target).
        /// </summary>
        MediaCopyfolder,

        /// <summary>
        /// Move a media library folder (data: library|site ID|old path|new path).
        /// </summary>
        MediaMoveFolder,

        /// <summary>
        /// Delete a media library folder (data: library|site ID|folder, or site|folder).
        /// </summary>
        MediaDeleteFolder,

        /// <summary>
        /// Save a forum attachment file (data: site;guid;name;extension).
        /// </summary>
        ForumsSaveAttachment,

        /// <summary>
        /// Delete a forum attachment file (data: site;file name;final).
        /// </summary>
        ForumsDeleteAttachment,

        /// <summary>
        /// Save a meta file (data: site;guid;field;extension;final).
        /// </summary>
        SaveMetaFile,

        /// <summary>
        /// Delete a meta file (data: site;file name;final).
        /// </summary>
        DeleteMetaFile,

        /// <summary>
        /// Save an avatar file (data: site;guid;extension).
        /// </summary>
        SaveAvatarFile,

        /// <summary>
        /// Delete an avatar file (data: site;file name;final).
        /// </summary>
        DeleteAvatarFile,

        /// <summary>
        /// Save a file of a form record (data: site|file name).
        /// </summary>
        SaveBizFormFile,

        /// <summary>
        /// Delete a file of a form record (data: site|file name).
        /// </summary>
        DeleteBizFormFile,

        /// <summary>
        /// Run the cache method named by the target (settingskeyprovider, sqlresourcemanager, ...) with the data.
        /// </summary>
        TouchCacheMethod,

        /// <summary>
        /// Touch the cache keys (data: keys separated by new lines).
        /// </summary>
        TouchCacheKeys,

        /// <summary>
        /// Remove the cache items of the prefix (data: add prefix|prefix).
        /// </summary>
        ClearCacheByPrefix,

        /// <summary>
        /// Remove the cache item (data: add prefix|key).
        /// </summary>
        ClearCacheByKey,

        /// <summary>
        /// Delete the folder (data: its path).
        /// </summary>
        DeleteDirectory,

        /// <summary>
        /// Delete the file (data: its path).
        /// </summary>
        DeleteDiskFile,

        /// <summary>
        /// Save the file (data: its path).
        /// </summary>
        SaveDiskFile,

        /// <summary>
        /// Run a web farm method of a provider (target: provider class|method|with binary data).
        /// </summary>
        ExecuteProviderMethod,

        /// <summary>
        /// A custom task for WebSyncHelper.OnProcessCustomTask.
        /// </summary>
        CustomTask,
    }


    /// <summary>
    /// Web farm: tasks for the other servers.
    /// </summary>
    public static class WebSyncHelperClass
    {
        /// <summary>
        /// True if the application runs in a web farm (settings key CMSWebFarmEnabled).
        /// </summary>
        public static bool WebFarmEnabled
        {
            get
            {
                return SettingsKeyProvider.GetBoolValue("CMSWebFarmEnabled");
            }
        }


        /// <summary>
        /// Name of this web farm server (app setting CMSWebFarmServerName).
        /// </summary>
        public static string ServerName
        {
            get
            {
                return CMS.Base.SystemContext.ServerName;
            }
        }


        /// <summary>
        /// True when the servers learn of new tasks through the database (CMS.WebFarmSync.WebSyncHelper.UseDbWebFarmUpdater).
        /// </summary>
        public static bool UseDbWebFarmUpdater
        {
            get
            {
                return CMS.WebFarmSync.WebSyncHelper.UseDbWebFarmUpdater;
            }
        }


        /// <summary>
        /// The other enabled servers of the farm: server name to { URL of its web farm updater page }.
        /// </summary>
        public static Hashtable Servers
        {
            get
            {
                var servers = new Hashtable();
                foreach (var server in CMS.WebFarmSync.WebSyncHelper.ServersToUpdate)
                {
                    servers[server.ServerName] = new[] { server.ServerURL.TrimEnd('/') + CMS.WebFarmSync.WebSyncHelper.WebFarmUpdaterPage };
                }
                return servers;
            }
        }


        /// <summary>
        /// Logs the web farm operation into the web farm debug; returns its row, or null when not debugged.
        /// </summary>
        public static DataRow LogWebFarmOperation(string operation, string textData, byte[] binaryData, string target)
        {
            return CMS.WebFarmSync.WebFarmDebug.LogWebFarmOperation(operation, textData, (binaryData != null) ? new CMS.Core.BinaryData(() => binaryData) : null, target);
        }


        /// <summary>
        /// Number of enabled servers of the farm.
        /// </summary>
        public static int ServerCount
        {
            get
            {
                return CMS.WebFarmSync.WebSyncHelper.ServerCount;
            }
        }


        /// <summary>
        /// Page of a server that runs its tasks (relative to its URL).
        /// </summary>
        public static string WebFarmUpdaterPage
        {
            get
            {
                return CMS.WebFarmSync.WebSyncHelper.WebFarmUpdaterPage;
            }
        }


        /// <summary>
        /// Task types run only in the memory of the servers: left over from before a restart, they are deleted.
        /// </summary>
        public static WebFarmTaskTypeEnum[] WebFarmMemoryTasks { get; } = { WebFarmTaskTypeEnum.ObjectIntegerIdentifierTask, WebFarmTaskTypeEnum.ObjectGuidIdentifierTask, WebFarmTaskTypeEnum.ObjectStringIdentifierTask, WebFarmTaskTypeEnum.CustomObjectIdentifierTask, WebFarmTaskTypeEnum.UnloadAppDomain, WebFarmTaskTypeEnum.TouchCacheKeys, WebFarmTaskTypeEnum.ObjectInvalidated, WebFarmTaskTypeEnum.AllObjectsInvalidated };


        /// <summary>
        /// Folder of the notification file under the application path.
        /// </summary>
        public static string GetNotificationPath(string serverPhysicalPath)
        {
            return CMS.WebFarmSync.WebSyncHelper.GetNotificationPath(serverPhysicalPath);
        }


        /// <summary>
        /// The task type as stored in CMS_WebFarmTask.TaskType.
        /// </summary>
        public static string GetWebFarmTaskTypeString(WebFarmTaskTypeEnum taskType)
        {
            return taskType.ToString();
        }


        /// <summary>
        /// The task type of its stored name (case ignored); CustomTask for another name.
        /// </summary>
        public static WebFarmTaskTypeEnum GetWebFarmTaskTypeEnum(string taskType)
        {
            WebFarmTaskTypeEnum result;
            return Enum.TryParse(taskType, true, out result) ? result : WebFarmTaskTypeEnum.CustomTask;
        }


        /// <summary>
        /// Clears the cached servers; logTask makes the other servers clear theirs too.
        /// </summary>
        public static void Clear(bool logTask)
        {
            CMS.WebFarmSync.WebSyncHelper.Clear(logTask);
        }


        /// <summary>
        /// Stores a task for the other servers of the web farm (table CMS_WebFarmTask). Does nothing and
        /// returns false when the web farm is off.
        /// </summary>
        /// <param name="taskType">Task type</param>
        /// <param name="taskTarget">Target of the task (code name, object type, ...)</param>
        /// <param name="taskTextData">Text data of the task</param>
        /// <param name="taskBinaryData">Binary data of the task, or null</param>
        public static bool CreateTask(WebFarmTaskTypeEnum taskType, string taskTarget, string taskTextData, byte[] taskBinaryData)
        {
            if (!WebFarmEnabled)
            {
                return false;
            }

            SqlHelperClass.ExecuteQuery("INSERT INTO CMS_WebFarmTask (TaskType, TaskTarget, TaskTextData, TaskBinaryData, TaskCreated, TaskMachineName) VALUES (@TaskType, @TaskTarget, @TaskTextData, @TaskBinaryData, @TaskCreated, @TaskMachineName)",
                new object[,]
                {
                    { "@TaskType", taskType.ToString(), null },
                    { "@TaskTarget", taskTarget ?? "", null },
                    { "@TaskTextData", taskTextData ?? "", null },
                    { "@TaskBinaryData", (object)taskBinaryData ?? DBNull.Value, null },
                    { "@TaskCreated", DateTime.Now, null },
                    { "@TaskMachineName", SqlHelperClass.MachineName, null },
                }, QueryTypeEnum.SQLQuery);
            return true;
        }
    }
}
