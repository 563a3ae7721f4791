using CMS.DataEngine;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Reads and saves the permissions of resources and classes.
    /// </summary>
    public class PermissionNameInfoProvider : AbstractInfoProvider<PermissionNameInfo, PermissionNameInfoProvider>
    {
        /// <summary>
        /// The permission of the resource (when resourceName is given) or of the class, or null.
        /// </summary>
        public static PermissionNameInfo GetPermissionNameInfo(string permissionName, string resourceName, string className)
        {
            if (!string.IsNullOrEmpty(resourceName))
            {
                ResourceInfo resource = ResourceInfoProvider.GetResourceInfo(resourceName);
                return (resource == null) ? null : ProviderObject.GetObjectQuery().WhereEquals("PermissionName", permissionName).WhereEquals("ResourceID", resource.ResourceId).TopN(1);
            }

            if (string.IsNullOrEmpty(className))
            {
                return null;
            }
            var classes = ConnectionHelper.ExecuteQuery("cms.class.selectall", new object[,] { { "@ClassName", className, null } }, "ClassName = @ClassName");
            if (classes.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            return ProviderObject.GetObjectQuery().WhereEquals("PermissionName", permissionName).WhereEquals("ClassID", classes.Tables[0].Rows[0]["ClassID"]).TopN(1);
        }


        /// <summary>
        /// Inserts or updates the permission.
        /// </summary>
        public static void SetPermissionInfo(PermissionNameInfo permission)
        {
            ProviderObject.SetInfo(permission);
        }
    }
}
