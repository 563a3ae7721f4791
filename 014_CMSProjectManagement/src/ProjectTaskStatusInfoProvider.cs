using System;
using System.Data;

using CMS.DataEngine;

using CMS.Helpers;
using CMS.GlobalHelper;
using CMS.LicenseProvider;

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Class providing ProjectTaskStatusInfo management.
    /// </summary>
    public class ProjectTaskStatusInfoProvider : AbstractInfoProvider<ProjectTaskStatusInfo, ProjectTaskStatusInfoProvider>
    {
        #region "Constructor"

        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectTaskStatusInfoProvider()
            : base(ProjectTaskStatusInfo.TYPEINFO, new HashtableSettings
            {
                ID = true,
                Name = true,
                Load = LoadHashtableEnum.All
            })
        {
        }

        #endregion


        #region "Public methods - Basic"

        /// <summary>
        /// Returns the ProjectTaskStatusInfo with the specified ID.
        /// </summary>
        public static ProjectTaskStatusInfo GetProjectTaskStatusInfo(int projecttaskstatusId)
        {
            return ProviderObject.GetProjectTaskStatusInfoInternal(projecttaskstatusId);
        }


        /// <summary>
        /// Returns the ProjectTaskStatusInfo with the specified name.
        /// </summary>
        public static ProjectTaskStatusInfo GetProjectTaskStatusInfo(string projecttaskstatusName)
        {
            return ProviderObject.GetProjectTaskStatusInfoInternal(projecttaskstatusName);
        }


        /// <summary>
        /// Returns all status objects
        /// </summary>
        public static InfoDataSet<ProjectTaskStatusInfo> GetProjectTaskStatuses()
        {
            // Delegates with showOnlyEnabled false, so disabled statuses are included in the list
            // as well.
            return GetProjectTaskStatuses(false);
        }


        /// <summary>
        /// Returns all status objects
        /// </summary>
        /// <param name="showOnlyEnabled">If set to true then only enabled items are displayed</param>
        public static InfoDataSet<ProjectTaskStatusInfo> GetProjectTaskStatuses(bool showOnlyEnabled)
        {
            return ProviderObject.GetProjectTaskStatusesInternal(showOnlyEnabled);
        }


        /// <summary>
        /// Returns the set of ProjectTaskStatusInfo objects.
        /// </summary>
        public static InfoDataSet<ProjectTaskStatusInfo> GetProjectTaskStatuses(string where, string orderBy, int topN, string columns)
        {
            return ProviderObject.GetProjectTaskStatusesInternal(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Sets (updates or inserts) specified ProjectTaskStatusInfo.
        /// </summary>
        /// <param name="projecttaskstatusObj">ProjectTaskStatusInfo to be set</param>
        public static void SetProjectTaskStatusInfo(ProjectTaskStatusInfo projecttaskstatusObj)
        {
            // Check license limitations for on-line marketing 
            if (!string.IsNullOrEmpty(RequestContext.CurrentDomain))
            {
                // The check runs only when a request domain exists, so saves from contexts with no
                // current request, such as scheduled jobs, skip it.
                LicenseHelper.RequestFeature(RequestContext.CurrentDomain, FeatureEnum.OnlineMarketing);
            }

            ProviderObject.SetProjectTaskStatusInfoInternal(projecttaskstatusObj);
        }


        /// <summary>
        /// Deletes specified ProjectTaskStatusInfo.
        /// </summary>
        /// <param name="projecttaskstatusObj">ProjectTaskStatusInfo to be deleted</param>
        public static void DeleteProjectTaskStatusInfo(ProjectTaskStatusInfo projecttaskstatusObj)
        {
            ProviderObject.DeleteProjectTaskStatusInfoInternal(projecttaskstatusObj);
        }


        /// <summary>
        /// Deletes specified ProjectTaskStatusInfo.
        /// </summary>
        /// <param name="projecttaskstatusId">Status ID</param>
        public static void DeleteProjectTaskStatusInfo(int projecttaskstatusId)
        {
            // A missing ID yields whatever the ID lookup returns, which is then passed unchanged
            // to the object overload.
            ProjectTaskStatusInfo projecttaskstatusObj = GetProjectTaskStatusInfo(projecttaskstatusId);
            DeleteProjectTaskStatusInfo(projecttaskstatusObj);
        }


        /// <summary>
        /// Moves status up (decreases status order).
        /// </summary>
        /// <param name="statusId">Status ID</param>
        public static void MoveStatusUp(int statusId)
        {
            ProviderObject.MoveStatusUpInternal(statusId);
        }


        /// <summary>
        /// Moves status down (increases status order).
        /// </summary>
        /// <param name="statusId">Status identifier</param>
        public static void MoveStatusDown(int statusId)
        {
            ProviderObject.MoveStatusDownInternal(statusId);
        }


        /// <summary>
        /// Returns the number of existing status records.
        /// </summary>
        public static int GetStatusCount()
        {
            // Unlike the parameterless list method, this counts only enabled statuses.
            return GetStatusCount(true);
        }


        /// <summary>
        /// Returns the number of existing status records.
        /// </summary>
        /// <param name="onlyEnabled">If true, only enabled statuses are counted</param>
        public static int GetStatusCount(bool onlyEnabled)
        {
            return ProviderObject.GetStatusCountInternal(onlyEnabled);
        }


        /// <summary>
        /// Checks the dependencies and returns true if the task status can be deleted.
        /// </summary>
        /// <param name="taskStatusId">Status ID to check dependencies for</param>
        public static bool CheckDependencies(int taskStatusId)
        {
            return ProviderObject.CheckDependenciesInternal(taskStatusId);
        }


        /// <summary>
        /// Clears the hashtables.
        /// </summary>
        /// <param name="logTasks">Indicates whether web farm tasks should be logged</param>		
        public static void Clear(bool logTasks)
        {
            ProviderObject.ClearHashtables(logTasks);
        }

        #endregion


        #region "Public methods - Internal"

        /// <summary>
        /// Returns the number of existing status records.
        /// </summary>
        protected virtual int GetStatusCountInternal(bool onlyEnabled)
        {
            // An empty condition means no filter, so every status is counted.
            string where = "";
            if (onlyEnabled)
            {
                where = "TaskStatusEnabled = 1";
            }

            // The column list is replaced by an aggregate, so the single result row holds only
            // StatusCount.
            DataSet ds = ProviderObject.GetProjectTaskStatusesInternal(where, null, -1, "COUNT(*) AS StatusCount");

            int count = 0;

            // An empty result or a missing column leaves the count at zero.
            if (!DataHelper.DataSourceIsEmpty(ds) && ds.Tables[0].Columns.Contains("StatusCount"))
            {
                count = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["StatusCount"], 0);
            }

            return count;
        }


        /// <summary>
        /// Checks the dependencies and returns false if the status can't be deleted
        /// </summary>
        /// <param name="taskStatusId">Status ID to check dependencies for</param>
        protected virtual bool CheckDependenciesInternal(int taskStatusId)
        {
            // Dependencies to other tables
            DataSet ds = ProjectTaskInfoProvider.GetProjectTasks("ProjectTaskStatusID = " + taskStatusId, null, -1, "COUNT(*) AS TaskCount");

            // Starts at 1 so that an empty result or a missing column reports the status as still
            // in use and blocks deletion.
            int count = 1;

            if (!DataHelper.DataSourceIsEmpty(ds) && ds.Tables[0].Columns.Contains("TaskCount"))
            {
                // A value that can't be read also falls back to 1, which keeps deletion blocked.
                count = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["TaskCount"], 1);
            }

            return (count == 0);
        }


        /// <summary>
        /// Moves status up (decreases status order).
        /// </summary>
        /// <param name="statusId">Status ID</param>
        protected virtual void MoveStatusUpInternal(int statusId)
        {
            // IDs of zero or below, and unknown IDs, are ignored without an error.
            if (statusId > 0)
            {
                ProjectTaskStatusInfo statusObj = GetInfoById(statusId);
                if (statusObj != null)
                {
                    // Swaps the position with the neighbouring item in TaskStatusOrder.
                    statusObj.Generalized.MoveObjectUp();
                }
            }
        }


        /// <summary>
        /// Moves status down (increases status position).
        /// </summary>
        /// <param name="statusId">Status identifier</param>
        protected virtual void MoveStatusDownInternal(int statusId)
        {
            // Same guards as moving up.
            if (statusId > 0)
            {
                ProjectTaskStatusInfo statusObj = GetInfoById(statusId);
                if (statusObj != null)
                {
                    statusObj.Generalized.MoveObjectDown();
                }
            }
        }


        /// <summary>
        /// Returns the set of ProjectTaskStatusInfo objects.
        /// </summary>
        /// <param name="showOnlyEnabled">If set to true then only enabled items are displayed</param>
        protected virtual InfoDataSet<ProjectTaskStatusInfo> GetProjectTaskStatusesInternal(bool showOnlyEnabled)
        {
            InfoDataSet<ProjectTaskStatusInfo> info = null;

            // Cached for one day, with separate entries for the full list and the enabled-only
            // list.
            using (var cs = new CachedSection<InfoDataSet<ProjectTaskStatusInfo>>(ref info, 1440, true, null, "ProjectManagementProjectTaskStatusList", showOnlyEnabled))
            {
                if (cs.LoadData)
                {
                    // TaskStatusOrder ascending matches the order that the move methods maintain.
                    string where = (showOnlyEnabled) ? "TaskStatusEnabled = 1" : "";

                    // Get the data
                    info = ProviderObject.GetProjectTaskStatusesInternal(where, "TaskStatusOrder ASC", -1, null);

                    // Save the cache dependency
                    if (cs.Cached)
                    {
                        // Any change to a status touches this dependency key, which evicts both
                        // cached lists.
                        cs.CacheDependency = CacheHelper.GetCacheDependency("pm.projecttaskstatus|all");
                    }

                    // Save data to cache
                    cs.Data = info;
                }
            }

            return info;
        }


        /// <summary>
        /// Returns the ProjectTaskStatusInfo with the specified ID.
        /// </summary>
        protected virtual ProjectTaskStatusInfo GetProjectTaskStatusInfoInternal(int projecttaskstatusId)
        {
            return GetInfoById(projecttaskstatusId);
        }


        /// <summary>
        /// Returns the ProjectTaskStatusInfo with the specified name.
        /// </summary>
        protected virtual ProjectTaskStatusInfo GetProjectTaskStatusInfoInternal(string projecttaskstatusName)
        {
            return GetInfoByCodeName(projecttaskstatusName);
        }


        /// <summary>
        /// Returns the set of ProjectTaskStatusInfo objects.
        /// </summary>
        protected virtual InfoDataSet<ProjectTaskStatusInfo> GetProjectTaskStatusesInternal(string where, string orderBy, int topN, string columns)
        {
            // Passes the caller's where condition through as given, so it must already be safe to
            // use in a query.
            return GetData(null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Sets (updates or inserts) specified ProjectTaskStatusInfo.
        /// </summary>
        /// <param name="projecttaskstatusObj">ProjectTaskStatusInfo to be set</param>
        protected virtual void SetProjectTaskStatusInfoInternal(ProjectTaskStatusInfo projecttaskstatusObj)
        {
            // Statuses have no default flag, so nothing else needs to be reset before saving.
            SetInfo(projecttaskstatusObj);
        }


        /// <summary>
        /// Deletes specified ProjectTaskStatusInfo.
        /// </summary>
        /// <param name="projecttaskstatusObj">ProjectTaskStatusInfo to be deleted</param>
        protected virtual void DeleteProjectTaskStatusInfoInternal(ProjectTaskStatusInfo projecttaskstatusObj)
        {
            DeleteInfo(projecttaskstatusObj);
        }

        #endregion
    }
}
