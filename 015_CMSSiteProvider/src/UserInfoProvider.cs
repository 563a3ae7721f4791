using System;
using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Reads and saves the users and puts them into sites and roles.
    /// </summary>
    public class UserInfoProvider : AbstractInfoProvider<UserInfo, UserInfoProvider>
    {
        /// <summary>
        /// The user with the name (in any case), null for an empty or unknown name.
        /// </summary>
        public static UserInfo GetUserInfo(string userName)
        {
            if (string.IsNullOrEmpty(userName))
            {
                return null;
            }
            DataSet ds = ConnectionHelper.ExecuteQuery("cms.user.selectall", new object[,] { { "@UserName", userName, null } }, "LOWER(UserName) = LOWER(@UserName)");
            return DataHelper.DataSourceIsEmpty(ds) ? null : new UserInfo(ds.Tables[0].Rows[0]);
        }


        /// <summary>
        /// The user whose stored password (CMS_User.UserPassword, kept as given) is the password, null when
        /// the name is unknown, the user has no password or it differs. SecurityEvents.Authenticate runs on
        /// the result, and its handlers may replace the user.
        /// </summary>
        public static UserInfo AuthenticateUser(string userName, string password)
        {
            UserInfo user = GetUserInfo(userName);
            if ((user != null) && (string.IsNullOrEmpty(password) || !string.Equals(user.GetStringValue("UserPassword", ""), password, StringComparison.Ordinal)))
            {
                user = null;
            }
            var e = new AuthenticationEventArgs { User = user, UserName = userName, Password = password };
            return SecurityEvents.Authenticate.StartEvent(e).User;
        }


        /// <summary>
        /// "UserName (Nickname)" when the nickname is not empty or white space, else the user name.
        /// </summary>
        public static string GetFullUserName(string userName, string nickName)
        {
            return string.IsNullOrWhiteSpace(nickName) ? userName : userName + " (" + nickName + ")";
        }


        /// <summary>
        /// The user with the ID, or null.
        /// </summary>
        public static UserInfo GetUserInfo(int userId)
        {
            return ProviderObject.GetInfoById(userId);
        }


        /// <summary>
        /// Inserts or updates the user.
        /// </summary>
        public static void SetUserInfo(UserInfo user)
        {
            ProviderObject.SetInfo(user);
        }


        /// <summary>
        /// Makes the user a member of the site (once). Unknown users or sites are refused.
        /// </summary>
        public static void AddUserToSite(string userName, string siteName)
        {
            UserInfo user = GetExistingUser(userName);
            SiteInfo site = SiteInfoProvider.GetSiteInfo(siteName);
            if (site == null)
            {
                throw new Exception("[UserInfoProvider.AddUserToSite]: Site '" + siteName + "' not found.");
            }
            if (!user.IsInSite(site.SiteName))
            {
                var binding = new DataClass("cms.usersite");
                binding.SetValue("UserID", user.UserID);
                binding.SetValue("SiteID", site.SiteID);
                binding.Insert();
            }
        }


        /// <summary>
        /// Gives the user the role of the site (a global role for an empty site name), with no end.
        /// Unknown users or roles are refused.
        /// </summary>
        public static void AddUserToRole(string userName, string roleName, string siteName)
        {
            UserInfo user = GetExistingUser(userName);
            int siteId = string.IsNullOrEmpty(siteName) ? 0 : SiteInfoProvider.GetSiteID(siteName);
            string where = "LOWER(RoleName) = LOWER(@RoleName) AND " + ((siteId > 0) ? "SiteID = @SiteID" : "SiteID IS NULL");
            DataSet roles = RoleInfoProvider.GetRoles(new object[,] { { "@RoleName", roleName, null }, { "@SiteID", siteId, null } }, where);
            if (DataHelper.DataSourceIsEmpty(roles))
            {
                throw new Exception("[UserInfoProvider.AddUserToRole]: Role '" + roleName + "' of site '" + siteName + "' not found.");
            }

            var binding = new DataClass("cms.userrole");
            binding.SetValue("UserID", user.UserID);
            binding.SetValue("RoleID", roles.Tables[0].Rows[0]["RoleID"]);
            binding.Insert();
        }


        private static UserInfo GetExistingUser(string userName)
        {
            UserInfo user = GetUserInfo(userName);
            if (user == null)
            {
                throw new Exception("[UserInfoProvider]: User '" + userName + "' not found.");
            }
            return user;
        }


        /// <summary>
        /// Whether the user may do the action with the object, as the object checks it (no object, no permission).
        /// </summary>
        public static bool IsAuthorizedPerObject(BaseInfo obj, PermissionsEnum permission, string siteName, UserInfo userInfo)
        {
            return UserSecurityHelper.IsAuthorizedPerObject(permission, obj, siteName, userInfo, false);
        }
    


        /// <summary>
        /// The users matching the where condition, in the order, top N (above 0), with the columns (null for all).
        /// </summary>
        public static DataSet GetUsers(string where, string orderBy, int topN, string columns)
        {
            return ConnectionHelper.ExecuteQuery("cms.user.selectall", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// User name of the user ID, null for none.
        /// </summary>
        public static string GetUserNameById(int userId)
        {
            return GetUserInfo(userId)?.UserName;
        }
    }
}
