using System;

using CMS.Helpers;
using CMS.DataEngine;
using CMS.SettingsProvider;
using CMS.Membership;
using CMS.Modules;
using CMS.SiteProvider;

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Class providing ProjectRolePermissionInfo management.
    /// </summary>
    public class ProjectRolePermissionInfoProvider : AbstractInfoProvider<ProjectRolePermissionInfo, ProjectRolePermissionInfoProvider>
    {
        #region "Public methods"

        /// <summary>
        /// Gets the Project - Role - Permission relationships by using the expression parameters received.
        /// </summary>
        /// <param name="where">Where condition.</param>
        /// <param name="orderBy">Order by expression.</param>
        /// <param name="topN">Top N.</param>
        /// <param name="columns">Columns to retrieve.</param>
        public static InfoDataSet<ProjectRolePermissionInfo> GetRelationships(string where, string orderBy, int topN, string columns)
        {
            return ProviderObject.GetRelationshipsInternal(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Gets the Project - Role - Permission relationships matching the where condition.
        /// </summary>
        /// <param name="where">Where condition.</param>
        public static InfoDataSet<ProjectRolePermissionInfo> GetRelationships(string where)
        {
            return GetRelationships(where, null, 0, null);
        }


        /// <summary>
        /// Returns the ProjectRolePermissionInfo structure for the specified projectRolePermission
        /// </summary>
        /// <param name="projectId">Project ID</param>
        /// <param name="roleId">Role ID</param>
        /// <param name="permissionId">ProjectRolePermission ID</param>
        public static ProjectRolePermissionInfo GetProjectRolePermissionInfo(int projectId, int roleId, int permissionId)
        {
            return ProviderObject.GetProjectRolePermissionInfoInternal(projectId, roleId, permissionId);
        }


        /// <summary>
        /// Sets (updates or inserts) specified projectRolePermission
        /// </summary>
        /// <param name="projectrolepermission">ProjectRolePermission to set</param>
        public static void SetProjectRolePermissionInfo(ProjectRolePermissionInfo projectrolepermission)
        {
            ProviderObject.SetProjectRolePermissionInfoInternal(projectrolepermission);
        }


        /// <summary>
        /// Deletes specified projectRolePermission
        /// </summary>
        /// <param name="infoObj">ProjectRolePermission object</param>
        public static void DeleteProjectRolePermissionInfo(ProjectRolePermissionInfo infoObj)
        {
            ProviderObject.DeleteProjectRolePermissionInfoInternal(infoObj);
        }


        /// <summary>
        /// Removes the object with the specified ID from the system.
        /// </summary>
        /// <param name="projectId">ProjectID to be removed from the relationship</param>
        /// <param name="roleId">RoleID to be removed from the relationship</param>
        /// <param name="permissionId">PermissionID to be removed from the relationship</param>
        public static void RemoveRelationship(int projectId, int roleId, int permissionId)
        {
            // If the binding does not exist the null is passed on, and the delete does nothing.
            ProjectRolePermissionInfo infoObj = null;

            // Get the object
            infoObj = GetProjectRolePermissionInfo(projectId, roleId, permissionId);

            // Delete the object
            DeleteProjectRolePermissionInfo(infoObj);
        }

        /// <summary>
        /// Removes the structure relationship.
        /// </summary>
        /// <param name="project">Project</param>
        /// <param name="role">Role</param>
        /// <param name="permission">Permission</param>
        public static void RemoveRelationship(ProjectInfo project, RoleInfo role, PermissionNameInfo permission)
        {
            // Any null argument makes this a no-op.
            if ((project != null) && (role != null) && (permission != null))
            {
                RemoveRelationship(project.ProjectID, role.RoleID, permission.PermissionId);
            }
        }


        /// <summary>
        /// Adds binding between a project and the permission, on the role. 
        /// </summary>
        /// <param name="projectId">ProjectID to add to the relationship</param>
        /// <param name="roleId">RoleID to add to the relationship</param>
        /// <param name="permissionId">PermissionID to add to the relationship</param>
        public static void AddRelationship(int projectId, int roleId, int permissionId)
        {
            // Create new object
            ProjectRolePermissionInfo infoObj = new ProjectRolePermissionInfo();
            // All three IDs must be positive or the save throws.
            infoObj.ProjectID = projectId;
            infoObj.RoleID = roleId;
            infoObj.PermissionID = permissionId;
            SetProjectRolePermissionInfo(infoObj);
        }

        /// <summary>
        /// Adds binding between a project and the role with permission.
        /// </summary>
        /// <param name="project">Project</param>
        /// <param name="role">Role</param>
        /// <param name="permission">Permission</param>
        public static void AddRelationship(ProjectInfo project, RoleInfo role, PermissionNameInfo permission)
        {
            // Any null argument makes this a no-op rather than throwing.
            if ((project != null) && (role != null) && (permission != null))
            {
                AddRelationship(project.ProjectID, role.RoleID, permission.PermissionId);
            }
        }


        /// <summary>
        /// Determines whether the relationship between the project and the permission with the role, exists.
        /// </summary>
        /// <param name="projectId">ProjectID of the relationship.</param>
        /// <param name="roleId">RoleID of the relationship.</param>
        /// <param name="permissionId">PermissionID of the relationship.</param>
        public static bool RelationshipExists(int projectId, int roleId, int permissionId)
        {
            // Queries the database on each call, with no caching.
            return (GetProjectRolePermissionInfo(projectId, roleId, permissionId) != null);
        }

        #endregion


        #region "Internal methods"

        /// <summary>
        /// Gets the Project - Role - Permission relationships by using the expression parameters received.
        /// </summary>
        /// <param name="where">Where condition.</param>
        /// <param name="orderBy">Order by expression.</param>
        /// <param name="topN">Top N.</param>
        /// <param name="columns">Columns to retrieve.</param>
        protected virtual InfoDataSet<ProjectRolePermissionInfo> GetRelationshipsInternal(string where, string orderBy, int topN, string columns)
        {
            return GetData(null, where, orderBy, topN, columns);
        }

        /// <summary>
        /// Returns the ProjectRolePermissionInfo structure for the specified projectRolePermission.
        /// </summary>
        /// <param name="projectId">Project ID</param>
        /// <param name="roleId">Role ID</param>
        /// <param name="permissionId">ProjectRolePermission ID</param>
        protected virtual ProjectRolePermissionInfo GetProjectRolePermissionInfoInternal(int projectId, int roleId, int permissionId)
        {
            // All values are ints, so the concatenated filter stays numeric.
            string where = "ProjectID = " + projectId + " AND RoleID = " + roleId + " AND PermissionID = " + permissionId;
            return GetInfo(where);

        }


        /// <summary>
        /// Sets (updates or inserts) specified projectRolePermission.
        /// </summary>
        /// <param name="projectrolepermission">ProjectRolePermission to set</param>
        protected virtual void SetProjectRolePermissionInfoInternal(ProjectRolePermissionInfo projectrolepermission)
        {
            if (projectrolepermission != null)
            {
                // Check IDs for existing object
                if ((projectrolepermission.ProjectID <= 0) || (projectrolepermission.RoleID <= 0) || (projectrolepermission.PermissionID <= 0))
                {
                    // A binding is identified only by all three IDs, so zero or negative values
                    // cannot form a valid row.
                    throw new Exception("[ProjectRolePermissionInfoProvider.SetProjectRolePermissionInfo]: Object IDs not set.");
                }


                // Check existing item
                ProjectRolePermissionInfo oldObjInfo = GetProjectRolePermissionInfoInternal(projectrolepermission.ProjectID, projectrolepermission.RoleID, projectrolepermission.PermissionID);
                // Saving an existing binding again does not insert a duplicate row.
                if (oldObjInfo != null)
                {
                    // Already exists, do not insert
                    return;
                }


                // Save binding to db
                projectrolepermission.Generalized.InsertData(); 
            }
            else
            {
                // A null argument throws here, unlike the delete, which ignores null.
                throw new Exception("[ProjectRolePermissionInfoProvider.SetProjectRolePermissionInfo]: No ProjectRolePermissionInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified projectRolePermission.
        /// </summary>
        /// <param name="infoObj">ProjectRolePermission object</param>
        protected virtual void DeleteProjectRolePermissionInfoInternal(ProjectRolePermissionInfo infoObj)
        {
            // Init object ID variables
            int projectId = 0;
            int roleId = 0;
            int permissionId = 0;
            // A null object or any non-positive ID is silently ignored.
            if (infoObj != null)
            {
                // IDs already set
                projectId = infoObj.ProjectID;
                roleId = infoObj.RoleID;
                permissionId = infoObj.PermissionID;
                // Check IDs for existing object
                if ((projectId > 0) && (roleId > 0) && (permissionId > 0))
                {
                    // Delete relationship
                    QueryDataParameters parameters = new QueryDataParameters();
                    parameters.Add("@ProjectID", projectId);
                    parameters.Add("@RoleID", roleId);
                    parameters.Add("@PermissionID", permissionId);

                    ConnectionHelper.ExecuteQuery("PM.ProjectRolePermission.Delete", parameters);
                }
            }
        }

        #endregion
    }
}
