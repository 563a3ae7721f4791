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
