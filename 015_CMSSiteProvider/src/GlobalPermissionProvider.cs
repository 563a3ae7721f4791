using System.Data;

using CMS.DataEngine;
using CMS.GlobalEventHelper;
using CMS.GlobalHelper;
using CMS.LicenseProvider;
using CMS.SettingsProvider;

using UrlHelper = CMS.GlobalHelper.URLHelper;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Class providing GlobalPermissionInfo management.
    /// </summary>
    public static class GlobalPermissionProvider
    {
        /// <summary>
        /// Sets the selected permission to the given role. 
        /// </summary>
        /// <param name="roleID">GlobalRole ID</param>
        /// <param name="permissionID">GlobalPermission ID</param>
        public static void SetRolePermission(int roleID, int permissionID)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            // Same two-row layout as used for the other permission queries: name in column 0,
            // value in column 1.
            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@RoleID";
            parameters[0, 1] = roleID;
            parameters[1, 0] = "@PermissionID";
            parameters[1, 1] = permissionID;
            // Insert the item using the query
            cn.ExecuteQuery("cms.permission.allowpermission", parameters);
        }


        /// <summary>
        /// Removes the selected permission from the given role. 
        /// </summary>
        /// <param name="roleID">GlobalRole ID</param>
        /// <param name="permissionID">GlobalPermission ID</param>
        public static void RemoveRolePermission(int roleID, int permissionID)
        {
            // Check domain
            string domain = UrlHelper.GetCurrentDomain();
            // The licence check runs only when a current domain is known; with an empty domain the
            // permission is removed without any feature request, and it runs before the connection
            // is opened so a failed request stops the removal.
            if (DataHelper.GetNotEmpty(domain, string.Empty) != string.Empty)
            {
                // Check license
                LicenseHelper.RequestFeature(domain, FeatureEnum.MultipleDomains);
            }

            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Each row holds a parameter name in column 0 and its value in column 1; column 2 is
            // left unset. Both parameter names must match those of the named query.
            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@RoleID";
            parameters[0, 1] = roleID;
            parameters[1, 0] = "@PermissionID";
            parameters[1, 1] = permissionID;
            // Remove the item using the query
            cn.ExecuteQuery("cms.permission.denypermission", parameters);
        }


        /// <summary>
        /// Returns TRUE if the given role is authorized for the permission. 
        /// </summary>
        /// <param name="roleID">GlobalRole ID</param>
        /// <param name="permissionID">GlobalPermission ID</param>
        public static bool IsRoleAuthorized(int roleID, int permissionID)
        {
            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@RoleID";
            parameters[0, 1] = roleID;
            parameters[1, 0] = "@PermissionID";
            parameters[1, 1] = permissionID;

            GeneralConnection cn = ConnectionHelper.GetConnection();
            DataSet ds = cn.ExecuteQuery("cms.permission.isPermissionToRole", parameters);

            // Return whether the permission is assigned to the role
            if (DataHelper.DataSourceIsEmpty(ds))
            {
                // An empty or missing result set means no row links this role to the permission.
                return false;
            }

            // Any returned row counts as authorized; the row's content is not inspected.
            return true;
        }
    }
}
