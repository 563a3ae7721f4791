using CMS.DataEngine;
using CMS.SiteProvider;

namespace CMS.WebAnalytics
{
    /// <summary>
    /// Settings of activity logging.
    /// </summary>
    public static class ActivitySettingsHelper
    {
        /// <summary>
        /// True when the site logs the visitors' IP addresses with their activities (settings key
        /// CMSEnableIPLogging).
        /// </summary>
        public static bool IPLoggingEnabled(int siteId)
        {
            return SettingsKeyInfoProvider.GetBoolValue(SiteInfoProvider.GetSiteName(siteId) + ".CMSEnableIPLogging");
        }
    }
}
