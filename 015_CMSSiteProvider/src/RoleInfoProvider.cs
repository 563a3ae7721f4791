using System.Data;

using CMS.DataEngine;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Reads and saves the roles.
    /// </summary>
    public class RoleInfoProvider : AbstractInfoProvider<RoleInfo, RoleInfoProvider>
    {
        /// <summary>
        /// Rows of the roles matching the where condition, in the order given (both optional).
        /// </summary>
        public static DataSet GetRoles(string where, string orderBy)
        {
            return ConnectionHelper.ExecuteQuery("cms.role.selectall", null, where, orderBy, -1, null);
        }


        /// <summary>
        /// Rows of the roles matching the where condition with its parameters.
        /// </summary>
        internal static DataSet GetRoles(object[,] parameters, string where)
        {
            return ConnectionHelper.ExecuteQuery("cms.role.selectall", parameters, where);
        }


        /// <summary>
        /// The role with the ID, or null.
        /// </summary>
        public static RoleInfo GetRoleInfo(int roleId)
        {
            return ProviderObject.GetInfoById(roleId);
        }


        /// <summary>
        /// Inserts or updates the role.
        /// </summary>
        public static void SetRoleInfo(RoleInfo role)
        {
            ProviderObject.SetInfo(role);
        }
    }
}
