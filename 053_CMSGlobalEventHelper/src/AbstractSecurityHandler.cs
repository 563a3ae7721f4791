using System.Data;

namespace CMS.GlobalEventHelper
{
    /// <summary>
    /// Custom security event handling base class.
    /// </summary>
    public abstract class AbstractSecurityHandler
    {
        /// <summary>
        /// Occurs when user attempts to log in.
        /// </summary>
        /// <param name="userInfo">UserInfo object.</param>
        /// <param name="username">Username.</param>
        /// <param name="password">User password.</param>
        public virtual object OnAuthentication(object userInfo, string username, string password)
        {
            // The default hands back the same user object it received, so sign-in proceeds as the
            // caller already decided. An override can return a different object; what the caller
            // does with null or a different user is decided by the calling code.
            return userInfo;
        }

        /// <summary>
        /// Occurs when user attempts to perform resource/permission specific operation.
        /// </summary>
        /// <param name="userInfo">UserInfo object.</param>
        /// <param name="resourceName">Resource name.</param>
        /// <param name="permissionName">Permission name.</param>
        /// <param name="authorized">Authorization status.</param>
        public virtual bool OnResourceAuthorization(object userInfo, string resourceName, string permissionName, bool authorized)
        {
            // The incoming decision is returned untouched, so a subclass that overrides nothing
            // never widens or narrows access. An override that ignores this argument replaces the
            // caller's result entirely.
            return authorized;
        }

        /// <summary>
        /// Occurs when user attempts to perform resource/UI element specific operation.
        /// </summary>
        /// <param name="userInfo">UserInfo object.</param>
        /// <param name="resourceName">Resource name.</param>
        /// <param name="elementName">Element name.</param>
        /// <param name="authorized">Authorization status.</param>
        public virtual bool OnUIElementAuthorization(object userInfo, string resourceName, string elementName, bool authorized)
        {
            // Same pass-through rule as resource authorization: the default keeps the caller's
            // decision as it was.
            return authorized;
        }

        /// <summary>
        /// Occurs when user attempts to perform class name specific operation.
        /// </summary>
        /// <param name="userInfo">UserInfo object.</param>
        /// <param name="className">Class name.</param>
        /// <param name="permissionName">Permission name.</param>
        /// <param name="authorized">Authorization status.</param>
        public virtual bool OnClassNameAuthorization(object userInfo, string className, string permissionName, bool authorized)
        {
            // Same pass-through rule: without an override the caller's decision is kept.
            return authorized;
        }

        /// <summary>
        /// Occurs when user attempts to perform permission specific operation on specific TreeNode object.
        /// </summary>
        /// <param name="userInfo">UserInfo object.</param>
        /// <param name="node">TreeNode object.</param>
        /// <param name="permissionName">Permission name.</param>
        /// <param name="authorizationResult">Authorization result.</param>
        public virtual object OnTreeNodeAuthorization(object userInfo, object node, string permissionName, object authorizationResult)
        {
            // The result object is passed back as received, so the default neither changes nor
            // replaces the tree node authorization outcome.
            return authorizationResult;
        }

        /// <summary>
        /// Occurs when user attempts to perform resource specific operation.
        /// </summary>
        public virtual bool OnResourceAuthorization(object userInfo, string resourceName, bool authorized)
        {
            return authorized;
        }

        /// <summary>
        /// Occurs when user attempts to perform class name specific operation.
        /// </summary>
        public virtual bool OnClassNameAuthorization(object userInfo, string className, bool authorized)
        {
            return authorized;
        }

        /// <summary>
        /// Occurs when user attempts to perform operation on the tree node with the given ID.
        /// </summary>
        public virtual bool OnTreeNodeAuthorization(object userInfo, int nodeId, bool authorized)
        {
            return authorized;
        }

        /// <summary>
        /// Occurs when table data source is filtered based on object permissions.
        /// </summary>
        /// <param name="userInfo">UserInfo object.</param>
        /// <param name="ds">Filtered data source.</param>
        /// <param name="permissionName">Requested permission.</param>
        public virtual void OnFilterDataSetByPermissions(object userInfo, DataSet ds, string permissionName)
        {
        }
    }
}
