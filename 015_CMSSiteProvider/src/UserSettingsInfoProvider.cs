using CMS.DataEngine;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Reads and saves the users' settings.
    /// </summary>
    public class UserSettingsInfoProvider : AbstractInfoProvider<UserSettingsInfo, UserSettingsInfoProvider>
    {
        /// <summary>
        /// Settings of the user, null when the user has none.
        /// </summary>
        public static UserSettingsInfo GetUserSettingsInfoByUser(int userId)
        {
            if (userId <= 0)
            {
                return null;
            }
            return ProviderObject.GetObjectQuery().WhereEquals("UserSettingsUserID", userId).TopN(1);
        }


        /// <summary>
        /// Inserts or updates the settings.
        /// </summary>
        public static void SetUserSettingsInfo(UserSettingsInfo settings)
        {
            ProviderObject.SetInfo(settings);
        }
    }
}
