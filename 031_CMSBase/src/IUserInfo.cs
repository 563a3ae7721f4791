namespace CMS.Base
{
    /// <summary>
    /// User whose permissions are checked.
    /// </summary>
    public interface IUserInfo
    {
        /// <summary>
        /// Returns true if the user has the permission of the resource (module) on the site.
        /// </summary>
        /// <param name="resourceName">Resource (module) name</param>
        /// <param name="permissionName">Permission name</param>
        /// <param name="siteName">Site name, null for global</param>
        /// <param name="exceptionOnFailure">Throw instead of returning false</param>
        bool IsAuthorizedPerResource(string resourceName, string permissionName, string siteName, bool exceptionOnFailure);


        /// <summary>
        /// True if the user is a global administrator.
        /// </summary>
        bool UserIsGlobalAdministrator { get; }
    }
}
