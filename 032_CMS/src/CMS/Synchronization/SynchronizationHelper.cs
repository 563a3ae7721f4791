using System;
using System.Data;

using CMS.Base;
using CMS.CMSHelper;
using CMS.DataEngine;
using CMS.Staging;

namespace CMS.Synchronization
{
    /// <summary>
    /// Logs the staging tasks of changed objects and documents: one task (Staging_Task) for each enabled
    /// target server.
    /// </summary>
    public static class SynchronizationHelper
    {
        /// <summary>
        /// Logs the object change as tasks with the object's exported XML, in the background
        /// (SynchronizationWorker) when asked and allowed.
        /// </summary>
        public static void LogObjectChange(LogObjectChangeSettings settings)
        {
            if (!SynchronizationActionContext.CurrentLogSynchronization)
            {
                return;
            }
            if (settings.RunAsynchronously && CMSActionContext.CurrentAllowAsyncActions)
            {
                CMSWorkerQueue.QueueWorker(new SynchronizationWorker(settings));
                return;
            }

            GeneralizedInfo info = settings.InfoObj;
            string data = CMSHierarchyHelper.ExportObject(new ExportObjectSettings(), (BaseInfo)info);
            LogTasks(info.ObjectSiteID, settings.ServerID, settings.TaskType, info.ObjectDisplayName, data, 0, null, info.ObjectType, info.ObjectID);
        }


        /// <summary>
        /// Inserts a task for each enabled server of the site (every enabled server for site 0) except the
        /// source server; returns their number.
        /// </summary>
        internal static int LogTasks(int siteId, int serverId, TaskTypeEnum taskType, string title, string data, int documentId, string aliasPath, string objectType, int objectId)
        {
            GeneralConnection conn = ConnectionHelper.GetConnection();
            DataSet servers = conn.ExecuteQuery("Staging.Server.selectall", new object[,] { { "@SiteID", siteId, null }, { "@ServerID", serverId, null } },
                "ServerEnabled = 1 AND (ServerSiteID = @SiteID OR @SiteID = 0) AND ServerID <> @ServerID");
            var user = CMSActionContext.CurrentUser as BaseInfo;
            foreach (DataRow server in servers.Tables[0].Rows)
            {
                var task = new DataClass("Staging.Task", conn);
                task.SetValue("TaskTitle", title);
                task.SetValue("TaskServerID", server["ServerID"]);
                task.SetValue("TaskType", taskType.ToString());
                task.SetValue("TaskData", data);
                task.SetValue("TaskSiteID", (siteId > 0) ? (object)siteId : null);
                task.SetValue("TaskDocumentID", (documentId > 0) ? (object)documentId : null);
                task.SetValue("TaskNodeAliasPath", aliasPath);
                task.SetValue("TaskObjectType", objectType);
                task.SetValue("TaskObjectID", (objectId > 0) ? (object)objectId : null);
                task.SetValue("TaskTime", DateTime.Now);
                task.SetValue("TaskUserID", (user != null) ? (object)user.ObjectID : null);
                task.Insert();
            }
            return servers.Tables[0].Rows.Count;
        }
    }
}
