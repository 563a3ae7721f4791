using System;

using CMS.Base;
using CMS.DataEngine;
using CMS.Helpers;


namespace CMS.Synchronization
{
    /// <summary>
    /// Class providing SyncLogInfo management.
    /// </summary>
    public class SyncLogInfoProvider : AbstractInfoProvider<SyncLogInfo, SyncLogInfoProvider>
    {
        #region "Constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public SyncLogInfoProvider()
        {
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Returns a query for all the SyncLogInfo objects.
        /// </summary>
        public static ObjectQuery<SyncLogInfo> GetSyncLogs()
        {
            return ProviderObject.GetSyncLogsInternal();
        }


        /// <summary>
        /// Returns the SyncLogInfo structure for the specified synclog.
        /// </summary>
        /// <param name="id">SyncLog id</param>
        public static SyncLogInfo GetSyncLogInfo(int id)
        {
            return ProviderObject.GetSyncLogInfoInternal(id);
        }


        /// <summary>
        /// Sets (updates or inserts) specified synclog.
        /// </summary>
        /// <param name="infoObj">SyncLog to be set</param>
        public static void SetSyncLogInfo(SyncLogInfo infoObj)
        {
            ProviderObject.SetSyncLogInfoInternal(infoObj);
        }


        /// <summary>
        /// Deletes specified synclog.
        /// </summary>
        /// <param name="infoObj">SyncLog object</param>
        public static void DeleteSyncLogInfo(SyncLogInfo infoObj)
        {
            ProviderObject.DeleteSyncLogInfoInternal(infoObj);
        }


        /// <summary>
        /// Deletes specified synclog.
        /// </summary>
        /// <param name="id">SyncLog id</param>
        public static void DeleteSyncLogInfo(int id)
        {
            // The record is loaded first and then deleted through the object path, unlike the
            // task/server overload, which deletes with one condition.
            SyncLogInfo infoObj = GetSyncLogInfo(id);
            DeleteSyncLogInfo(infoObj);
        }


        /// <summary>
        /// Deletes objects from synclog specified by the parameters. If some parameter is null or empty, it is not taken into account when filtering objects for deletion.
        /// </summary>
        /// <param name="taskId">Server task ID</param>
        /// <param name="serverId">Target server ID</param>
        public static void DeleteSyncLogInfo(int taskId, int serverId)
        {
            ProviderObject.DeleteSyncLogInfoInternal(taskId, serverId);
        }

        #endregion


        #region "Internal methods"

        /// <summary>
        /// Returns a query for all the SyncLogInfo objects.
        /// </summary>
        protected virtual ObjectQuery<SyncLogInfo> GetSyncLogsInternal()
        {
            return GetObjectQuery(true);
        }


        /// <summary>
        /// Returns the SyncLogInfo structure for the specified synclog.
        /// </summary>
        /// <param name="id">SyncLog id</param>
        protected virtual SyncLogInfo GetSyncLogInfoInternal(int id)
        {
            return GetInfoById(id);
        }


        /// <summary>
        /// Sets (updates or inserts) specified synclog.
        /// </summary>
        /// <param name="infoObj">SyncLog to be set</param>
        protected virtual void SetSyncLogInfoInternal(SyncLogInfo infoObj)
        {
            SetInfo(infoObj);
        }


        /// <summary>
        /// Deletes specified synclog.
        /// </summary>
        /// <param name="infoObj">SyncLog object</param>
        protected virtual void DeleteSyncLogInfoInternal(SyncLogInfo infoObj)
        {
            DeleteInfo(infoObj);
        }


        /// <summary>
        /// Deletes objects from synclog specified by the parameters. If some parameter is null or empty, it is not taken into account when filtering objects for deletion.
        /// </summary>
        /// <param name="taskId">Server task ID</param>
        /// <param name="serverId">Target server ID</param>
        protected virtual void DeleteSyncLogInfoInternal(int taskId, int serverId)
        {
            // A zero ID means "any" for that column, e.g. taskId 5 and serverId 0 give
            // "SyncLogTaskID = 5", removing that task's records for all servers.
            string where = "";

            if (taskId != 0)
            {
                where += "SyncLogTaskID = " + taskId;
            }
            // "AND" is added only when a task condition was written before, so a server-only call
            // gives "SyncLogServerID = 3" alone.
            if (serverId != 0)
            {
                if (!String.IsNullOrEmpty(where))
                {
                    where += " AND ";
                }
                where += "SyncLogServerID = " + serverId;
            }

            // With both IDs zero the condition stays empty, so no filter is applied to the delete.
            ProviderObject.DeleteData(where);
        }

        #endregion
    }
}
