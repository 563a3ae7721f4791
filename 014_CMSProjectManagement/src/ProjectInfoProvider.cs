using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;

using CMS.Helpers;
using CMS.GlobalHelper;
using CMS.SiteProvider;
using CMS.LicenseProvider;
using CMS.EventLog;
using CMS.EmailEngine;
using CMS.Membership;
using CMS.DataEngine;
using CMS.Localization;
using CMS.MacroEngine;
using CMS.CMSHelper;
using CMS.SettingsProvider;

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Class providing ProjectInfo management.
    /// </summary>
    public class ProjectInfoProvider : AbstractInfoProvider<ProjectInfo, ProjectInfoProvider>
    {
        #region "Constructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectInfoProvider()
            : base(ProjectInfo.TYPEINFO, new HashtableSettings
            {
                ID = true,
                Name = true,
                Load = LoadHashtableEnum.All
            })
        {
        }

        #endregion


        #region "Public static methods"

        /// <summary>
        /// Returns project with specified ID.
        /// </summary>
        /// <param name="projectId">Project ID</param>        
        public static ProjectInfo GetProjectInfo(int projectId)
        {
            // Loads by ID through the provider hashtables set up in the constructor (ID, name,
            // load all); returns null when no project has that ID.
            return ProviderObject.GetProjectInfoInternal(projectId);
        }


        /// <summary>
        /// Returns project with specified name and connected to given site and optionally group.
        /// </summary>
        /// <param name="projectName">Project name</param>
        /// <param name="siteId">Site id. filter</param>
        /// <param name="groupId">Group id. filter</param>
        public static ProjectInfo GetProjectInfo(string projectName, int siteId, int groupId)
        {
            // The code name is only unique within a site and group pair, so all three values are
            // needed; pass 0 as the group for a project that belongs to no group.
            return ProviderObject.GetProjectInfoInternal(projectName, siteId, groupId);
        }


        /// <summary>
        /// Gets the project joined view data.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public static DataSet GetProjectJoinedViewData(int projectId)
        {
            // Returns the raw joined view rows (owner names, status, progress, node alias path)
            // rather than a ProjectInfo, and so bypasses the hashtables.
            return ProviderObject.GetJoinedViewDataInternal(projectId);
        }


        /// <summary>
        /// Returns a dataset of all projects.
        /// </summary>
        /// <returns>Returns a dataset of all projects.</returns>
        public static InfoDataSet<ProjectInfo> GetProjects()
        {
            // A topN of -1 and null where, order and columns return every project with all
            // columns.
            return ProviderObject.GetProjectsInternal(null, null, -1, null);
        }


        /// <summary>
        /// Returns a dataset of projects matching specified parameters.
        /// </summary>
        /// <returns>Returns a dataset of projects matching specified parameters.</returns>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY condition</param>
        /// <param name="topN">Returns only the top N items.</param>
        /// <param name="columns">A list of the columns you wish to receive. If empty or null, all the columns will be retrieved. If you must provide a list, use a comma as the separator, e.g.: ProjectName, ProjectUrl, ProjectNodeID, ...</param>
        public static InfoDataSet<ProjectInfo> GetProjects(string where, string orderBy, int topN, string columns)
        {
            return ProviderObject.GetProjectsInternal(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns project progress (0 - 100).
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        public static int GetProjectProgress(int projectId)
        {
            // Reads the computed ProjectProgress column of the joined view; a project that does
            // not exist yields 0, the same as an unstarted one.
            return ProviderObject.GetProjectProgressInternal(projectId);
        }


        /// <summary>
        /// Sets (updates or inserts) specified project.
        /// </summary>
        /// <param name="projectObj">Project to set</param>
        public static void SetProjectInfo(ProjectInfo projectObj)
        {
            // The license feature is requested only when a request domain exists, so saves made
            // outside a web request, with an empty domain, skip the check.
            if (!String.IsNullOrEmpty(RequestContext.CurrentDomain))
            {
                // Check license limitation
                LicenseHelper.RequestFeature(RequestContext.CurrentDomain, FeatureEnum.ProjectManagement);
            }

            // Whether this inserts or updates is decided by the base SetInfo.
            ProviderObject.SetProjectInfoInternal(projectObj);
        }


        /// <summary>
        /// Deletes specified project.
        /// </summary>
        /// <param name="projectObj">Project object</param>
        public static void DeleteProjectInfo(ProjectInfo projectObj)
        {
            // Same domain-bound license request as on save; without a current domain the delete
            // goes ahead unchecked.
            if (!String.IsNullOrEmpty(RequestContext.CurrentDomain))
            {
                LicenseHelper.RequestFeature(RequestContext.CurrentDomain, FeatureEnum.ProjectManagement);
            }

            // Deletion runs through the base DeleteInfo.
            ProviderObject.DeleteProjectInfoInternal(projectObj);
        }


        /// <summary>
        /// Deletes project with specified ID.
        /// </summary>
        /// <param name="projectId">Project ID</param>
        public static void DeleteProjectInfo(int projectId)
        {
            // A null result for an unknown ID is passed straight on to the object overload.
            ProjectInfo projectObj = GetProjectInfo(projectId);
            DeleteProjectInfo(projectObj);
        }


        /// <summary>
        /// Combines the security where condition considering the user and site.
        /// </summary>
        /// <param name="where">The where condition</param>
        /// <param name="currentUser">The current user</param>
        /// <param name="siteName">The site name</param>
        public static string CombineSecurityWhereCondition(string where, CurrentUserInfo currentUser, string siteName)
        {
            // The list filter is always built for the read permission "AccessToProject", so listed
            // projects are the ones the user may read, not create, modify or delete.
            return ProviderObject.CombineSecurityWhereConditionInternal("AccessToProject", where, currentUser, siteName);
        }


        /// <summary>
        /// Clears the project permission table (all record of the table - only for a particular user).
        /// </summary>
        /// <param name="projectId">The project id</param>
        /// <param name="user">The user</param>
        public static void ClearProjectPermissionTable(int projectId, UserInfo user)
        {
            // Drops this user's cached role permissions for the project from the request stock so
            // that the next check in the same request reads the database again; call it after
            // changing role bindings mid-request.
            RequestStockHelper.Remove(GetProjectPermissionCode(projectId, user.UserID));
        }


        /// <summary>
        /// Determines whether user is member of project with given project id and has a list of given permissions
        /// </summary>
        /// <param name="projectId">Project ID</param>
        /// <param name="permissionName">Name of permission(s), use semicolon ";" to separate multiple permissions and comma "," to perform logical or - separated items e.g.: "Read;Delete"</param>
        /// <param name="currentUser">The current user</param>
        public static bool IsAuthorizedPerProject(int projectId, string permissionName, CurrentUserInfo currentUser)
        {
            // The permission name is matched as one exact string against the four known names, so
            // a value made of several names joined by ';' or ',' matches none of them.
            return ProviderObject.IsAuthorizedPerProjectInternal(projectId, permissionName, currentUser);
        }


        /// <summary>
        /// Clears the hashtables
        /// </summary>
        /// <param name="logTasks">Indicates if an synchronization and indexing tasks should be logged for each of the clear operations</param>        
        public static void Clear(bool logTasks)
        {
            // Pass logTasks true to also log synchronization and indexing tasks for each clear.
            ProviderObject.ClearHashtables(logTasks);
        }


        /// <summary>
        /// Resets project orderby column.
        /// </summary>
        /// <param name="projectId">Project id.</param>
        public static void ResetProjectOrder(int projectId)
        {
            // Runs the ResetProjectOrder query for this project; IDs of zero or less do nothing.
            ProviderObject.ResetProjectOrderInternal(projectId);
        }

        #endregion


        #region "Obsolete methods"

        /// <summary>
        /// Returns project with specified name and site.
        /// </summary>
        /// <param name="projectName">Project name</param>
        /// <param name="siteName">Site name</param>
        /// <param name="groupName">Group name</param>
        /// <returns>A <see cref="ProjectInfo" /> object.</returns>
        [Obsolete("This method is obsolete. Use GetProjectInfo(string forumGroupName, int siteId, int groupId) instead.")]
        public static ProjectInfo GetProjectInfo(string projectName, string siteName, string groupName)
        {
            // An unknown site name gives null rather than a lookup without a site.
            SiteInfo si = SiteInfoProvider.GetSiteInfo(siteName);
            if (si == null)
            {
                return null;
            }
            // 0 means the project is not bound to a group, which is the value used when no group
            // name is given.
            int groupId = 0;
            if (!String.IsNullOrEmpty(groupName))
            {
                // A group name that cannot be resolved gives null, so a missing group is never
                // treated as "no group".
                GeneralizedInfo gi = ModuleCommands.CommunityGetGroupInfoByName(groupName, siteName);
                if (gi == null)
                {
                    return null;
                }
                // A missing or non-numeric GroupID property becomes 0.
                groupId = ValidationHelper.GetInteger(gi.GetProperty("GroupID"), 0);
            }
            return GetProjectInfo(projectName, si.SiteID, groupId);
        }

        #endregion


        #region "Internal methods"

        #region "Security"

        /// <summary>
        /// Determines whether given user has the given permission for the project.
        /// </summary>
        /// <param name="projectId">Project ID</param>
        /// <param name="permissionName">Name of permission(s), use semicolon ";" to separate multiple permissions and comma "," to perform logical or - separated items e.g.: "Read;Delete"</param>
        /// <param name="currentUser">The current user</param>
        protected virtual bool IsAuthorizedPerProjectInternal(int projectId, string permissionName, CurrentUserInfo currentUser)
        {
            // A null user, a non-positive ID, an empty permission name or a missing project all
            // end in the false at the bottom.
            if ((currentUser != null) && (projectId > 0) && !String.IsNullOrEmpty(permissionName))
            {
                ProjectInfo project = GetProjectInfo(projectId);
                if (project != null)
                {
                    // Global admin or project author is all-mighty
                    if (currentUser.IsGlobalAdministrator || (project.ProjectOwner == currentUser.UserID))
                    {
                        return true;
                    }

                    // Group admin for group-based resources is all-mighty
                    if (project.ProjectGroupID > 0 && currentUser.IsGroupAdministrator(project.ProjectGroupID))
                    {
                        return true;
                    }

                    // Detect current permission level
                    SecurityAccessEnum projectLevel = SecurityAccessEnum.Nobody;
                    // Unknown permission names leave the level at Nobody, which denies unless one
                    // of the admin checks below grants access.
                    switch (permissionName)
                    {
                        case "AccessToProject":
                            projectLevel = project.AllowRead;
                            break;
                        case "Create":
                            projectLevel = project.AllowCreate;
                            break;
                        case "Modify":
                            projectLevel = project.AllowModify;
                            break;
                        case "Delete":
                            projectLevel = project.AllowDelete;
                            break;
                    }

                    // In case the permission is not allowed for all users or authenticated users detect if user is authorized globally
                    if ((projectLevel != SecurityAccessEnum.AllUsers) && (projectLevel != SecurityAccessEnum.AuthenticatedUsers))
                    {
                        // Resource-wide Manage grants access only when the project is not open to
                        // everyone or to authenticated users; ungrouped projects use the project
                        // management resource and group projects use the groups resource.
                        if (project.ProjectGroupID == 0)
                        {
                            if (currentUser.IsAuthorizedPerResource("CMS.ProjectManagement", "Manage"))
                            {
                                return true;
                            }
                        }
                        else if (currentUser.IsAuthorizedPerResource("CMS.Groups", "Manage"))
                        {
                            return true;
                        }
                    }

                    // Check permissions per project
                    switch (projectLevel)
                    {
                        #region "Allowed/Denied"

                        // Denied
                        case SecurityAccessEnum.Nobody:
                            return false;

                        // Allowed
                        case SecurityAccessEnum.AllUsers:
                            return true;

                        #endregion


                        #region "Authenticated users"

                        case SecurityAccessEnum.AuthenticatedUsers:
                            return !currentUser.IsPublic();

                        #endregion


                        #region "Authorized users"

                        // Check user's project roles and project owner
                        case SecurityAccessEnum.AuthorizedRoles:
                            // Check group membership
                            if (project.ProjectGroupID > 0)
                            {
                                if (!currentUser.IsGroupMember(project.ProjectGroupID))
                                {
                                    return false;
                                }
                            }

                            // Check project roles
                            return IsRoleAuthorizedPerProjectInternal(projectId, permissionName, currentUser, project.ProjectSiteID);

                        #endregion


                        #region "Group members"

                        case SecurityAccessEnum.GroupMembers:
                            // A GroupMembers level on a project without a group passes group ID 0
                            // to the member check.
                            return currentUser.IsGroupMember(project.ProjectGroupID);

                        #endregion
                    }
                }
            }
            // Default deny.
            return false;
        }


        /// <summary>
        /// Gets and bulk updates existing records in database in case of user is not project admin or user - permission table is extended with data from database.
        /// </summary>
        /// <param name="projectId">Project ID</param>
        /// <param name="permissionName">Name of permission(s), use semicolon ";" to separate multiple permissions - separated items e.g.: "Read;Delete"</param>
        /// <param name="userInfo">User info object</param>
        /// <param name="siteId">The id of the site where the project resides.</param>
        protected virtual bool IsRoleAuthorizedPerProjectInternal(int projectId, string permissionName, UserInfo userInfo, int siteId)
        {
            // Role permissions for one user and project are cached in the request stock as a table
            // keyed by project ID, whose values are tables of the granted permission names.
            Hashtable projectIdsPermissionTable = null;
            string permissionCode = GetProjectPermissionCode(projectId, userInfo.UserID);

            // Get project permission hashtable from request stock
            projectIdsPermissionTable = (Hashtable)RequestStockHelper.GetItem(permissionCode);
            // Hashtable is not in request stock or permission for given project is not confirmed
            if ((projectIdsPermissionTable == null) || (projectIdsPermissionTable[projectId] == null))
            {
                QueryDataParameters parameters = new QueryDataParameters();

                parameters.Add("@SiteID", siteId);
                parameters.Add("@UserID", userInfo.UserID);
                parameters.Add("@ProjectID", projectId);
                // Role memberships are compared against the current local time, so expired
                // memberships are excluded.
                parameters.Add("@ValidTo", DateTime.Now);

                // Generic roles are written into the query as a quoted, comma-separated list; for
                // example roles A and B give 'A','B'.
                var roles = userInfo.GetGenericRoles();
                String genericRolesValuesString = null;
                if (roles.Count > 0)
                {
                    foreach (string role in roles)
                    {
                        genericRolesValuesString += "'" + role + "',";
                    }
                    genericRolesValuesString = genericRolesValuesString.TrimEnd(new char[] { ',' });
                }
                // With no generic roles the list becomes '' so the IN clause stays syntactically
                // valid.
                if (genericRolesValuesString == null)
                {
                    genericRolesValuesString = "''";
                }
                parameters.AddMacro("##GENERICROLES##", genericRolesValuesString, false);

                // Exec query and get data
                DataSet ds = ConnectionHelper.ExecuteQuery("pm.project.isauthorizedperproject", parameters);
                // Each returned row grants one permission name; duplicate names collapse into one
                // key.
                if (!DataHelper.DataSourceIsEmpty(ds))
                {
                    Hashtable currentProjectIdPermissions = new Hashtable();
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        currentProjectIdPermissions[dr["PermissionName"].ToString()] = true;
                    }

                    // Update OR insert permissionTable object
                    // Ensure valid hashtable entry
                    if (projectIdsPermissionTable == null)
                    {
                        projectIdsPermissionTable = new Hashtable();
                    }

                    projectIdsPermissionTable[projectId] = currentProjectIdPermissions;
                }

                // Save the data
                if ((projectIdsPermissionTable != null) && (projectIdsPermissionTable.Count > 0))
                {
                    RequestStockHelper.Add(permissionCode, projectIdsPermissionTable);
                }
                else
                {
                    return false;
                }
            }

            // Confirm permission for project
            if ((projectIdsPermissionTable != null) && (projectIdsPermissionTable.Count > 0))
            {
                Hashtable permissions = projectIdsPermissionTable[projectId] as Hashtable;
                if ((permissions != null) && (permissions.Count > 0))
                {
                    // The match is on the exact permission name.
                    if (permissions.Contains(permissionName))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Combines the security where condition considering the user and site.
        /// </summary>
        /// <param name="permission">The current permission - required to be allowed</param>
        /// <param name="where">The where condition</param>
        /// <param name="currentUser">The current user</param>
        /// <param name="siteName">The site name</param>
        protected virtual string CombineSecurityWhereConditionInternal(string permission, string where, CurrentUserInfo currentUser, string siteName)
        {
            // No user given
            if (currentUser == null)
            {
                // Without a user the filter matches no rows.
                return "(1=2)";
            }

            // Anonymous visitors see only projects whose access value is below 1000, the all-users
            // band.
            if (!AuthenticationHelper.IsAuthenticated())
            {
                // Public user, allow only global project for all users
                where = SqlHelper.AddWhereCondition(where, "(ProjectAccess < 1000)");
            }
            else
            {
                // Administrator is all-mighty
                if (currentUser.IsGlobalAdministrator)
                {
                    // Global administrators get the caller's filter unchanged, with no site
                    // restriction even when a site name is given.
                    return where;
                }

                // Access bands: below 1000 all users, 1000 to 1999 authenticated, 2000 to 2999
                // authorized roles, 3000 to 3999 group members. Admin roles, role bindings and
                // ownership are ORed on top of these. Member status 0 or 3 counts as membership,
                // and the query expects an @Now parameter from the caller.
                string complex = @"
                -- All users
                (ProjectAccess < 1000)
                OR
                -- Project management admin
                (ProjectGroupID IS NULL AND ((
                SELECT Count(RoleID) FROM CMS_RolePermission 
                WHERE
                -- Permission 
                PermissionID IN (SELECT PermissionID FROM CMS_Permission WHERE PermissionName = N'Manage' AND ResourceID = (SELECT ResourceID FROM CMS_Resource WHERE ResourceName = N'CMS.ProjectManagement'))
                AND
                -- Role
                RoleID IN (
                SELECT RoleID FROM View_CMS_UserRoleMembershipRole WHERE (ValidTo IS NULL OR ValidTo > @Now) AND UserID = " + currentUser.UserID + @" AND (SiteID IS NULL OR SiteID = ProjectSiteID))
                )>0))
                OR
                -- Community admin
                (ProjectGroupID IS NOT NULL AND ((
                SELECT Count(RoleID) FROM CMS_RolePermission 
                WHERE
                -- Permission 
                PermissionID IN (SELECT PermissionID FROM CMS_Permission WHERE PermissionName = N'Manage' AND ResourceID = (SELECT ResourceID FROM CMS_Resource WHERE ResourceName = N'CMS.Groups'))
                AND
                -- Role
                RoleID IN (
                SELECT RoleID FROM View_CMS_UserRoleMembershipRole WHERE (ValidTo IS NULL OR ValidTo > @Now) AND UserID = " + currentUser.UserID + @" AND (SiteID IS NULL OR SiteID = ProjectSiteID))
                )>0))

                OR
                -- Authenticated
                ((ProjectAccess >= 1000)AND(ProjectAccess < 2000))
                OR
                -- Group members
                (
                (ProjectAccess >= 3000)
                AND(ProjectAccess < 4000)
                AND(ProjectGroupID IN (SELECT GroupID FROM Community_Group WHERE GroupID IN(SELECT MemberGroupID FROM Community_GroupMember WHERE (MemberUserID = " + currentUser.UserID + @")AND(MemberStatus = 0 OR MemberStatus = 3))))
                )
                -- Authorized roles
                OR 
                (
                (ProjectAccess >= 2000 AND ProjectAccess < 3000) AND 
                ((SELECT Count(RoleID) 
                FROM 
                (SELECT ProjectID as RoleProjectID , RoleID, PermissionID FROM PM_ProjectRolePermission) as PM_ProjectRolePermission 
                WHERE PM_ProjectRolePermission.RoleProjectID = ProjectID 
                AND 
                PermissionID = (SELECT TOP 1 PermissionID FROM CMS_Permission, CMS_Resource WHERE PermissionName = N'" + SqlHelper.GetSafeQueryString(permission, false) + @"' AND ResourceName = N'CMS.ProjectManagement') 
                AND 
                RoleID 
                IN 
                (SELECT RoleID FROM CMS_Role WHERE 
                -- Non group roles                
                (RoleGroupID IS NULL AND RoleID IN (SELECT RoleID FROM View_CMS_UserRoleMembershipRole WHERE (ValidTo IS NULL OR ValidTo > @Now) AND UserID = " + currentUser.UserID + @"))
                OR 
                -- Group roles
                (RoleGroupID IS NOT NULL AND RoleGroupID IN (SELECT GroupID FROM Community_Group WHERE GroupID IN(SELECT MemberGroupID FROM Community_GroupMember WHERE (MemberUserID = " + currentUser.UserID + @")AND(MemberStatus = 0 OR MemberStatus = 3)))) 
                AND 
                RoleID IN (SELECT RoleID FROM View_CMS_UserRoleMembershipRole WHERE (ValidTo IS NULL OR ValidTo > @Now) AND UserID = " + currentUser.UserID + @"))) > 0)
                -- Authorized roles vs Project owner
                OR
                (
                -- Non group project owner
                (ProjectGroupID IS NULL AND ProjectOwner = " + currentUser.UserID + @")
                OR
                -- Group project owner
                (ProjectGroupID IS NOT NULL AND ProjectOwner = " + currentUser.UserID + @" AND(ProjectGroupID IN (SELECT GroupID FROM Community_Group WHERE GroupID IN(SELECT MemberGroupID FROM Community_GroupMember WHERE (MemberUserID = " + currentUser.UserID + @")AND(MemberStatus = 0 OR MemberStatus = 3)))))
                )
                )";

                // An empty or unknown site name leaves the filter spanning all sites.
                if (!string.IsNullOrEmpty(siteName))
                {
                    // Get site
                    var site = SiteInfoProvider.GetSiteInfo(siteName);
                    if (site != null)
                    {
                        complex = @"(ProjectSiteID = " + site.SiteID + @" AND (" + complex + "))";
                    }
                }

                where = SqlHelper.AddWhereCondition(where, complex);

            }

            return where;
        }

        #endregion


        /// <summary>
        /// Returns project with specified ID.
        /// </summary>
        /// <param name="projectId">Project ID</param>
        protected virtual ProjectInfo GetProjectInfoInternal(int projectId)
        {
            // The second argument allows the lookup to run through the provider's ID hashtable.
            return GetInfoById(projectId, true);
        }
        

        /// <summary>
        /// Returns project with specified name and connected to given site and optionally group.
        /// </summary>
        /// <param name="projectName">Project name</param>
        /// <param name="siteId">Site id. filter</param>
        /// <param name="groupId">Group id. filter</param>
        protected virtual ProjectInfo GetProjectInfoInternal(string projectName, int siteId, int groupId)
        {
            // Resolves the name within the given site and group.
            return GetInfoByCodeName(projectName, siteId, groupId);
        }


        /// <summary>
        /// Returns a dataset of projects matching specified parameters.
        /// </summary>
        /// <returns>Returns a dataset of projects matching specified parameters.</returns>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY condition</param>
        /// <param name="topN">Returns only the top N items.</param>
        /// <param name="columns">A list of the columns you wish to receive. If empty or null, all the columns will be retrieved. If you must provide a list, use a comma as the separator, e.g.: ProjectName, ProjectUrl, ProjectNodeID, ...</param>
        protected virtual InfoDataSet<ProjectInfo> GetProjectsInternal(string where, string orderBy, int topN, string columns)
        {
            return GetData(null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns project progress (0 - 100).
        /// </summary>
        /// <param name="projectId">Project ID</param>        
        protected virtual int GetProjectProgressInternal(int projectId)
        {
            int progress = 0;

            // The ID is an int, so concatenating it into the filter cannot change the query's
            // shape.
            string dataWhere = "ProjectID = " + projectId;

            // Get the data
            DataSet ds = ConnectionHelper.ExecuteQuery("PM.Project.selectalljoined", null, dataWhere);
            // Check result set
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Return progress integer value
                progress = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["ProjectProgress"], 0);
            }
            return progress;
        }


        /// <summary>
        /// Gets the project joined view data.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        protected virtual DataSet GetJoinedViewDataInternal(int projectId)
        {
            return ConnectionHelper.ExecuteQuery("PM.Project.selectalljoined", null, "ProjectID = " + projectId);
        }


        /// <summary>
        /// Sets (updates or inserts) specified project.
        /// </summary>
        /// <param name="projectObj">Project to set</param>
        protected virtual void SetProjectInfoInternal(ProjectInfo projectObj)
        {
            SetInfo(projectObj);
        }


        /// <summary>
        /// Deletes specified project.
        /// </summary>
        /// <param name="projectObj">Project object</param>
        protected virtual void DeleteProjectInfoInternal(ProjectInfo projectObj)
        {
            DeleteInfo(projectObj);
        }


        /// <summary>
        /// Resets project orderby column.
        /// </summary>
        /// <param name="projectId">Project id.</param>
        protected virtual void ResetProjectOrderInternal(int projectId)
        {
            // Non-positive IDs are ignored without any query.
            if (projectId > 0)
            {
                QueryDataParameters parameters = new QueryDataParameters();
                parameters.Add("@ProjectID", projectId);

                ConnectionHelper.ExecuteQuery("PM.Project.ResetProjectOrder", parameters);
            }
        }

        #endregion


        #region "Internal methods"

        /// <summary>
        /// Updates data according to the specified settings.
        /// </summary>
        /// <param name="updateExpression">Update settings</param>
        /// <param name="where">Where condition</param>
        /// <param name="parameters">Parameters</param>
        internal static void UpdateData(string updateExpression, string where, QueryDataParameters parameters)
        {
            // Note that the where and parameters arguments are given to the base method in the
            // opposite order to this signature.
            ProviderObject.UpdateData(updateExpression, parameters, where);
        }

        #endregion


        #region "Private methods"

        /// <summary>
        /// Returns the request stock key of the project permission table for the given user.
        /// </summary>
        /// <param name="projectId">Project ID</param>
        /// <param name="userId">User ID</param>
        private static string GetProjectPermissionCode(int projectId, int userId)
        {
            // The key includes the user ID, so cached permissions are never shared between users
            // in one request; for example user 5 and project 12 give "ProjectPermission_5_12".
            return "ProjectPermission_" + userId + "_" + projectId;
        }


        /// <summary>
        /// Returns the key of the project name with the given site and group.
        /// </summary>
        /// <param name="projectName">Project name</param>
        /// <param name="siteId">Site ID</param>
        /// <param name="groupId">Group ID</param>
        private static string GetProjectNameCode(string projectName, int siteId, int groupId)
        {
            // For example project "web" on site 1 with no group gives "web_1_0".
            return projectName + "_" + siteId + "_" + groupId;
        }

        #endregion
    }
}
