using System;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.SettingsProvider;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Permission checks of users. A global administrator holds every permission; any other user
    /// holds those granted to the roles it is in on the site or globally, with memberships that
    /// have not ended. Each check raises its SecurityEvents event, whose handlers give the final
    /// result.
    /// </summary>
    public static class UserSecurityHelper
    {
        /// <summary>
        /// Whether the user holds the permission of the resource (module) on the site (null: global roles only).
        /// </summary>
        /// <param name="exceptionOnFailure">Throw PermissionCheckException instead of returning false</param>
        public static bool IsAuthorizedPerResource(string resourceName, string permissionName, string siteName, UserInfo userInfo, bool exceptionOnFailure)
        {
            bool authorized = false;
            if (userInfo != null)
            {
                authorized = userInfo.IsGlobalAdministrator
                    || HasGrant("cms.user.isauthorizedperresource", userInfo, siteName, "@ResourceName", resourceName, "@PermissionName", permissionName);
                var e = new AuthorizationEventArgs { User = userInfo, ResourceName = resourceName, PermissionName = permissionName, Authorized = authorized };
                authorized = SecurityEvents.AuthorizeResource.StartEvent(e).Authorized;
            }

            if (!authorized && exceptionOnFailure)
            {
                throw new PermissionCheckException(resourceName, permissionName, siteName);
            }
            return authorized;
        }


        /// <summary>
        /// Whether the user may see the UI element of the resource on the site. With
        /// siteAvailabilityRequired the resource must also run on the site, for every user.
        /// </summary>
        public static bool IsAuthorizedPerUIElement(string resourceName, string elementName, bool siteAvailabilityRequired, string siteName, UserInfo userInfo)
        {
            if ((userInfo == null) || (siteAvailabilityRequired && !ResourceInfoProvider.IsResourceOnSite(resourceName, siteName)))
            {
                return false;
            }

            bool authorized = userInfo.IsGlobalAdministrator
                || HasGrant("cms.user.isauthorizedperuielement", userInfo, siteName, "@ResourceName", resourceName, "@ElementName", elementName);
            var e = new AuthorizationEventArgs { User = userInfo, ResourceName = resourceName, ElementName = elementName, Authorized = authorized };
            return SecurityEvents.AuthorizeUIElement.StartEvent(e).Authorized;
        }


        /// <summary>
        /// Whether the user may see at least one of the UI elements of the resource on the site.
        /// </summary>
        public static bool IsAuthorizedPerUIElement(string resourceName, string[] elementNames, string siteName, UserInfo userInfo)
        {
            if (elementNames != null)
            {
                foreach (string elementName in elementNames)
                {
                    if (IsAuthorizedPerUIElement(resourceName, elementName, false, siteName, userInfo))
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Whether the user holds the permission of the class (document type, custom table) on the site.
        /// </summary>
        public static bool IsAuthorizedPerClassName(string className, string permissionName, string siteName, UserInfo userInfo)
        {
            if (userInfo == null)
            {
                return false;
            }

            bool authorized = userInfo.IsGlobalAdministrator
                || HasGrant("cms.user.isauthorizedperclass", userInfo, siteName, "@ClassName", className, "@PermissionName", permissionName);
            var e = new AuthorizationEventArgs { User = userInfo, ClassName = className, PermissionName = permissionName, Authorized = authorized };
            return SecurityEvents.AuthorizeClass.StartEvent(e).Authorized;
        }


        /// <summary>
        /// Whether the user may do the action with objects of the type: the permission Read (for
        /// reading) or Modify (otherwise) of the type's module. Unknown types have no module.
        /// </summary>
        public static bool IsAuthorizedPerObject(PermissionsEnum permission, string objectType, string siteName, UserInfo userInfo, bool exceptionOnFailure)
        {
            TypeInfo typeInfo = TypeInfo.GetTypeInfo(objectType);
            string moduleName = (typeInfo != null) ? typeInfo.ModuleName : null;
            string permissionName = (permission == PermissionsEnum.Read) ? "Read" : "Modify";
            return IsAuthorizedPerResource(moduleName ?? "", permissionName, siteName, userInfo, exceptionOnFailure);
        }


        /// <summary>
        /// Whether the user may do the action with the object, as the object checks it; no object, no permission.
        /// </summary>
        public static bool IsAuthorizedPerObject(PermissionsEnum permission, BaseInfo infoObj, string siteName, UserInfo userInfo, bool exceptionOnFailure)
        {
            if (infoObj == null)
            {
                if (exceptionOnFailure)
                {
                    throw new PermissionCheckException(null, permission.ToString(), siteName);
                }
                return false;
            }
            return infoObj.CheckPermissions(permission, siteName, userInfo, exceptionOnFailure);
        }


        /// <summary>
        /// Whether the user may do the action with the files attached to objects of the type: the
        /// same as with the objects themselves.
        /// </summary>
        public static bool IsAuthorizedPerMetaFile(PermissionsEnum permission, string objectType, string siteName, UserInfo userInfo)
        {
            return IsAuthorizedPerObject(permission, objectType, siteName, userInfo, false);
        }


        /// <summary>
        /// Whether the named query counts a role of the user, on the site or global and valid now,
        /// that grants what the two name parameters ask.
        /// </summary>
        private static bool HasGrant(string queryName, UserInfo userInfo, string siteName, string name1, string value1, string name2, string value2)
        {
            int siteId = string.IsNullOrEmpty(siteName) ? 0 : SiteInfoProvider.GetSiteID(siteName);
            var parameters = new object[,]
            {
                { "@UserID", userInfo.UserID, null },
                { "@SiteID", siteId, null },
                { "@Now", DateTime.Now, null },
                { name1, value1, null },
                { name2, value2, null }
            };
            return ValidationHelper.GetInteger(ConnectionHelper.GetConnection().ExecuteScalar(queryName, parameters), 0) > 0;
        }
    }
}
