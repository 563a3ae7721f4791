using System;
using System.Data;

using CMS.DataEngine;
using CMS.Helpers;
using CMS.GlobalHelper;
using CMS.LicenseProvider;

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Class providing ProjectTaskPriorityInfo management.
    /// </summary>
    public class ProjectTaskPriorityInfoProvider : AbstractInfoProvider<ProjectTaskPriorityInfo, ProjectTaskPriorityInfoProvider>
    {
        #region "Constructor"

        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectTaskPriorityInfoProvider()
            : base(ProjectTaskPriorityInfo.TYPEINFO, new HashtableSettings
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
        /// Returns the ProjectTaskPriorityInfo with the specified ID.
        /// </summary>
        public static ProjectTaskPriorityInfo GetProjectTaskPriorityInfo(int projecttaskpriorityId)
        {
            return ProviderObject.GetProjectTaskPriorityInfoInternal(projecttaskpriorityId);
        }


        /// <summary>
        /// Returns the ProjectTaskPriorityInfo with the specified name.
        /// </summary>
        public static ProjectTaskPriorityInfo GetProjectTaskPriorityInfo(string projecttaskpriorityName)
        {
            return ProviderObject.GetProjectTaskPriorityInfoInternal(projecttaskpriorityName);
        }


        /// <summary>
        /// Returns all priority objects
        /// </summary>
        public static InfoDataSet<ProjectTaskPriorityInfo> GetProjectTaskPriorities()
        {
            // Delegates with showOnlyEnabled false, so disabled priorities are included in the
            // list as well.
            return GetProjectTaskPriorities(false);
        }


        /// <summary>
        /// Returns all priority objects
        /// </summary>
        /// <param name="showOnlyEnabled">If set to true, only enabled items are returned</param>
        public static InfoDataSet<ProjectTaskPriorityInfo> GetProjectTaskPriorities(bool showOnlyEnabled)
        {
            return ProviderObject.GetProjectTaskPrioritiesInternal(showOnlyEnabled);
        }


        /// <summary>
        /// Returns the set of ProjectTaskPriorityInfo objects.
        /// </summary>
        public static InfoDataSet<ProjectTaskPriorityInfo> GetProjectTaskPriorities(string where, string orderBy, int topN, string columns)
        {
            return ProviderObject.GetProjectTaskPrioritiesInternal(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Sets (updates or inserts) specified ProjectTaskPriorityInfo.
        /// </summary>
        /// <param name="projecttaskpriorityObj">ProjectTaskPriorityInfo to be set</param>
        public static void SetProjectTaskPriorityInfo(ProjectTaskPriorityInfo projecttaskpriorityObj)
        {
            // Check license limitations for on-line marketing 
            if (!string.IsNullOrEmpty(RequestContext.CurrentDomain))
            {
                // The license check runs only when a request domain is known, so saves from
                // contexts with no current request skip it.
                LicenseHelper.RequestFeature(RequestContext.CurrentDomain, FeatureEnum.OnlineMarketing);
            }

            ProviderObject.SetProjectTaskPriorityInfoInternal(projecttaskpriorityObj);
        }


        /// <summary>
        /// Deletes specified ProjectTaskPriorityInfo.
        /// </summary>
        /// <param name="projecttaskpriorityObj">ProjectTaskPriorityInfo to be deleted</param>
        public static void DeleteProjectTaskPriorityInfo(ProjectTaskPriorityInfo projecttaskpriorityObj)
        {
            ProviderObject.DeleteProjectTaskPriorityInfoInternal(projecttaskpriorityObj);
        }


        /// <summary>
        /// Deletes specified ProjectTaskPriorityInfo.
        /// </summary>
        /// <param name="projecttaskpriorityId">Priority ID</param>
        public static void DeleteProjectTaskPriorityInfo(int projecttaskpriorityId)
        {
            // A missing ID yields whatever the ID lookup returns, which is then passed unchanged
            // to the object overload.
            ProjectTaskPriorityInfo projecttaskpriorityObj = GetProjectTaskPriorityInfo(projecttaskpriorityId);
            DeleteProjectTaskPriorityInfo(projecttaskpriorityObj);
        }


        /// <summary>
        /// Moves priority up (decreases priority order).
        /// </summary>
        /// <param name="priorityId">Priority ID</param>
        public static void MovePriorityUp(int priorityId)
        {
            ProviderObject.MovePriorityUpInternal(priorityId);
        }


        /// <summary>
        /// Moves priority down (increases priority position).
        /// </summary>
        /// <param name="priorityId">Priority ID</param>
        public static void MovePriorityDown(int priorityId)
        {
            ProviderObject.MovePriorityDownInternal(priorityId);
        }


        /// <summary>
        /// Returns the number of existing priority records
        /// </summary>
        public static int GetPriorityCount()
        {
            // Unlike the other parameterless list method, this overload counts only enabled
            // priorities.
            return ProviderObject.GetPriorityCountInternal(true);
        }


        /// <summary>
        /// Returns the number of existing priority records
        /// </summary>
        /// <param name="onlyEnabled">If true, only enabled priorities are counted</param>
        public static int GetPriorityCount(bool onlyEnabled)
        {
            return ProviderObject.GetPriorityCountInternal(onlyEnabled);
        }


        /// <summary>
        /// Returns the default priority
        /// </summary>
        public static ProjectTaskPriorityInfo GetDefaultPriority()
        {
            return ProviderObject.GetDefaultPriorityInternal();
        }


        /// <summary>
        /// Checks the dependencies and returns true if the priority can be deleted
        /// </summary>
        /// <param name="priorityId">Priority ID to check dependencies for</param>
        public static bool CheckDependencies(int priorityId)
        {
            return ProviderObject.CheckDependenciesInternal(priorityId);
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
        /// Clears the default flags for the priorities
        /// Called from API, not to be used from outside
        /// </summary>
        protected virtual void ClearDefaultPrioritiesInternal()
        {
            // Resets the default flag on every priority in one query; used just before a new
            // default is saved so that only one default remains.
            ConnectionHelper.ExecuteQuery("PM.ProjectTaskPriority.ClearDefaults", null);
        }


        /// <summary>
        /// Gets the default priority
        /// </summary>
        protected virtual ProjectTaskPriorityInfo GetDefaultPriorityInternal()
        {
            ProjectTaskPriorityInfo info = null;

            // Cached for 1440 minutes, one day, under a single fixed key, because there is at most
            // one default priority to hold.
            using (var cs = new CachedSection<ProjectTaskPriorityInfo>(ref info, 1440, true, "ProjectManagementDefaultPriority"))
            {
                if (cs.LoadData)
                {
                    // Only a priority that is both default and enabled counts; a disabled default
                    // makes this method return null.
                    DataSet priorities = ProviderObject.GetProjectTaskPrioritiesInternal("TaskPriorityDefault = 1 AND TaskPriorityEnabled = 1", null, -1, null);

                    if (!DataHelper.DataSourceIsEmpty(priorities))
                    {
                        // If several rows match, the first one returned wins, since the query
                        // passes no order.
                        info = new ProjectTaskPriorityInfo(priorities.Tables[0].Rows[0]);
                    }

                    // Save the cache dependency
                    if (cs.Cached)
                    {
                        // Any change to a priority touches this dependency key, which evicts the
                        // cached default.
                        cs.CacheDependency = CacheHelper.GetCacheDependency("pm.projecttaskpriority|all");
                    }

                    // Save data to cache
                    cs.Data = info;
                }
            }

            // Return requested info
            return info;
        }


        /// <summary>
        /// Returns the number of existing priority records
        /// </summary>
        /// <param name="onlyEnabled">If true, only enabled priorities are counted</param>
        protected virtual int GetPriorityCountInternal(bool onlyEnabled)
        {
            // An empty condition means no filter, so every priority is counted.
            string where = "";
            if (onlyEnabled)
            {
                where = "TaskPriorityEnabled = 1";
            }

            // The column list is replaced by an aggregate, so the single result row holds only
            // PriorityCount.
            DataSet ds = ProviderObject.GetProjectTaskPrioritiesInternal(where, null, -1, "COUNT(*) AS PriorityCount");

            int count = 0;

            // An empty result or a missing column leaves the count at zero.
            if (!DataHelper.DataSourceIsEmpty(ds) && ds.Tables[0].Columns.Contains("PriorityCount"))
            {
                count = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["PriorityCount"], 0);
            }

            return count;
        }


        /// <summary>
        /// Checks the dependencies and returns false if the priority can't be deleted
        /// </summary>
        /// <param name="priorityId">Priority ID to check dependencies for</param>
        protected virtual bool CheckDependenciesInternal(int priorityId)
        {
            // Dependencies to other tables
            DataSet ds = ProjectTaskInfoProvider.GetProjectTasks("ProjectTaskPriorityID = " + priorityId, null, -1, "COUNT(*) AS TaskCount");

            // Starts at 1 so that an empty result or a missing column reports the priority as
            // still in use and blocks deletion.
            int count = 1;

            if (!DataHelper.DataSourceIsEmpty(ds) && ds.Tables[0].Columns.Contains("TaskCount"))
            {
                // A value that can't be read also falls back to 1, which keeps deletion blocked.
                count = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["TaskCount"], 1);
            }

            return (count == 0);
        }


        /// <summary>
        /// Moves priority up (decreases priority order).
        /// </summary>
        /// <param name="priorityId">Priority ID</param>
        protected virtual void MovePriorityUpInternal(int priorityId)
        {
            // IDs of zero or below, and unknown IDs, are ignored without an error.
            if (priorityId > 0)
            {
                ProjectTaskPriorityInfo priorityObj = GetInfoById(priorityId);
                if (priorityObj != null)
                {
                    // Swaps the position with the neighbouring item in TaskPriorityOrder; the
                    // first item has nowhere to move.
                    priorityObj.Generalized.MoveObjectUp();
                }
            }
        }


        /// <summary>
        /// Moves priority down (increases priority position).
        /// </summary>
        /// <param name="priorityId">Priority ID</param>
        protected virtual void MovePriorityDownInternal(int priorityId)
        {
            // Same guards as moving up; the last item has nowhere to move.
            if (priorityId > 0)
            {
                ProjectTaskPriorityInfo priorityObj = GetInfoById(priorityId);
                if (priorityObj != null)
                {
                    priorityObj.Generalized.MoveObjectDown();
                }
            }
        }


        /// <summary>
        /// Returns the set of ProjectTaskPriorityInfo objects.
        /// </summary>
        /// <param name="showOnlyEnabled">If set to true then only enabled items are displayed</param>
        protected virtual InfoDataSet<ProjectTaskPriorityInfo> GetProjectTaskPrioritiesInternal(bool showOnlyEnabled)
        {
            InfoDataSet<ProjectTaskPriorityInfo> info = null;

            // The enabled-only list and the full list are cached under separate keys for one day,
            // because showOnlyEnabled is part of the cache key.
            using (var cs = new CachedSection<InfoDataSet<ProjectTaskPriorityInfo>>(ref info, 1440, true, null, "ProjectManagementProjectPriorityList", showOnlyEnabled))
            {
                if (cs.LoadData)
                {
                    // TaskPriorityOrder ascending matches the order that MovePriorityUp and
                    // MovePriorityDown maintain.
                    string where = (showOnlyEnabled) ? "TaskPriorityEnabled = 1" : "";

                    // Get the data
                    info = ProviderObject.GetProjectTaskPrioritiesInternal(where, "TaskPriorityOrder ASC", -1, null);

                    // Save the cache dependency
                    if (cs.Cached)
                    {
                        cs.CacheDependency = CacheHelper.GetCacheDependency("pm.projecttaskpriority|all");
                    }

                    // Save data to cache
                    cs.Data = info;
                }
            }

            return info;
        }


        /// <summary>
        /// Returns the ProjectTaskPriorityInfo with the specified ID.
        /// </summary>
        protected virtual ProjectTaskPriorityInfo GetProjectTaskPriorityInfoInternal(int projecttaskpriorityId)
        {
            return GetInfoById(projecttaskpriorityId);
        }


        /// <summary>
        /// Returns the ProjectTaskPriorityInfo with the specified name.
        /// </summary>
        protected virtual ProjectTaskPriorityInfo GetProjectTaskPriorityInfoInternal(string projecttaskpriorityName)
        {
            return GetInfoByCodeName(projecttaskpriorityName);
        }


        /// <summary>
        /// Returns the set of ProjectTaskPriorityInfo objects.
        /// </summary>
        protected virtual InfoDataSet<ProjectTaskPriorityInfo> GetProjectTaskPrioritiesInternal(string where, string orderBy, int topN, string columns)
        {
            // Passes the caller's where condition through as given, so it must already be safe to
            // use in a query.
            return GetData(null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Sets (updates or inserts) specified ProjectTaskPriorityInfo.
        /// </summary>
        /// <param name="projecttaskpriorityObj">ProjectTaskPriorityInfo to be set</param>
        protected virtual void SetProjectTaskPriorityInfoInternal(ProjectTaskPriorityInfo projecttaskpriorityObj)
        {
            // Other priorities should not be defaults
            if (projecttaskpriorityObj.TaskPriorityDefault && projecttaskpriorityObj.ItemChanged("TaskPriorityDefault"))
            {
                // Drops the provider hashtables before the bulk update, so other priorities are
                // not kept in memory still flagged as default; false means no web farm task is
                // logged.
                Clear(false);
                // Runs only when the flag has just become true. Saving a priority that is already
                // the default, or clearing its flag, leaves the other priorities as they are.
                ProviderObject.ClearDefaultPrioritiesInternal();
            }

            // The saved object is written after the reset, so it ends up as the only default.
            SetInfo(projecttaskpriorityObj);
        }


        /// <summary>
        /// Deletes specified ProjectTaskPriorityInfo.
        /// </summary>
        /// <param name="projecttaskpriorityObj">ProjectTaskPriorityInfo to be deleted</param>
        protected virtual void DeleteProjectTaskPriorityInfoInternal(ProjectTaskPriorityInfo projecttaskpriorityObj)
        {
            DeleteInfo(projecttaskpriorityObj);
        }

        #endregion
    }
}
