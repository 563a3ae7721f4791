using System;

using CMS.GlobalHelper;
using CMS.SiteProvider;

namespace CMS.DocumentEngine
{
    /// <summary>
    /// Permission checks on documents. A global administrator may do anything; any other user
    /// needs the permission of the same name (Read, Modify, Create, ...) of the resource
    /// CMS.Content, or of the document's class, on the document's site. With the user's allowed
    /// cultures checked, changes in a culture the user may not work with are denied. Permissions
    /// set on single nodes (node ACLs) are not part of this check.
    /// </summary>
    public static class DocumentSecurityHelper
    {
        private const string CONTENT_RESOURCE = "CMS.Content";


        /// <summary>
        /// Whether the user holds the permission on the node, in the culture (user's allowed cultures checked).
        /// </summary>
        public static AuthorizationResultEnum IsAuthorizedPerTreeNode(TreeNode node, NodePermissionsEnum permission, string culture, UserInfo userInfo)
        {
            return IsAuthorizedPerTreeNode(node, permission, culture, true, userInfo);
        }


        /// <summary>
        /// Whether the user holds the permission on the node of the current site with the given ID.
        /// </summary>
        public static AuthorizationResultEnum IsAuthorizedPerTreeNode(int nodeId, NodePermissionsEnum permission, string culture, UserInfo userInfo)
        {
            return IsAuthorizedPerTreeNode(GetNode(nodeId, null), permission, culture, true, userInfo);
        }


        /// <summary>
        /// Whether the user holds the permission on the node, in the culture.
        /// </summary>
        public static AuthorizationResultEnum IsAuthorizedPerTreeNode(TreeNode node, NodePermissionsEnum permission, string culture, bool checkUserAllowedCultures, UserInfo userInfo)
        {
            return Authorize(node, node?.NodeClassName, new[] { permission }, checkUserAllowedCultures, culture, userInfo);
        }


        /// <summary>
        /// Whether the user holds the permission on the document.
        /// </summary>
        public static AuthorizationResultEnum IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum permission, bool checkUserAllowedCultures, string culture, UserInfo userInfo)
        {
            return Authorize(node, node?.NodeClassName, new[] { permission }, checkUserAllowedCultures, culture, userInfo);
        }


        /// <summary>
        /// Whether the user holds the permission on the document of the class with the node ID (current site).
        /// </summary>
        public static AuthorizationResultEnum IsAuthorizedPerDocument(int nodeId, string className, NodePermissionsEnum permission, string culture, UserInfo userInfo)
        {
            return Authorize(GetNode(nodeId, className), className, new[] { permission }, true, culture, userInfo);
        }


        /// <summary>
        /// Whether the user holds all the permissions on the document.
        /// </summary>
        public static AuthorizationResultEnum IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum[] permissions, bool checkUserAllowedCultures, string culture, UserInfo userInfo)
        {
            return Authorize(node, node?.NodeClassName, permissions, checkUserAllowedCultures, culture, userInfo);
        }


        /// <summary>
        /// Whether the user may create a document of the class under the parent node of the current site.
        /// </summary>
        public static bool IsAuthorizedToCreateNewDocument(int parentNodeId, string documentClassName, string culture, UserInfo userInfo)
        {
            return IsAuthorizedToCreateNewDocument(GetNode(parentNodeId, null), documentClassName, culture, userInfo);
        }


        /// <summary>
        /// Whether the user may create a document of the class under the parent node: the Create
        /// permission of CMS.Content or of that class.
        /// </summary>
        public static bool IsAuthorizedToCreateNewDocument(TreeNode parentNode, string documentClassName, string culture, UserInfo userInfo)
        {
            return Authorize(parentNode, documentClassName, new[] { NodePermissionsEnum.Create }, true, culture, userInfo) == AuthorizationResultEnum.Allowed;
        }


        /// <summary>
        /// The node with the ID on the current site (the tree itself is not loaded).
        /// </summary>
        private static TreeNode GetNode(int nodeId, string className)
        {
            SiteInfo site = SiteInfoProvider.GetCurrentSite();
            return new TreeNode { NodeID = nodeId, NodeSiteID = (site != null) ? site.SiteID : 0, NodeClassName = className };
        }


        private static AuthorizationResultEnum Authorize(TreeNode node, string className, NodePermissionsEnum[] permissions, bool checkUserAllowedCultures, string culture, UserInfo userInfo)
        {
            if ((userInfo == null) || (permissions == null) || (permissions.Length == 0))
            {
                return AuthorizationResultEnum.Denied;
            }
            if (userInfo.IsGlobalAdministrator)
            {
                return AuthorizationResultEnum.Allowed;
            }

            string siteName = (node != null) ? SiteInfoProvider.GetSiteName(node.NodeSiteID) : null;
            foreach (NodePermissionsEnum permission in permissions)
            {
                // Reading and exploring the tree are not bound to the user's cultures
                bool changes = (permission != NodePermissionsEnum.Read) && (permission != NodePermissionsEnum.ExploreTree);
                if (changes && checkUserAllowedCultures && !String.IsNullOrEmpty(culture) && !userInfo.IsCultureAllowed(culture, siteName))
                {
                    return AuthorizationResultEnum.Denied;
                }

                string permissionName = permission.ToString();
                bool allowed = userInfo.IsAuthorizedPerResource(CONTENT_RESOURCE, permissionName, siteName, false)
                    || (!String.IsNullOrEmpty(className) && UserSecurityHelper.IsAuthorizedPerClassName(className, permissionName, siteName, userInfo));
                if (!allowed)
                {
                    return AuthorizationResultEnum.Denied;
                }
            }
            return AuthorizationResultEnum.Allowed;
        }
    }
}
