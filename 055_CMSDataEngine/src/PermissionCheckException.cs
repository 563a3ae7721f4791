using System;

namespace CMS.DataEngine
{
    /// <summary>
    /// Thrown when a user lacks the permission an action on an object needs.
    /// </summary>
    [Serializable]
    public class PermissionCheckException : Exception
    {
        /// <summary>
        /// Creates the exception for the permission of the module on the site.
        /// </summary>
        /// <param name="moduleName">Module (resource) name</param>
        /// <param name="permissionName">Permission name</param>
        /// <param name="siteName">Site name, null for global</param>
        public PermissionCheckException(string moduleName, string permissionName, string siteName)
            : base(string.Format("Permission '{0}' of module '{1}' is missing{2}.", permissionName, moduleName, string.IsNullOrEmpty(siteName) ? "" : " on site '" + siteName + "'"))
        {
        }
    }
}
