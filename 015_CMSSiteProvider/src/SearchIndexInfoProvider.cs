using CMS.SettingsProvider;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Search indexes.
    /// </summary>
    public static class SearchIndexInfoProvider
    {
        /// <summary>
        /// True when changes are indexed for the search (settings key CMSSearchIndexingEnabled).
        /// </summary>
        public static bool SearchEnabled
        {
            get
            {
                return SettingsKeyProvider.GetBoolValue("CMSSearchIndexingEnabled");
            }
        }
    }
}
