using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.Helpers;
using CMS.GlobalHelper;
using CMS.LicenseProvider;
using CMS.ProjectManagement;
using CMS.SiteProvider;

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Class providing ProjectStatusInfo management.
    /// </summary>
    public class ProjectStatusInfoProvider : AbstractInfoProvider<ProjectStatusInfo, ProjectStatusInfoProvider>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProjectStatusInfoProvider()
            : base(ProjectStatusInfo.TYPEINFO, new HashtableSettings
            {
                ID = true,
                Name = true,
                Load = LoadHashtableEnum.All
			})
        {
        }


        #region "Public methods"

        /// <summary>
        /// Returns projectstatus with specified ID.
        /// </summary>
        /// <param name="projectstatusId">Projectstatus ID</param>        
        public static ProjectStatusInfo GetProjectStatusInfo(int projectstatusId)
        {
            // Goes through the provider instance so that a replaced provider can override the
            // lookup.
            return ProviderObject.GetProjectStatusInfoInternal(projectstatusId);
        }


        /// <summary>
        /// Returns projectstatus with specified name.
        /// </summary>
        /// <param name="projectstatusName">Projectstatus name</param>        
        public static ProjectStatusInfo GetProjectStatusInfo(string projectstatusName)
        {
            return ProviderObject.GetProjectStatusInfoInternal(projectstatusName);
        }


        /// <summary>
        /// Returns all project statuses.
        /// </summary>
        public static InfoDataSet<ProjectStatusInfo> GetProjectStatuses()
        {
            return ProviderObject.GetProjectStatusesInternal(false);
        }


        /// <summary>
        /// Returns all project statuses.
        /// </summary>
        /// <param name="showOnlyEnabled">Get only enabled statuses</param>
        public static InfoDataSet<ProjectStatusInfo> GetProjectStatuses(bool showOnlyEnabled)
        {
            return ProviderObject.GetProjectStatusesInternal(showOnlyEnabled);
        }


        /// <summary>
        /// Returns projectstatuses matching the specified parameters in a DataSet. For paging use PageableDataSource.
        /// </summary>
        /// <param name="where">WHERE condition.</param>
        /// <param name="orderBy">Order by expression.</param>
        /// <param name="topN">Selected top N records.</param>
        /// <param name="columns">Selected columns.</param>
        public static InfoDataSet<ProjectStatusInfo> GetProjectStatuses(string where, string orderBy, int topN, string columns)
        {
            return ProviderObject.GetProjectStatusesInternal(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Sets (updates or inserts) specified projectstatus.
        /// </summary>
        /// <param name="projectstatusObj">Projectstatus to set</param>
        public static void SetProjectStatusInfo(ProjectStatusInfo projectstatusObj)
        {
            // Check if request is caused by code in web.config file
            if (!String.IsNullOrEmpty(RequestContext.CurrentDomain))
            {
                // The licence feature is requested only when a current domain exists; with no
                // request domain, as during startup code, the save proceeds without this check.
                LicenseHelper.RequestFeature(RequestContext.CurrentDomain, FeatureEnum.ProjectManagement);
            }

            // Runs only after the licence request, so a failing licence check stops the write.
            ProviderObject.SetProjectStatusInfoInternal(projectstatusObj);
        }


        /// <summary>
        /// Deletes specified projectstatus.
        /// </summary>
        /// <param name="projectstatusObj">Projectstatus object</param>
        public static void DeleteProjectStatusInfo(ProjectStatusInfo projectstatusObj)
        {
            ProviderObject.DeleteProjectStatusInfoInternal(projectstatusObj);
        }


        /// <summary>
        /// Deletes specified projectstatus.
        /// </summary>
        /// <param name="projectstatusId">Projectstatus ID</param>
        public static void DeleteProjectStatusInfo(int projectstatusId)
        {
            ProjectStatusInfo projectstatusObj = GetProjectStatusInfo(projectstatusId);
            // The status is looked up first so deletion receives the full object; an unknown ID
            // passes null on to DeleteInfo.
            DeleteProjectStatusInfo(projectstatusObj);
        }


        /// <summary>
        /// Changes the position of the status in the ordered list of all statuses.
        /// </summary>        
        /// <param name="statusId">ID of the status which should be moved</param>        
        public static void MoveStatusUp(int statusId)
        {
            ProviderObject.MoveStatusUpInternal(statusId);
        }


        /// <summary>
        /// Changes the position of the status in the ordered list of all statuses.
        /// </summary>        
        /// <param name="statusId">ID of the status which should be moved</param>        
        public static void MoveStatusDown(int statusId)
        {
            ProviderObject.MoveStatusDownInternal(statusId);
        }


        /// <summary>
        /// Returns the number of the statuses (only enabled statuses).
        /// </summary>
        public static int GetStatusCount()
        {
            // The parameterless overload counts only enabled statuses, unlike
            // GetProjectStatuses(), which returns all of them.
            return GetStatusCount(true);
        }


        /// <summary>
        /// Returns the number of the statuses.
        /// </summary>
        /// <param name="onlyEnabled">If true, returns only enabled statuses</param>
        public static int GetStatusCount(bool onlyEnabled)
        {
            return ProviderObject.GetStatusCountInternal(onlyEnabled);
        }


        /// <summary>
        /// Checks whether there are no dependencies for the status with the specified ID.
        /// Returns true if the status can be deleted.
        /// </summary>
        /// <param name="statusId">Projectstatus ID</param>
        public static bool CheckDependencies(int statusId)
        {
            return ProviderObject.CheckDependenciesInternal(statusId);
        }


        /// <summary>
        /// Clears the hashtables.
        /// </summary>
        public static void Clear(bool logTasks)
        {
            ProviderObject.ClearHashtables(logTasks);
        }

        #endregion


        #region "Internal methods"

        /// <summary>
        /// Checks whether there are no dependencies for the status with the specified ID.
        /// Returns true if the status can be deleted.
        /// </summary>
        /// <param name="statusId">Projectstatus ID</param>
        protected virtual bool CheckDependenciesInternal(int statusId)
        {
            // Counts projects that reference the status; a non-zero count means the status cannot
            // be deleted.
            DataSet ds = ProjectInfoProvider.GetProjects("ProjectStatusID = " + statusId, null, -1, "COUNT(*) AS ProjectCount");

            // Starts at 1 so an empty result or a missing count column reports the status as still
            // in use, keeping deletion blocked unless a zero is actually read.
            int projectCount = 1;
            if (!DataHelper.DataSourceIsEmpty(ds) && ds.Tables[0].Columns.Contains("ProjectCount"))
            {
                // A null or unparsable count also falls back to 1 and blocks deletion; only a
                // confirmed 0 allows it.
                projectCount = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["ProjectCount"], 1);
            }

            // Example: 0 referencing projects returns true and allows deletion; 3 returns false.
            return projectCount == 0;
        }


        /// <summary>
        /// Returns the number of the statuses.
        /// </summary>
        /// <param name="onlyEnabled">If true, returns only enabled statuses</param>
        protected virtual int GetStatusCountInternal(bool onlyEnabled)
        {
            // An empty condition counts every status, including disabled ones.
            String where = "";
            if (onlyEnabled)
            {
                where = "StatusEnabled = 1";
            }
            
            DataSet ds = ProviderObject.GetProjectStatusesInternal(where, null, -1, "COUNT(*) AS StatusCount");

            // A missing result yields 0 here, unlike the dependency check, because a count has no
            // reason to fail toward a non-zero value.
            int count = 0;
            if (!DataHelper.DataSourceIsEmpty(ds) && ds.Tables[0].Columns.Contains("StatusCount"))
            {
                count = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["StatusCount"], 0);
            }

            return count;
        }

        
        /// <summary>
        /// Changes the position of the status in the ordered list of all statuses.
        /// </summary>        
        /// <param name="statusId">ID of the status which should be moved</param>        
        protected virtual void MoveStatusUpInternal(int statusId)
        {
            // IDs of zero or less are ignored without error, and so is an ID with no matching
            // status.
            if (statusId > 0)
            {
                ProjectStatusInfo projectstatus = GetInfoById(statusId);
                if (projectstatus != null)
                {
                    // Reordering uses the order column named in TYPEINFO (StatusOrder), shifting
                    // this status one position earlier.
                    projectstatus.Generalized.MoveObjectUp();
                }
            }
        }


        /// <summary>
        /// Changes the position of the status in the ordered list of all statuses.
        /// </summary>        
        /// <param name="statusId">ID of the status which should be moved</param>        
        protected virtual void MoveStatusDownInternal(int statusId)
        {
            if (statusId > 0)
            {
                ProjectStatusInfo projectstatus = GetInfoById(statusId);
                if (projectstatus != null)
                {
                    // Shifts the status one position later in StatusOrder; the last item has no
                    // later neighbour.
                    projectstatus.Generalized.MoveObjectDown();
                }
            }
        }


        /// <summary>
        /// Returns all projectstatuses.
        /// </summary>
        /// <param name="showOnlyEnabled">Get only enabled statuses</param>
        protected virtual InfoDataSet<ProjectStatusInfo> GetProjectStatusesInternal(bool showOnlyEnabled)
        {
            InfoDataSet<ProjectStatusInfo> projectstatusList = null;
            // The cache is kept for 1440 minutes (one day), and the enabled flag is part of the
            // key, so the full list and the enabled-only list are cached separately.
            using (CachedSection<InfoDataSet<ProjectStatusInfo>> cs = new CachedSection<InfoDataSet<ProjectStatusInfo>>(ref projectstatusList, 1440, true, null, "ProjectManagementProjectStatusList", showOnlyEnabled))
            {
                if (cs.LoadData)
                {
                    string where = showOnlyEnabled ? "StatusEnabled = 1" : "";
                    // The list is sorted by StatusOrder so that callers get statuses in the same
                    // order the move methods maintain.
                    projectstatusList = ProviderObject.GetProjectStatusesInternal(where, "StatusOrder ASC", -1, null);

                    // A cache dependency is attached only when the section is actually cached; the
                    // "|all" key is touched when any status changes, because
                    // TouchCacheDependencies is set, which drops both cached lists.
                    if (cs.Cached)
                    {
                        // Save to cache
                        cs.CacheDependency = CacheHelper.GetCacheDependency(ProjectStatusInfo.OBJECT_TYPE + "|all");
                    }

                    cs.Data = projectstatusList;
                }
            }

            return projectstatusList;
        }


        /// <summary>
        /// Returns project status with specified ID.
        /// </summary>
        /// <param name="projectstatusId">Projectstatus ID</param>        
        protected virtual ProjectStatusInfo GetProjectStatusInfoInternal(int projectstatusId)
        {
            // The true argument permits the ID lookup to use the hashtables that the constructor
            // loads in full.
            return GetInfoById(projectstatusId, true);
        }


        /// <summary>
        /// Returns project status with specified name.
        /// </summary>
        /// <param name="projectstatusName">Projectstatus name</param>        
        protected virtual ProjectStatusInfo GetProjectStatusInfoInternal(string projectstatusName)
        {
            // Lookup by code name (StatusName) is served from the name hashtable enabled in the
            // constructor.
            return GetInfoByCodeName(projectstatusName, true);
        }


        /// <summary>
        /// Returns projectstatuses matching the specified parameters in a DataSet.
        /// </summary>
        /// <param name="where">WHERE condition.</param>
        /// <param name="orderBy">Order by expression.</param>
        /// <param name="topN">Selected top N records.</param>
        /// <param name="columns">Selected columns.</param>
        protected virtual InfoDataSet<ProjectStatusInfo> GetProjectStatusesInternal(string where, string orderBy, int topN, string columns)
        {
            return GetData(null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Sets (updates or inserts) specified projectstatus.
        /// </summary>
        /// <param name="projectstatusObj">Projectstatus to set</param>
        protected virtual void SetProjectStatusInfoInternal(ProjectStatusInfo projectstatusObj)
        {
            SetInfo(projectstatusObj);
        }


        /// <summary>
        /// Deletes specified projectstatus.
        /// </summary>
        /// <param name="projectstatusObj">Projectstatus object</param>
        protected virtual void DeleteProjectStatusInfoInternal(ProjectStatusInfo projectstatusObj)
        {
            DeleteInfo(projectstatusObj);
        }

        #endregion
    }
}
