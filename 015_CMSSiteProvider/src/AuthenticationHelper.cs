using CMS.SettingsProvider;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Password policy of the sites.
    /// </summary>
    public static class AuthenticationHelper
    {
        /// <summary>
        /// Whether passwords expire on the site (setting CMSPolicyEnablePasswordExpiration) and
        /// after how many days (CMSPolicyPasswordExpirationPeriod, above 0); days is 0 when they don't.
        /// </summary>
        public static bool IsPasswordExpirationEnabled(string siteName, out int days)
        {
            days = 0;
            if (!SettingsKeyProvider.GetBoolValue(siteName + ".CMSPolicyEnablePasswordExpiration"))
            {
                return false;
            }
            days = SettingsKeyProvider.GetIntValue(siteName + ".CMSPolicyPasswordExpirationPeriod");
            if (days <= 0)
            {
                days = 0;
                return false;
            }
            return true;
        }
    }
}
