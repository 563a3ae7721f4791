using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Principal;

using CMS.DataEngine;
using CMS.DocumentEngine;
using CMS.EventLog;
using CMS.GlobalHelper;
using CMS.PortalEngine;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.WebAnalytics;

using DataHelper = CMS.GlobalHelper.DataHelper;

namespace CMS.CMSHelper
{
    /// <summary>
    /// Permission evaluation helper class.
    /// </summary>
    [Serializable]
    public class CurrentUserInfo : UserInfo
    {
        #region "Variables"

        /// <summary>
        /// Date, timestamp on which is current user instance created.
        /// </summary>
        protected DateTime mInstantiated = DateTime.Now;

        /// <summary>
        /// List of friendships to other users.
        /// </summary>
        protected Hashtable mFriends = null;

        /// <summary>
        /// List of group memberships of the current user keyed by group ID with a membership status value.
        /// </summary>
        protected Hashtable mGroups = null;

        /// <summary>
        /// Cached group memberships:
        /// Key = Group code name
        /// Value = Yes/No.
        /// </summary>
        Hashtable mGroupsMember = new Hashtable();


        #endregion


        #region "Properties"

        /// <summary>
        /// Preferred culture of the object.
        /// </summary>
        public override string PreferredCultureCode
        {
            get
            {
                // The content culture is stored in the request context, not on the user object, so
                // all user instances share it.
                return CMSContext.PreferredCultureCode;
            }
            set
            {
                CMSContext.PreferredCultureCode = value;
            }
        }


        /// <summary>
        /// Preferred UI culture of the object.
        /// </summary>
        public override string PreferredUICultureCode
        {
            get
            {
                return base.PreferredUICultureCode;
            }
            set
            {
                // The base value is stored first so the property reads back the new value even if
                // the helper call throws.
                base.PreferredUICultureCode = value;
                // The setter also applies the value through the culture helper, so setting it has
                // effects outside this object.
                CultureHelper.SetPreferredUICulture(value);
            }
        }


        /// <summary>
        /// Gets or sets if the user is editor.
        /// </summary>
        public override bool IsEditor
        {
            get
            {
                // Check permissions
                DataRow item = SecurityHelper.ReserveSecurityLogItem("IsEditor");
                // Global administrators are always reported as editors, even when the stored
                // editor flag is false.
                bool result = (base.IsEditor || IsGlobalAdministrator);
                // Log
                if (item != null)
                {
                    SecurityHelper.SetLogItemData(item, UserName, null, null, result, null);
                }

                // Return result
                return result;
            }
            set
            {
                base.IsEditor = value;
            }
        }


        /// <summary>
        /// Returns true if the user is global administrator.
        /// </summary>
        public override bool IsGlobalAdministrator
        {
            get
            {
                bool returnVal = base.IsGlobalAdministrator;

                // Log permission usage if necessary
                if (SecurityHelper.DebugCurrentRequest)
                {
                    // This is logged directly rather than through a reserved item, and only when
                    // the current request has security debugging on.
                    SecurityHelper.LogSecurityOperation(UserName, "IsGlobalAdministrator", null, null, returnVal, null, -1);
                }

                return returnVal;

            }
            set
            {
                base.IsGlobalAdministrator = value;
            }
        }


        /// <summary>
        /// Gets information if current instance is instance of virtual user.
        /// </summary>
        public bool IsVirtual
        {
            get
            {
                // The result comes from the virtual context and does not depend on this instance's
                // data.
                return VirtualContext.IsUserInitialized;
            }
        }


        /// <summary>
        /// Gets or sets the url from which user came before actual page. 
        /// This value is loaded always from cookie for actual page.
        /// </summary>
        public string URLReferrer
        {
            get
            {
                // The referrer lives in a cookie, so it survives across requests for one day after
                // it was last set.
                return CookieHelper.GetValue("UrlReferrer");
            }
            set
            {
                // Each write renews the cookie's one-day lifetime.
                CookieHelper.SetValue("UrlReferrer", value, DateTime.Now.AddDays(1));
            }
        }


        /// <summary>
        /// Gets or sets campaign name.
        /// </summary>
        [Obsolete("Use CMSContext.Campaign instead")]
        public string Campaign
        {
            get
            {
                return CMSContext.Campaign;
            }
            set
            {
                CMSContext.Campaign = value;
            }
        }


        /// <summary>
        /// Gets or sets visitor status value.
        /// </summary>
        public VisitorStatusEnum VisitorStatus
        {
            get
            {
                return CMSContext.VisitorStatus;
            }
            set
            {
                CMSContext.VisitorStatus = value;
            }
        }


        /// <summary>
        /// Gets or sets current visit status of user.
        /// </summary>
        public VisitorStatusEnum CurrentVisitStatus
        {
            get
            {
                return CMSContext.CurrentVisitStatus;
            }
            set
            {
                CMSContext.CurrentVisitStatus = value;
            }
        }


        /// <summary>
        /// Returns true if current user instance contains valid data.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // The instance is valid while it has not been invalidated since its creation time,
                // or when the object reports itself valid.
                return !this.IsObjectInvalid(mInstantiated) || this.IsObjectValid;
            }
        }


        /// <summary>
        /// Returns the DateTime adjusted to the current user's timezone.
        /// </summary>
        public DateTime DateTimeNow
        {
            get
            {
                // The user's time zone only applies on the live site. Every other view mode gets
                // server local time.
                if (CMSContext.ViewMode == ViewModeEnum.LiveSite)
                {
                    return TimeZoneHelper.GetUserDateTime(this);
                }

                return DateTime.Now;
            }
        }


        /// <summary>
        /// List of friendships to other users.
        /// </summary>
        public Hashtable Friends
        {
            get
            {
                // The friends table is loaded once per instance. Later changes only reach it
                // through UpdateFriendStatus.
                if (mFriends == null)
                {
                    Hashtable newFriends = new Hashtable();

                    // Get friend ids
                    DataSet frs = ModuleCommands.CommunityGetUserFriendshipRelations(UserID, null, 0, "FriendUserID, FriendRequestedUserID, FriendStatus");

                    // Add the other user of each friendship relation with its status
                    if (!DataHelper.DataSourceIsEmpty(frs))
                    {
                        foreach (DataRow frDr in frs.Tables[0].Rows)
                        {
                            int friendRequestedUserId = (int)frDr["FriendRequestedUserID"];
                            int friendUserId = (int)frDr["FriendUserID"];
                            FriendshipStatusEnum status = (FriendshipStatusEnum)frDr["FriendStatus"];

                            // A relation row holds both sides, so the user ID that is not this
                            // user's is used as the key. Duplicate relations to the same user keep
                            // the last status read.
                            if (friendRequestedUserId == UserID)
                            {
                                newFriends[friendUserId] = status;
                            }
                            else
                            {
                                newFriends[friendRequestedUserId] = status;
                            }
                        }
                    }

                    mFriends = newFriends;
                }

                return mFriends;
            }
        }


        /// <summary>
        /// List of group memberships of the current user keyed by group ID with a membership status value.
        /// </summary>
        public virtual Hashtable Groups
        {
            get
            {
                // Memberships are loaded once per instance. Later membership changes are not seen
                // until a new instance is created.
                if (mGroups == null)
                {
                    Hashtable groupsTable = new Hashtable();

                    // Get group, memberships
                    DataSet ds = ModuleCommands.CommunityGetUserGroups(UserID, "MemberGroupID, MemberStatus");

                    if (!DataHelper.DataSourceIsEmpty(ds))
                    {
                        // Iterate throught data set and fill group memberships
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            int groupId = (int)dr["MemberGroupID"];
                            // If row ID not found, status will be set to 0
                            int status = ValidationHelper.GetInteger(dr["MemberStatus"], 0);
                            groupsTable[groupId] = status;

                            // If status is not approved check if user has the admin role in the group
                            if (status == 0)
                            {
                                // Get group administrators roles
                                DataSet adminRoles = RoleInfoProvider.GetRoles("(RoleIsGroupAdministrator = 1)AND(RoleGroupID = " + groupId + ")", null);
                                if (!DataHelper.DataSourceIsEmpty(adminRoles))
                                {
                                    // Iterate throught roles
                                    foreach (DataRow drRow in adminRoles.Tables[0].Rows)
                                    {
                                        // Is user in site role ?
                                        if (IsInRole(drRow["RoleName"].ToString(), CMSContext.CurrentSiteName))
                                        {
                                            // Status 3 replaces the stored 0 when the user holds
                                            // any administrator role of this group on the current
                                            // site. IsGroupAdministrator relies on this value. The
                                            // loop stops at the first matching role because one is
                                            // enough.
                                            groupsTable[groupId] = 3;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    mGroups = groupsTable;
                }

                return mGroups;
            }
        }


        /// <summary>
        /// Gets value indicating how many days are left until this user's password expires.
        /// </summary>
        public int? UserPasswordExpiration
        {
            get
            {
                int days = 0;
                if (AuthenticationHelper.IsPasswordExpirationEnabled(CMSContext.CurrentSiteName, out days))
                {
                    // Days left are the configured period minus the whole days since the last
                    // password change, clamped at 0. For example, a 90-day period changed 100 days
                    // ago gives 0, and one changed 30 days ago gives 60.
                    int result = days - (DateTime.Now - this.UserPasswordLastChanged).Days;
                    return (result > 0) ? result : 0;
                }

                // When expiration is disabled, this returns null, so callers can tell "disabled"
                // from a count by a null check.
                return null;
            }
        }

        #endregion


        /// <summary>
        /// Common constructor for deserialization.
        /// </summary>
        public CurrentUserInfo(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public CurrentUserInfo()
        {
        }


        /// <summary>
        /// Constructor from source data. Constructs from object passed.
        /// </summary>
        /// <param name="sourceInfo">Source object to reconstruct</param>
        /// <param name="keepSourceData">Whether the data of source object should be preserved during construction</param>
        public CurrentUserInfo(UserInfo sourceInfo, bool keepSourceData)
            : base(sourceInfo, keepSourceData)
        {
            // Keep roles cache from origin info
            mSitesRoles = sourceInfo.SitesRoles;
            mMembershipRoles = sourceInfo.MembershipRoles;
            mRolesValidity = sourceInfo.RolesValidity;

            // The culture code reads as a Culture variable but is reused for the UI culture block
            // below.
            string cultureCode = null;

            // Validate preferred culture
            try
            {
                // Check current site culture, if none, check if administration UI culture is available
                cultureCode = CultureHelper.GetPreferredCulture();

                // An existing preferred culture is only validated, not replaced. An invalid code
                // throws inside the try and is left as it is.
                if ((PreferredCultureCode != null) && (PreferredCultureCode != ""))
                {
                    // Create test culture to see if the value is valid
                    new CultureInfo(PreferredCultureCode);
                }
                else if (!String.IsNullOrEmpty(cultureCode))
                {
                    // Create test culture to see if the value is valid
                    new CultureInfo(cultureCode);
                    PreferredCultureCode = cultureCode;
                }
                else
                {
                    // Create test culture to see if the value is valid
                    new CultureInfo(CultureHelper.GetDefaultCulture(CMSContext.CurrentSiteName));
                    PreferredCultureCode = CultureHelper.GetDefaultCulture(CMSContext.CurrentSiteName);
                }
            }
            catch
            {
            }

            // Validate preferred UI culture
            try
            {
                // Check current site UI culture, if none, check if administration UI culture is available
                cultureCode = CultureHelper.GetPreferredUICulture();

                // The UI culture is only filled in when empty. It is not validated through
                // CultureInfo like the content culture.
                if ((PreferredUICultureCode == null) || (PreferredUICultureCode == ""))
                {
                    if (!String.IsNullOrEmpty(cultureCode))
                    {
                        PreferredUICultureCode = cultureCode;
                    }
                    else
                    {
                        PreferredUICultureCode = CultureHelper.GetDefaultCulture(CMSContext.CurrentSiteName);
                    }
                }
            }
            catch
            {
            }
        }


        #region "Authorization methods"

        /// <summary>
        /// Returns true if user is authorized to the resource.
        /// </summary>
        /// <param name="resourceName">Resource name</param>
        /// <param name="permissionName">Permission name</param>
        public virtual bool IsAuthorizedPerResource(string resourceName, string permissionName)
        {
            return IsAuthorizedPerResource(resourceName, permissionName, CMSContext.CurrentSiteName);
        }


        /// <summary>
        /// Returns true if user is authorized to the resource.
        /// </summary>
        /// <param name="resourceName">Resource name.</param>
        /// <param name="permissionName">Permission name.</param>
        /// <param name="siteName">Site name.</param>
        public virtual bool IsAuthorizedPerResource(string resourceName, string permissionName, string siteName)
        {
            return IsAuthorizedPerResource(resourceName, permissionName, siteName, false);
        }


        /// <summary>
        /// Return true if user is authorized to the resource.
        /// </summary>
        /// <param name="resourceName">Resource name</param>
        /// <param name="permissionName">Permission name</param>
        /// <param name="siteName">Site name</param>
        /// <param name="exceptionOnFailure">If true, exception is thrown when user is not authorized</param>
        public virtual bool IsAuthorizedPerResource(string resourceName, string permissionName, string siteName, bool exceptionOnFailure)
        {
            return UserSecurityHelper.IsAuthorizedPerResource(resourceName, permissionName, siteName, this, exceptionOnFailure);
        }


        /// <summary>
        /// Returns true if user is authorized to the UI element.
        /// </summary>
        /// <param name="resourceName">Resource name</param>
        /// <param name="elementName">UI element name</param>
        public virtual bool IsAuthorizedPerUIElement(string resourceName, string elementName)
        {
            return IsAuthorizedPerUIElement(resourceName, elementName, false, CMSContext.CurrentSiteName);
        }


        /// <summary>
        /// Returns true if user is authorized to the UI element.
        /// </summary>
        /// <param name="resourceName">Resource name</param>
        /// <param name="elementName">UI element name</param>
        /// <param name="siteName">Site name</param>
        public virtual bool IsAuthorizedPerUIElement(string resourceName, string elementName, string siteName)
        {
            return IsAuthorizedPerUIElement(resourceName, elementName, false, siteName);
        }


        /// <summary>
        /// Returns true if user is authorized to the UI element.
        /// </summary>
        /// <param name="resourceName">Resource name</param>
        /// <param name="elementName">UI element name</param>
        /// <param name="siteAvailabilityRequired">Indicates if site availability is required</param>
        public virtual bool IsAuthorizedPerUIElement(string resourceName, string elementName, bool siteAvailabilityRequired)
        {
            return IsAuthorizedPerUIElement(resourceName, elementName, siteAvailabilityRequired, CMSContext.CurrentSiteName);
        }


        /// <summary>
        /// Returns true if user is authorized to the UI element.
        /// </summary>
        /// <param name="resourceName">Resource name</param>
        /// <param name="elementName">UI element name</param>
        /// <param name="siteAvailabilityRequired">Indicates if site availability is required</param>
        /// <param name="siteName">Site name</param>
        public virtual bool IsAuthorizedPerUIElement(string resourceName, string elementName, bool siteAvailabilityRequired, string siteName)
        {
            return UserSecurityHelper.IsAuthorizedPerUIElement(resourceName, elementName, siteAvailabilityRequired, siteName, this);
        }


        /// <summary>
        /// Return true if user is authorized to any of the UI elements.
        /// </summary>
        /// <param name="resourceName">Resource name</param>
        /// <param name="elementNames">UI element names</param>
        /// <param name="siteName">Site name</param>
        public virtual bool IsAuthorizedPerUIElement(string resourceName, string[] elementNames, string siteName)
        {
            return UserSecurityHelper.IsAuthorizedPerUIElement(resourceName, elementNames, siteName, this);
        }


        /// <summary>
        /// Returns true if user is allowed for the class.
        /// </summary>
        /// <param name="className">Document type class name</param>
        /// <param name="permissionName">Permission name</param>
        public virtual new bool IsAuthorizedPerClassName(string className, string permissionName)
        {
            return IsAuthorizedPerClassName(className, permissionName, CMSContext.CurrentSiteName);
        }


        /// <summary>
        /// Returns true if user is allowed for the class in the site.
        /// </summary>
        /// <param name="className">Document type class name</param>
        /// <param name="permissionName">Permission name</param>
        /// <param name="siteName">Site name</param>
        public virtual new bool IsAuthorizedPerClassName(string className, string permissionName, string siteName)
        {
            return UserSecurityHelper.IsAuthorizedPerClassName(className, permissionName, siteName, this);
        }


        /// <summary>
        /// Checks if the current user is authorized for selected permission for specified tree node.
        /// </summary>
        /// <param name="nodeId">Node ID</param>
        /// <param name="permission">NodePermissionsEnum to test</param>
        public virtual AuthorizationResultEnum IsAuthorizedPerTreeNode(int nodeId, NodePermissionsEnum permission)
        {
            // The culture defaults to the request's preferred content culture.
            return IsAuthorizedPerTreeNode(nodeId, permission, CMSContext.PreferredCultureCode);
        }


        /// <summary>
        /// Returns role ID list based on included roles (user's roles).
        /// </summary>
        /// <param name="includeGlobal">Include global app roles</param>
        /// <param name="includeMembership">Include membership roles</param>
        public string GetRoleIdList(bool includeGlobal, bool includeMembership)
        {
            return GetRoleIdList(includeGlobal, includeMembership, CMSContext.CurrentSiteName);
        }


        /// <summary>
        /// Checks if the user is authorized for selected permission for specified tree node.
        /// </summary>
        /// <param name="node">TreeNode</param>
        /// <param name="permission">NodePermissionsEnum to test</param>
        /// <param name="culture">Culture to check. If empty string, culture is not checked.</param>
        public virtual AuthorizationResultEnum IsAuthorizedPerTreeNode(TreeNode node, NodePermissionsEnum permission, string culture)
        {
            return DocumentSecurityHelper.IsAuthorizedPerTreeNode(node, permission, culture, this);
        }


        /// <summary>
        /// Checks if the user is authorized for selected permission for specified tree node.
        /// </summary>
        /// <param name="nodeId">Node ID</param>
        /// <param name="permission">NodePermissionsEnum to test</param>
        /// <param name="culture">Culture to check. If empty string, culture is not checked.</param>
        public virtual AuthorizationResultEnum IsAuthorizedPerTreeNode(int nodeId, NodePermissionsEnum permission, string culture)
        {
            return DocumentSecurityHelper.IsAuthorizedPerTreeNode(nodeId, permission, culture, this);
        }


        /// <summary>
        /// Checks if the user is authorized to work with the specified tree node.
        /// </summary>
        /// <param name="node">TreeNode</param>
        /// <param name="permission">Node permissions to test</param>
        /// <param name="checkUserAllowedCultures">Indicates if the allowed cultures are also checked</param>
        public virtual AuthorizationResultEnum IsAuthorizedPerTreeNode(TreeNode node, NodePermissionsEnum permission, bool checkUserAllowedCultures)
        {
            // A null culture is handed to the helper, which decides on the default.
            return IsAuthorizedPerTreeNode(node, permission, null, checkUserAllowedCultures);
        }


        /// <summary>
        /// Checks if the node is authorized for permission.
        /// </summary>
        /// <param name="node">TreeNode.</param>
        /// <param name="permission">Permission value to test.</param>
        /// <param name="culture">Culture to check.</param>
        /// <param name="checkUserAllowedCultures">If true, the allowed cultures are checked.</param>
        public virtual AuthorizationResultEnum IsAuthorizedPerTreeNode(TreeNode node, NodePermissionsEnum permission, string culture, bool checkUserAllowedCultures)
        {
            return DocumentSecurityHelper.IsAuthorizedPerTreeNode(node, permission, culture, checkUserAllowedCultures, this);
        }


        /// <summary>
        /// Checks if the user is authorized to work with the specified tree node.
        /// </summary>
        /// <param name="node">TreeNode</param>
        /// <param name="permission">Node permissions to test</param>
        public virtual AuthorizationResultEnum IsAuthorizedPerTreeNode(TreeNode node, NodePermissionsEnum permission)
        {
            // The allowed cultures of the user are checked by default.
            return IsAuthorizedPerTreeNode(node, permission, true);
        }


        /// <summary>
        /// Checks permissions to create new document when parent node is not created yet.
        /// </summary>
        /// <param name="parentNodeId">Parent node ID</param>
        /// <param name="documentClassName">Document type class name</param>
        /// <returns>Returns true if theoperation is authorized</returns>
        public virtual bool IsAuthorizedToCreateNewDocument(int parentNodeId, string documentClassName)
        {
            return DocumentSecurityHelper.IsAuthorizedToCreateNewDocument(parentNodeId, documentClassName, CMSContext.PreferredCultureCode, this);
        }


        /// <summary>
        /// Checks permissions to create new document when parent node is not created yet.
        /// </summary>
        /// <param name="parentNodeId">Parent node ID</param>
        /// <param name="documentClassName">Document type class name</param>
        /// <param name="siteName">Site name</param>
        /// <returns>Returns true if the operation is authorized</returns>
        [Obsolete("This method is obsolete, use IsAuthorizedToCreateNewDocument(int parentNodeId, string documentClassName) instead.")]
        public virtual bool IsAuthorizedToCreateNewDocument(int parentNodeId, string documentClassName, string siteName)
        {
            // The site name is ignored. The check uses the node and the preferred culture only.
            return DocumentSecurityHelper.IsAuthorizedToCreateNewDocument(parentNodeId, documentClassName, CMSContext.PreferredCultureCode, this);
        }


        /// <summary>
        /// Checks permissions to create new document for specified parent node.
        /// </summary>
        /// <param name="parentNode">Parent node</param>
        /// <param name="documentClassName">Document class name</param>
        /// <returns>Returns true if the operation is authorized</returns>
        public virtual bool IsAuthorizedToCreateNewDocument(TreeNode parentNode, string documentClassName)
        {
            return DocumentSecurityHelper.IsAuthorizedToCreateNewDocument(parentNode, documentClassName, CMSContext.PreferredCultureCode, this);
        }


        /// <summary>
        /// Checks permissions to create new document for specified parent node.
        /// </summary>
        /// <param name="parentNode">Parent node</param>
        /// <param name="documentClassName">Document class name</param>
        /// <param name="siteName">Site name</param>
        /// <returns>Returns true if the operation is authorized</returns>
        [Obsolete("This method is obsolete, use IsAuthorizedToCreateNewDocument(TreeNode parentNode, string documentClassName) instead.")]
        public virtual bool IsAuthorizedToCreateNewDocument(TreeNode parentNode, string documentClassName, string siteName)
        {
            // The site name is ignored, as in the overload above.
            return DocumentSecurityHelper.IsAuthorizedToCreateNewDocument(parentNode, documentClassName, CMSContext.PreferredCultureCode, this);
        }


        /// <summary>
        /// Checks the permissions for document based on its VersionHistoryID.
        /// </summary>
        /// <param name="node">Document tree node</param>
        /// <param name="permission">Permission</param>
        public AuthorizationResultEnum IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum permission)
        {
            // The allowed cultures of the user are checked by default.
            return IsAuthorizedPerDocument(node, permission, true);
        }


        /// <summary>
        /// Checks the permissions for document based on its VersionHistoryID.
        /// </summary>
        /// <param name="node">Document tree node</param>
        /// <param name="permission">Permission</param>
        /// <param name="siteName">Site name</param>
        [Obsolete("This method is obsolete, use IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum permission) instead.")]
        public AuthorizationResultEnum IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum permission, string siteName)
        {
            // The site name is ignored, and the allowed cultures are checked.
            return IsAuthorizedPerDocument(node, permission, true);
        }


        /// <summary>
        /// Checks the permissions for document based on its VersionHistoryID.
        /// </summary>
        /// <param name="node">Document tree node</param>
        /// <param name="permission">Permission</param>
        /// <param name="checkUserAllowedCultures">Denotes if the method will also check the allowed cultures.</param>
        public AuthorizationResultEnum IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum permission, bool checkUserAllowedCultures)
        {
            return IsAuthorizedPerDocument(node, permission, checkUserAllowedCultures, CMSContext.PreferredCultureCode);
        }


        /// <summary>
        /// Checks the permissions for document based on its VersionHistoryID.
        /// </summary>
        /// <param name="node">Document tree node</param>
        /// <param name="permission">Permission</param>
        /// <param name="siteName">Site name</param>
        /// <param name="checkUserAllowedCultures">Denotes if the method will also check the allowed cultures.</param>
        [Obsolete("This method is obsolete, use IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum permission, bool checkUserAllowedCultures) instead.")]
        public AuthorizationResultEnum IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum permission, string siteName, bool checkUserAllowedCultures)
        {
            // The site name is ignored.
            return IsAuthorizedPerDocument(node, permission, checkUserAllowedCultures, CMSContext.PreferredCultureCode);
        }


        /// <summary>
        /// Checks the permissions for document based on its VersionHistoryID.
        /// </summary>
        /// <param name="node">Document tree node.</param>
        /// <param name="permission">Permission.</param>
        /// <param name="checkUserAllowedCultures">Denotes if the method will also check the allowed cultures.</param>
        /// <param name="culture">Culture code.</param>
        public AuthorizationResultEnum IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum permission, bool checkUserAllowedCultures, string culture)
        {
            return DocumentSecurityHelper.IsAuthorizedPerDocument(node, permission, checkUserAllowedCultures, culture, this);
        }


        /// <summary>
        /// Checks the permissions for document based on its VersionHistoryID.
        /// </summary>
        /// <param name="node">Document tree node</param>
        /// <param name="permission">Permission</param>
        /// <param name="siteName">Site name</param>
        /// <param name="checkUserAllowedCultures">Denotes if the method will also check the allowed cultures.</param>
        /// <param name="culture">Culture code</param>
        [Obsolete("This method is obsolete, use IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum permission, bool checkUserAllowedCultures, string culture) instead.")]
        public AuthorizationResultEnum IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum permission, string siteName, bool checkUserAllowedCultures, string culture)
        {
            // The site name is ignored.
            return DocumentSecurityHelper.IsAuthorizedPerDocument(node, permission, checkUserAllowedCultures, culture, this);
        }


        /// <summary>
        /// Checks the permissions for document based on its VersionHistoryID.
        /// </summary>
        /// <param name="nodeId">Node ID.</param>
        /// <param name="className">Class name</param>
        /// <param name="permission">Permission.</param>
        public AuthorizationResultEnum IsAuthorizedPerDocument(int nodeId, string className, NodePermissionsEnum permission)
        {
            return DocumentSecurityHelper.IsAuthorizedPerDocument(nodeId, className, permission, CMSContext.PreferredCultureCode, this);
        }


        /// <summary>
        /// Checks the permissions for document based on its VersionHistoryID.
        /// </summary>
        /// <param name="node">Document tree node</param>
        /// <param name="permissions">Array of permissions to check</param>
        /// <param name="siteName">Site name</param>
        [Obsolete("This method is obsolete, use IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum[] permissions) instead.")]
        public AuthorizationResultEnum IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum[] permissions, string siteName)
        {
            // The site name is ignored, and the allowed cultures are checked.
            return IsAuthorizedPerDocument(node, permissions, true);
        }


        /// <summary>
        /// Checks the permissions for document based on its VersionHistoryID.
        /// </summary>
        /// <param name="node">Document tree node</param>
        /// <param name="permissions">Array of permissions to check</param>
        /// <param name="siteName">Site name</param>
        /// <param name="checkUserAllowedCultures">Denotes if the method will also check the allowed cultures.</param>
        [Obsolete("This method is obsolete, use IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum[] permissions, bool checkUserAllowedCultures) instead.")]
        public AuthorizationResultEnum IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum[] permissions, string siteName, bool checkUserAllowedCultures)
        {
            // The site name is ignored.
            return IsAuthorizedPerDocument(node, permissions, checkUserAllowedCultures);
        }


        /// <summary>
        /// Checks the permissions for document based on its VersionHistoryID.
        /// </summary>
        /// <param name="node">Document tree node.</param>
        /// <param name="permissions">Array of permissions to check.</param>
        public AuthorizationResultEnum IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum[] permissions)
        {
            return IsAuthorizedPerDocument(node, permissions, true);
        }


        /// <summary>
        /// Checks the permissions for document based on its VersionHistoryID.
        /// </summary>
        /// <param name="node">Document tree node.</param>
        /// <param name="permissions">Permissions to check.</param>
        /// <param name="checkUserAllowedCultures">Denotes if the method will also check the allowed cultures.</param>
        public AuthorizationResultEnum IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum[] permissions, bool checkUserAllowedCultures)
        {
            return IsAuthorizedPerDocument(node, permissions, checkUserAllowedCultures, CMSContext.PreferredCultureCode);
        }


        /// <summary>
        /// Checks the permissions for document based on its VersionHistoryID.
        /// </summary>
        /// <param name="node">Document tree node</param>
        /// <param name="permissions">Array of permissions to check</param>
        /// <param name="checkUserAllowedCultures">Denotes if the method will also check the allowed cultures</param>
        /// <param name="culture">Culture code</param>
        public AuthorizationResultEnum IsAuthorizedPerDocument(TreeNode node, NodePermissionsEnum[] permissions, bool checkUserAllowedCultures, string culture)
        {
            // A null or empty culture falls back to the preferred content culture, so the helper
            // never receives an empty code from this overload.
            if (String.IsNullOrEmpty(culture))
            {
                culture = CMSContext.PreferredCultureCode;
            }

            return DocumentSecurityHelper.IsAuthorizedPerDocument(node, permissions, checkUserAllowedCultures, culture, this);
        }


        /// <summary>
        /// Returns true if the operation is authorized for site object.
        /// </summary>
        /// <param name="permission">Permission</param>
        /// <param name="objectType">Object type</param>
        /// <param name="siteName">Site name</param>
        public virtual new bool IsAuthorizedPerObject(PermissionsEnum permission, string objectType, string siteName)
        {
            return IsAuthorizedPerObject(permission, objectType, siteName, false);
        }


        /// <summary>
        /// Returns true if the operation is authorized for site object.
        /// </summary>
        /// <param name="permission">Permission</param>
        /// <param name="objectType">Object type</param>
        /// <param name="siteName">Site name</param>
        /// <param name="exceptionOnFailure">If true, exception is thrown when user is not authorized</param>
        public virtual new bool IsAuthorizedPerObject(PermissionsEnum permission, string objectType, string siteName, bool exceptionOnFailure)
        {
            return UserSecurityHelper.IsAuthorizedPerObject(permission, objectType, siteName, this, exceptionOnFailure);
        }


        /// <summary>
        /// Returns true if the operation is authorized for site object.
        /// </summary>
        /// <param name="permission">Permission</param>
        /// <param name="obj">Object to check</param>
        /// <param name="siteName">Site name</param>
        public virtual new bool IsAuthorizedPerObject(PermissionsEnum permission, BaseInfo obj, string siteName)
        {
            return IsAuthorizedPerObject(permission, obj, siteName, false);
        }


        /// <summary>
        /// Returns true if the operation is authorized for site object.
        /// </summary>
        /// <param name="permission">Permission</param>
        /// <param name="obj">Object to check</param>
        /// <param name="siteName">Site name</param>
        /// <param name="exceptionOnFailure">If true, exception is thrown when user is not authorized</param>
        public virtual new bool IsAuthorizedPerObject(PermissionsEnum permission, BaseInfo obj, string siteName, bool exceptionOnFailure)
        {
            return UserSecurityHelper.IsAuthorizedPerObject(permission, obj, siteName, this, exceptionOnFailure);
        }


        /// <summary>
        /// Returns true if the operation is authorized for meta file.
        /// </summary>
        /// <param name="permission">Permission</param>
        /// <param name="objectType">Object type</param>
        /// <param name="siteName">Site name</param>
        public virtual new bool IsAuthorizedPerMetaFile(PermissionsEnum permission, string objectType, string siteName)
        {
            return UserSecurityHelper.IsAuthorizedPerMetaFile(permission, objectType, siteName, this);
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Registers the UserInfo properties.
        /// </summary>
        protected override void RegisterProperties()
        {
            base.RegisterProperties();

            // The casts assume that properties are only evaluated on CurrentUserInfo instances.
            // Any other UserInfo would throw InvalidCastException.
            RegisterProperty("IsAuthenticated", (u => ((CurrentUserInfo)u).IsAuthenticated()));
            RegisterProperty("IsMale", (u => u.UserSettings.UserGender == 1));
            RegisterProperty("IsFemale", (u => u.UserSettings.UserGender == 2));
            RegisterProperty("UserTime", (u => TimeZoneHelper.GetUserDateTime(u)));
            // The age is days since the date of birth divided by 365.25, rounded to one decimal.
            // For example, 7305 days gives 20.0. An unset date of birth produces a very large
            // value.
            RegisterProperty("UserAge", (u => Math.Round((DateTime.Now - u.UserSettings.UserDateOfBirth).TotalDays / 365.25, 1)));
            // The visit status comes from the request context, not from the user the property is
            // read on.
            RegisterProperty("IsNewVisitor", (u => CMSContext.CurrentVisitStatus == VisitorStatusEnum.New));
            RegisterProperty("IsReturningVisitor", (u => CMSContext.CurrentVisitStatus == VisitorStatusEnum.Returning));
            RegisterProperty("UserPasswordExpiration", (u => ((CurrentUserInfo)u).UserPasswordExpiration));
        }


        /// <summary>
        /// Returns copy of this user info
        /// </summary>
        public CurrentUserInfo Clone()
        {
            // The copy is built without keeping the source data, but it still takes over the role
            // caches through the constructor.
            CurrentUserInfo cui = new CurrentUserInfo(this, false);
            return cui;
        }


        /// <summary>
        /// Returns true if user is authenticated
        /// </summary>
        public bool IsAuthenticated()
        {
            return CMSContext.IsAuthenticated();
        }


        /// <summary>
        /// Sets the friend status in current instance.
        /// </summary>
        /// <param name="userId">Current instance user id</param>
        /// <param name="status">Current instance friend status</param>
        public void UpdateFriendStatus(int userId, FriendshipStatusEnum status)
        {
            switch (status)
            {
                case FriendshipStatusEnum.Approved:
                case FriendshipStatusEnum.Requested:
                case FriendshipStatusEnum.Rejected:
                    // The entry is removed first because Hashtable.Add throws on an existing key.
                    // Approved, requested and rejected all overwrite the previous status.
                    if (Friends.ContainsKey(userId))
                    {
                        Friends.Remove(userId);
                    }
                    Friends.Add(userId, status);
                    break;

                // Removing a key that is not present does nothing, so NotFriends is safe for
                // unknown users. Any other status leaves the table unchanged.
                case FriendshipStatusEnum.NotFriends:
                    Friends.Remove(userId);
                    break;
            }
        }


        /// <summary>
        /// Returns friendship status between this user and specified user ID.
        /// </summary>
        /// <param name="userId">User ID specifying other user</param>
        public virtual FriendshipStatusEnum HasFriend(int userId)
        {
            // Friends is never null once read, because the getter always assigns a table. A user
            // without an entry counts as NotFriends.
            if (Friends != null && Friends.ContainsKey(userId))
            {
                return (FriendshipStatusEnum)Friends[userId];
            }
            return FriendshipStatusEnum.NotFriends;
        }


        /// <summary>
        /// Returns true if user is member of the group. 
        /// </summary>
        /// <param name="groupId">Group ID</param>
        public virtual bool IsGroupMember(int groupId)
        {
            // IDs of zero or below are rejected before any permission check, so they are never
            // logged as security operations.
            if (groupId <= 0)
            {
                return false;
            }

            // Check permissions
            DataRow item = SecurityHelper.ReserveSecurityLogItem("IsGroupMember");
            // Global administrators and holders of CMS.Groups Manage count as members of every
            // group with a positive ID, whatever the membership table says.
            bool returnVal = (IsGlobalAdministrator || IsAuthorizedPerResource("CMS.Groups", "Manage"));

            // Any stored status, including a pending 0, counts as membership here, because only
            // the presence of the key is checked.
            if (!returnVal && Groups != null)
            {
                returnVal = Groups.ContainsKey(groupId);
            }

            // Log
            if (item != null)
            {
                SecurityHelper.SetLogItemData(item, UserName, groupId.ToString(), null, returnVal, null);
            }

            // Return result
            return returnVal;
        }


        /// <summary>
        /// Checks membership for current user from groups.
        /// </summary>
        /// <param name="groupName">Group code name</param>
        /// <param name="siteName">Site name</param>
        public virtual bool IsGroupMember(string groupName, string siteName)
        {
            // Lower-casing makes the cache lookup case-insensitive. A null groupName throws here.
            groupName = groupName.ToLowerCSafe();
            if (mGroupsMember.ContainsKey(groupName))
            {
                return ValidationHelper.GetBoolean(mGroupsMember[groupName], false);
            }

            bool isMember = false;

            BaseInfo groupInfo = ModuleCommands.CommunityGetGroupInfoByName(groupName, siteName);
            if (groupInfo != null)
            {
                // A group object without a GroupID yields 0, which IsGroupMember(int) treats as
                // not a member.
                int groupId = ValidationHelper.GetInteger(groupInfo.GetValue("GroupID"), 0);
                isMember = IsGroupMember(groupId);
            }

            // The result is cached per lower-cased code name for the life of this instance,
            // including false for unknown groups. Add would throw on a duplicate key, which the
            // ContainsKey check above prevents.
            mGroupsMember.Add(groupName, isMember);

            return isMember;
        }


        /// <summary>
        /// Returns true if user is administrator of the group. 
        /// </summary>
        /// <param name="groupId">Group ID</param>
        public virtual bool IsGroupAdministrator(int groupId)
        {
            // IDs of zero or below always return false, even for global administrators, and
            // nothing is logged.
            if (groupId <= 0)
            {
                return false;
            }

            // Check permissions
            DataRow item = SecurityHelper.ReserveSecurityLogItem("IsGroupAdministrator");
            bool returnVal = false;

            // The global administrator and Manage shortcut only applies inside this branch, so it
            // depends on Groups being non-null.
            if (Groups != null)
            {
                // As in IsGroupMember, the CMS.Groups Manage permission grants administrator
                // rights on every group.
                if (IsGlobalAdministrator || IsAuthorizedPerResource("CMS.Groups", "Manage"))
                {
                    returnVal = true;
                }
                else
                {
                    // Status 3 is the value the Groups property gives when a non-approved
                    // membership is upgraded through a group administrator role. Any other stored
                    // status, or a missing key (read as 0), means the user is not a group
                    // administrator.
                    returnVal = (ValidationHelper.GetInteger(Groups[groupId], 0) == 3);
                }
            }

            // Log
            if (item != null)
            {
                SecurityHelper.SetLogItemData(item, UserName, groupId.ToString(), null, returnVal, null);
            }

            // Return result
            return returnVal;
        }


        /// <summary>
        /// Returns true if the culture is allowed for current user.
        /// </summary>
        /// <param name="cultureCode">Culture code</param>
        /// <param name="siteName">Site name</param>
        public override bool IsCultureAllowed(string cultureCode, string siteName)
        {
            bool returnVal = base.IsCultureAllowed(cultureCode, siteName);

            // Log permission usage if necessary
            if (SecurityHelper.DebugCurrentRequest)
            {
                // Logged only when the request has security debugging on. The result is
                // unaffected.
                SecurityHelper.LogSecurityOperation(UserName, "IsCultureAllowed", cultureCode, null, returnVal, siteName, -1);
            }

            return returnVal;
        }


        /// <summary>
        /// Checks if the user has editor permissions (editor OR administrator OR global administrator) for specified site.
        /// </summary>
        /// <param name="siteName">Selected site name to check editor permissions for</param>
        /// <returns>Returns true if the user is an editor (OR Administrator OR global administrator) on the specified site</returns>
        public bool CheckEditor(string siteName)
        {
            // Check permissions
            DataRow item = SecurityHelper.ReserveSecurityLogItem("CheckEditor");
            // The editor flag alone is not enough. The user must also belong to the given site,
            // unless they are a global administrator.
            bool result = (IsGlobalAdministrator || (IsEditor && IsInSite(siteName)));
            // Log
            if (item != null)
            {
                SecurityHelper.SetLogItemData(item, UserName, null, null, result, siteName);
            }

            // Return result
            return result;
        }


        /// <summary>
        /// Returns true if the user is member of specified site.
        /// </summary>
        /// <param name="siteName">Site name</param>
        public override bool IsInSite(string siteName)
        {
            bool returnVal = base.IsInSite(siteName);

            // Log permission usage if necessary
            if (SecurityHelper.DebugCurrentRequest)
            {
                SecurityHelper.LogSecurityOperation(UserName, "IsInSite", null, null, returnVal, siteName, -1);
            }

            return returnVal;
        }


        /// <summary>
        /// Returns true if the user is in specified role.
        /// </summary>
        /// <param name="roleName">Role name</param>
        /// <param name="siteName">Site name</param>
        public override bool IsInRole(string roleName, string siteName)
        {
            bool returnVal = base.IsInRole(roleName, siteName);

            // Log permission usage if necessary
            if (SecurityHelper.DebugCurrentRequest)
            {
                SecurityHelper.LogSecurityOperation(UserName, "IsInRole", roleName, null, returnVal, siteName, -1);
            }

            return returnVal;
        }


        /// <summary>
        /// Impersonates the user
        /// </summary>
        /// <param name="ui">User to impersonate</param>
        public void UserImpersonate(UserInfo ui)
        {
            UserImpersonate(ui, null);
        }


        /// <summary>
        /// Impersonates the user
        /// </summary>
        /// <param name="ui">User to impersonate</param>
        /// <param name="forceRedirect">Indicates if force redirect is done after impersonation</param>
        [Obsolete("This method is obsolete, use method UserImpersonate(UserInfo ui, string redirectionUrl, bool forceRedirect) instead.")]
        public void UserImpersonate(UserInfo ui, bool forceRedirect)
        {
            UserImpersonate(ui, null, forceRedirect);
        }


        /// <summary>
        /// Impersonates the user.
        /// </summary>
        /// <param name="ui">User to impersonate.</param>
        /// <param name="redirectionUrl">Url where user will be redirected.</param>
        public void UserImpersonate(UserInfo ui, string redirectionUrl)
        {
            UserImpersonate(ui, redirectionUrl, true);
        }


        /// <summary>
        /// Impersonates the user.
        /// </summary>
        /// <param name="ui">User to impersonate</param>
        /// <param name="redirectionUrl">Url where user will be redirected</param>
        /// <param name="forceRedirect">Indicates if force redirect is done after impersonation</param>
        public void UserImpersonate(UserInfo ui, string redirectionUrl, bool forceRedirect)
        {
            if (ui != null)
            {
                CurrentUserInfo cui = CMSContext.CurrentUser;
                // ImpersonateUserName is only set by the session-state branch below.
                string impersonateUserName = ValidationHelper.GetString(SessionHelper.GetValue("ImpersonateUserName"), "");
                string originalUserName = ValidationHelper.GetString(SessionHelper.GetValue("OriginalUserName"), "");
                // An empty stored hash is decrypted as well, and the result is compared below only
                // when an original name exists.
                string originalUserNameHash = EncryptionHelper.DecryptData(ValidationHelper.GetString(SessionHelper.GetValue("OriginalUserNameHash"), ""));
                UserInfo originalUser = UserInfoProvider.GetUserInfo(originalUserName);

                // Do impersonate only when current user is global administrator, or when impersonated
                if (cui.IsGlobalAdministrator || (!String.IsNullOrEmpty(impersonateUserName)) || (!String.IsNullOrEmpty(originalUserName) && (originalUserNameHash == SecurityHelper.GetSHA2Hash(originalUser.GetStringValue("UserPassword", "")))))
                {
                    EventLogProvider el = new EventLogProvider();
                    // If using form authentication, do a cookie switch
                    if (RequestHelper.IsFormsAuthentication())
                    {
                        // On the first switch, the administrator's own name and an encrypted hash
                        // of their password are saved in the session. Later switches then log the
                        // original administrator rather than the user being impersonated.
                        if (string.IsNullOrEmpty(originalUserName))
                        {
                            // The first switch is logged with the current user as the actor.
                            el.LogEvent("I", DateTime.Now, "Administration", "Impersonate", 0, null, 0, null, null, "User " + cui.UserName + " has logged in as user " + ui.UserName + ".", CMSContext.CurrentSiteID, URLHelper.CurrentURL);
                            SessionHelper.SetValue("OriginalUserName", cui.UserName);
                            SessionHelper.SetValue("OriginalUserNameHash", EncryptionHelper.EncryptData(SecurityHelper.GetSHA2Hash(cui.GetStringValue("UserPassword", ""))));
                        }
                        else if (ui.UserName != originalUserName)
                        {
                            // A later switch is logged with the stored original administrator as
                            // the actor. A switch back to that administrator is logged as a return
                            // instead.
                            el.LogEvent("I", DateTime.Now, "Administration", "Impersonate", 0, null, 0, null, null, "User " + originalUserName + " has logged in as user " + ui.UserName + ".", CMSContext.CurrentSiteID, URLHelper.CurrentURL);
                        }

                        // Switching to the stored original name counts as returning home, so the
                        // saved identity is cleared. After this, further impersonation again needs
                        // the global administrator check.
                        if (ui.UserName == originalUserName)
                        {
                            el.LogEvent("I", DateTime.Now, "Administration", "Impersonate", 0, null, 0, null, null, "User " + ui.UserName + " has returned to his account.", CMSContext.CurrentSiteID, URLHelper.CurrentURL);
                            SessionHelper.SetValue("OriginalUserName", null);
                            SessionHelper.SetValue("OriginalUserNameHash", null);
                        }
                        else if (ui.UserPasswordLastChanged == DateTime.MinValue)
                        {
                            ui.UserPasswordLastChanged = DateTime.Now;
                            UserInfoProvider.SetUserInfo(ui);
                        }
                        // Forms authentication swaps the auth cookie to the target user, so from
                        // the next request on, the whole site sees the impersonated user.
                        CMSContext.AuthenticateUser(ui.UserName, false, false);
                    }
                    // If using session state, switch session variables
                    else
                    {
                        // Only the first switch records the original user. Chained switches keep
                        // the real administrator's name.
                        if (string.IsNullOrEmpty(originalUserName))
                        {
                            SessionHelper.SetValue("OriginalUserName", cui.UserName);
                        }
                        SessionHelper.SetValue("ImpersonateUserName", ui.UserName);
                        // The cached current user is invalidated so the next read builds the user
                        // from the new ImpersonateUserName session value.
                        CMSContext.CurrentUser.Invalidate(false);
                        // The log names the real administrator, not the intermediate user, when
                        // impersonation is chained.
                        el.LogEvent("I", DateTime.Now, "Administration", "Impersonate", 0, null, 0, null, null, "User " + (!string.IsNullOrEmpty(originalUserName) ? originalUserName : cui.UserName) + " has logged in as user " + ui.UserName + ".", CMSContext.CurrentSiteID, URLHelper.CurrentURL);
                    }

                    // Redirect to the given url if specified
                    if (!string.IsNullOrEmpty(redirectionUrl))
                    {
                        // An explicit URL always wins over forceRedirect.
                        URLHelper.Redirect(URLHelper.ResolveUrl(redirectionUrl));
                    }
                    // Redirect only when required - e.g. when use IPostBackEventHandler
                    else if (forceRedirect)
                    {
                        // Without an explicit URL, the target is chosen by the impersonated user's
                        // rights. A global administrator stays on the current page, an editor goes
                        // to the desk, and anyone else goes to the live site root, with the view
                        // mode forced to live site first.
                        if (ui.IsGlobalAdministrator)
                        {
                            URLHelper.Redirect(URLHelper.CurrentURL);
                        }
                        else if (ui.IsEditor)
                        {
                            URLHelper.Redirect(URLHelper.ResolveUrl("~/CMSMessages/Redirect.aspx?frame=top&url=~/cmsdesk/default.aspx"));
                        }
                        else
                        {
                            // The view mode is reset before the redirect so that a user without
                            // editor rights does not land in an editing mode.
                            PortalContext.SetViewMode(ViewModeEnum.LiveSite);
                            URLHelper.Redirect(URLHelper.ResolveUrl("~/CMSMessages/Redirect.aspx?frame=top&url=~/"));
                        }
                    }
                }
            }
        }

        #endregion
    }
}
