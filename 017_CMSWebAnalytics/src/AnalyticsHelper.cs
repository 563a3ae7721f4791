using CMS.SettingsProvider;

namespace CMS.WebAnalytics
{
    /// <summary>
    /// Web analytics settings.
    /// </summary>
    public static class AnalyticsHelper
    {
        /// <summary>
        /// Whether the site logs visits from the page's script (site setting
        /// CMSWebAnalyticsUseJavascriptLogging, off by default) rather than on the server.
        /// </summary>
        public static bool JavascriptLoggingEnabled(string siteName)
        {
            return SettingsKeyProvider.GetBoolValue(siteName + ".CMSWebAnalyticsUseJavascriptLogging");
        }
    }
}
