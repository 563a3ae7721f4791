using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;

using CMS;
using CMS.Base;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.SiteProvider;

[assembly: RegisterObjectType(typeof(UserInfo), UserInfo.OBJECT_TYPE)]

namespace CMS.SiteProvider
{
    /// <summary>
    /// User (table CMS_User): name, editor and global administrator flags, preferred cultures, its
    /// settings, the roles it holds on the sites (and globally) and the sites it belongs to.
    /// </summary>
    [Serializable]
    public class UserInfo : AbstractInfo<UserInfo>, IUserInfo
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.user";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(UserInfoProvider), OBJECT_TYPE, "cms.user", "UserID", null, null, "UserName", "UserName", null, null, null, null);


        /// <summary>
        /// Key of the global roles in SitesRoles.
        /// </summary>
        private const string GLOBAL_ROLES = "";


        #region "Variables"

        /// <summary>
        /// Roles of the user by lower-case site name ("" for the global roles): each a Hashtable of
        /// lower-case role name to role ID. Null until loaded.
        /// </summary>
        protected Hashtable mSitesRoles;

        /// <summary>
        /// Roles the user holds through memberships, lower-case role name to role ID. This
        /// installation has no memberships, so it stays empty.
        /// </summary>
        protected Hashtable mMembershipRoles;
        protected Hashtable mMemberships;

        /// <summary>
        /// Time until which the loaded roles hold: the end of the first membership to expire
        /// (DateTime.MaxValue when none does).
        /// </summary>
        protected DateTime mRolesValidity = DateTime.MinValue;

        [NonSerialized]
        private UserSettingsInfo mUserSettings;

        [NonSerialized]
        private Dictionary<string, Func<UserInfo, object>> mProperties;

        #endregion


        #region "Constructors"

        /// <summary>
        /// Creates an empty user.
        /// </summary>
        public UserInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the user from a row of CMS_User.
        /// </summary>
        public UserInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Creates the user from the source user's data: the same data when keepSourceData, else a copy.
        /// </summary>
        public UserInfo(UserInfo sourceInfo, bool keepSourceData)
            : base(TYPEINFO)
        {
            if (sourceInfo == null)
            {
                throw new ArgumentNullException("sourceInfo");
            }
            mDataClass = keepSourceData ? sourceInfo.DataClass : sourceInfo.DataClass.Clone();
        }


        /// <summary>
        /// Deserialization constructor: the data as AbstractInfo stored it.
        /// </summary>
        protected UserInfo(SerializationInfo info, StreamingContext context)
            : base(TYPEINFO)
        {
            mDataClass = (IDataClass)info.GetValue("DataClass", typeof(IDataClass));
            mUpdateVersionGUID = info.GetBoolean("UpdateVersionGUID");
        }

        #endregion


        #region "Properties"

        public virtual int UserID
        {
            get { return GetIntegerValue("UserID", 0); }
            set { SetValue("UserID", value); }
        }


        public virtual string UserName
        {
            get { return GetStringValue("UserName", ""); }
            set { SetValue("UserName", value); }
        }


        public virtual string FirstName
        {
            get { return GetStringValue("FirstName", ""); }
            set { SetValue("FirstName", value); }
        }


        public virtual string LastName
        {
            get { return GetStringValue("LastName", ""); }
            set { SetValue("LastName", value); }
        }


        public virtual string Email
        {
            get { return GetStringValue("Email", ""); }
            set { SetValue("Email", value); }
        }


        /// <summary>
        /// When the password was last changed, DateTime.MinValue when never.
        /// </summary>
        public virtual DateTime UserPasswordLastChanged
        {
            get { return GetDateTimeValue("UserPasswordLastChanged", DateTime.MinValue); }
            set { SetValue("UserPasswordLastChanged", (value == DateTime.MinValue) ? null : (object)value); }
        }


        /// <summary>
        /// Whether the user may edit the content of the sites it belongs to.
        /// </summary>
        public virtual bool IsEditor
        {
            get { return GetBooleanValue("UserIsEditor", false); }
            set { SetValue("UserIsEditor", value); }
        }


        /// <summary>
        /// Full name.
        /// </summary>
        public virtual string FullName
        {
            get { return GetStringValue("FullName", ""); }
            set { SetValue("FullName", value); }
        }


        /// <summary>
        /// Whether the Site Manager is disabled for the user (a global administrator then cannot open it without a site).
        /// </summary>
        public virtual bool UserSiteManagerDisabled
        {
            get { return GetBooleanValue("UserSiteManagerDisabled", false); }
            set { SetValue("UserSiteManagerDisabled", value); }
        }


        /// <summary>
        /// Whether the user is a global administrator, who holds every permission.
        /// </summary>
        public virtual bool IsGlobalAdministrator
        {
            get { return GetBooleanValue("UserIsGlobalAdministrator", false); }
            set { SetValue("UserIsGlobalAdministrator", value); }
        }


        /// <summary>
        /// Whether the user is a global administrator (IUserInfo).
        /// </summary>
        public bool UserIsGlobalAdministrator
        {
            get { return IsGlobalAdministrator; }
        }


        /// <summary>
        /// Culture of the content the user prefers.
        /// </summary>
        public virtual string PreferredCultureCode
        {
            get { return GetStringValue("PreferredCultureCode", ""); }
            set { SetValue("PreferredCultureCode", value); }
        }


        /// <summary>
        /// Culture of the user interface the user prefers.
        /// </summary>
        public virtual string PreferredUICultureCode
        {
            get { return GetStringValue("PreferredUICultureCode", ""); }
            set { SetValue("PreferredUICultureCode", value); }
        }


        /// <summary>
        /// Settings of the user; new (unsaved) settings when the user has none stored.
        /// </summary>
        public virtual UserSettingsInfo UserSettings
        {
            get
            {
                if (mUserSettings == null)
                {
                    mUserSettings = UserSettingsInfoProvider.GetUserSettingsInfoByUser(UserID) ?? new UserSettingsInfo { UserSettingsUserID = UserID };
                }
                return mUserSettings;
            }
        }


        /// <summary>
        /// Roles of the user by lower-case site name ("" for the global roles), each a Hashtable of
        /// lower-case role name to role ID; memberships that have ended are left out. Loaded again
        /// once the first loaded membership has ended.
        /// </summary>
        public Hashtable SitesRoles
        {
            get
            {
                if ((mSitesRoles == null) || (DateTime.Now >= mRolesValidity))
                {
                    LoadRoles();
                }
                return mSitesRoles;
            }
        }


        /// <summary>
        /// Memberships of the user: code name (lower case) with the ID of its site, 0 for a global one. This
        /// installation keeps no memberships, so the table is empty.
        /// </summary>
        public Hashtable Memberships
        {
            get
            {
                return mMemberships ?? (mMemberships = new Hashtable());
            }
        }


        /// <summary>
        /// Whether the user has the membership: a global one, or one of the site. A name starting with "."
        /// only matches global memberships.
        /// </summary>
        public bool IsInMembership(string membershipName, string siteName)
        {
            if (string.IsNullOrEmpty(membershipName))
            {
                return false;
            }
            bool globalOnly = membershipName.StartsWith(".");
            object siteId = Memberships[membershipName.TrimStart('.').ToLowerInvariant()];
            if (siteId == null)
            {
                return false;
            }
            int id = (int)siteId;
            return (id == 0) || (!globalOnly && (id == SiteInfoProvider.GetSiteID(siteName)));
        }


        /// <summary>
        /// Roles the user holds through memberships (none in this installation).
        /// </summary>
        public Hashtable MembershipRoles
        {
            get
            {
                return mMembershipRoles ?? (mMembershipRoles = new Hashtable());
            }
        }


        /// <summary>
        /// Time until which the loaded roles hold.
        /// </summary>
        public DateTime RolesValidity
        {
            get
            {
                return mRolesValidity;
            }
        }

        #endregion


        #region "Roles, sites and cultures"

        private void LoadRoles()
        {
            DateTime now = DateTime.Now;
            DateTime validity = DateTime.MaxValue;
            var roles = new Hashtable();

            DataSet ds = ConnectionHelper.GetConnection().ExecuteQuery("cms.user.getroles", new object[,] { { "@UserID", UserID, null } });
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                DateTime validTo = ValidationHelper.GetDateTime(dr["ValidTo"], DateTime.MaxValue);
                if (validTo <= now)
                {
                    continue;
                }
                if (validTo < validity)
                {
                    validity = validTo;
                }

                string site = ValidationHelper.GetString(dr["SiteName"], GLOBAL_ROLES).ToLowerInvariant();
                var siteRoles = (Hashtable)roles[site];
                if (siteRoles == null)
                {
                    roles[site] = siteRoles = new Hashtable();
                }
                siteRoles[Convert.ToString(dr["RoleName"]).ToLowerInvariant()] = ValidationHelper.GetInteger(dr["RoleID"], 0);
            }

            mSitesRoles = roles;
            mRolesValidity = validity;
        }


        private Hashtable GetRoles(string siteName)
        {
            return (Hashtable)SitesRoles[(siteName ?? GLOBAL_ROLES).ToLowerInvariant()];
        }


        /// <summary>
        /// Whether the user holds the role (by name, in any case) on the site or as a global role,
        /// with a membership that has not ended.
        /// </summary>
        public virtual bool IsInRole(string roleName, string siteName)
        {
            if (string.IsNullOrEmpty(roleName))
            {
                return false;
            }
            string key = roleName.ToLowerInvariant();
            Hashtable siteRoles = string.IsNullOrEmpty(siteName) ? null : GetRoles(siteName);
            Hashtable globalRoles = GetRoles(GLOBAL_ROLES);
            return ((siteRoles != null) && siteRoles.ContainsKey(key)) || ((globalRoles != null) && globalRoles.ContainsKey(key)) || MembershipRoles.ContainsKey(key);
        }


        /// <summary>
        /// IDs of the user's roles on the site, with the global ones and those of memberships when
        /// asked, as a comma separated list ("" when none).
        /// </summary>
        public string GetRoleIdList(bool includeGlobal, bool includeMembership, string siteName)
        {
            var ids = new List<string>();
            var tables = new List<Hashtable> { string.IsNullOrEmpty(siteName) ? null : GetRoles(siteName) };
            if (includeGlobal)
            {
                tables.Add(GetRoles(GLOBAL_ROLES));
            }
            if (includeMembership)
            {
                tables.Add(MembershipRoles);
            }
            foreach (Hashtable table in tables)
            {
                if (table == null)
                {
                    continue;
                }
                foreach (object id in table.Values)
                {
                    if (!ids.Contains(id.ToString()))
                    {
                        ids.Add(id.ToString());
                    }
                }
            }
            ids.Sort(StringComparer.Ordinal);
            return string.Join(",", ids);
        }


        /// <summary>
        /// Whether the user belongs to the site.
        /// </summary>
        public virtual bool IsInSite(string siteName)
        {
            if (string.IsNullOrEmpty(siteName))
            {
                return false;
            }
            object count = ConnectionHelper.GetConnection().ExecuteScalar("cms.user.isinsite", new object[,] { { "@UserID", UserID, null }, { "@SiteName", siteName, null } });
            return ValidationHelper.GetInteger(count, 0) > 0;
        }


        /// <summary>
        /// Whether the user may work with the culture on the site: true unless the user has a list
        /// of allowed cultures on the site that lacks it.
        /// </summary>
        public virtual bool IsCultureAllowed(string cultureCode, string siteName)
        {
            DataSet ds = ConnectionHelper.GetConnection().ExecuteQuery("cms.user.getcultures", new object[,] { { "@UserID", UserID, null }, { "@SiteName", siteName, null } });
            if (ds.Tables[0].Rows.Count == 0)
            {
                return true;
            }
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (string.Equals(Convert.ToString(dr["CultureCode"]), cultureCode, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion


        #region "Permissions"

        /// <summary>
        /// Whether the user holds the permission of the resource on the site (UserSecurityHelper).
        /// </summary>
        public bool IsAuthorizedPerResource(string resourceName, string permissionName, string siteName, bool exceptionOnFailure)
        {
            return UserSecurityHelper.IsAuthorizedPerResource(resourceName, permissionName, siteName, this, exceptionOnFailure);
        }


        /// <summary>
        /// True when the user is authorized for the permission of the resource on the current site.
        /// </summary>
        public bool IsAuthorizedPerResource(string resourceName, string permissionName)
        {
            return IsAuthorizedPerResource(resourceName, permissionName, SiteContext.CurrentSiteName, false);
        }


        /// <summary>
        /// True for the public (not signed in) user.
        /// </summary>
        public bool IsPublic()
        {
            return string.Equals(UserName, "public", StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Names of the generic roles the user is in: _everyone_, and _notauthenticated_ for the public user,
        /// else _authenticated_.
        /// </summary>
        public List<string> GetGenericRoles()
        {
            return new List<string> { "_everyone_", IsPublic() ? "_notauthenticated_" : "_authenticated_" };
        }


        /// <summary>
        /// True when the user administers the group; groups are answered by the community module, which is not
        /// here, so false.
        /// </summary>
        public bool IsGroupAdministrator(int groupId)
        {
            return false;
        }


        /// <summary>
        /// True when the user is a member of the group; groups are answered by the community module, which is not
        /// here, so false.
        /// </summary>
        public bool IsGroupMember(int groupId)
        {
            return false;
        }

        #endregion


        #region "Registered properties"

        /// <summary>
        /// Registers the named values served besides the columns (RegisterProperty); called once,
        /// on the first read of a value that is not a column.
        /// </summary>
        protected virtual void RegisterProperties()
        {
        }


        /// <summary>
        /// Registers a named value computed from the user, read through GetValue like a column.
        /// </summary>
        protected void RegisterProperty(string propertyName, Func<UserInfo, object> getter)
        {
            mProperties[propertyName] = getter;
        }


        /// <summary>
        /// Value of the column, or else of the registered property of that name.
        /// </summary>
        public override bool TryGetValue(string columnName, out object value)
        {
            if (base.TryGetValue(columnName, out value))
            {
                return true;
            }

            if (mProperties == null)
            {
                mProperties = new Dictionary<string, Func<UserInfo, object>>(StringComparer.OrdinalIgnoreCase);
                RegisterProperties();
            }

            Func<UserInfo, object> getter;
            if ((columnName != null) && mProperties.TryGetValue(columnName, out getter))
            {
                value = getter(this);
                return true;
            }
            return false;
        }

        #endregion


        /// <summary>
        /// Creates the user from a row of CMS_User; the user's settings and sites are read on first use
        /// (the tables given here are null).
        /// </summary>
        public UserInfo(DataRow dr, DataTable userSettings, DataTable userSites)
            : this(dr)
        {
        }
    }
}
