namespace CMS.WebAnalytics
{
    /// <summary>
    /// List of object types.
    /// </summary>
    public static class AnalyticsObjectType
    {
        #region "General constnts"

        /// <summary>
        /// Statistics
        /// </summary>
        public const string STATISTICS = "analytics.statistics";


        /// <summary>
        /// Conversion
        /// </summary>
        public const string CONVERSION = "analytics.conversion";


        /// <summary>
        /// Campaign
        /// </summary>
        public const string CAMPAIGN = "analytics.campaign";


        /// <summary>
        /// Conversion campaign
        /// </summary>
        public const string CONVERSIONCAMPAIGN = "analytics.conversioncampaign";

        #endregion
    }
}
