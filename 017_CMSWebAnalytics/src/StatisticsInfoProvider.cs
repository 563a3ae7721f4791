using System;

using CMS.DataEngine;

namespace CMS.WebAnalytics
{
    /// <summary>
    /// Statistics of the sites (Analytics_Statistics) and their day hits (Analytics_DayHits).
    /// </summary>
    public static class StatisticsInfoProvider
    {
        /// <summary>
        /// Removes the day hits overlapping the period from the statistics of the site matching the
        /// where condition, then those statistics left without hits.
        /// </summary>
        public static void RemoveAnalyticsData(DateTime from, DateTime to, int siteId, string where)
        {
            ConnectionHelper.GetConnection().ExecuteQuery("analytics.statistics.removeanalyticsdata", new object[,]
            {
                { "@From", from, null },
                { "@To", to, null },
                { "@SiteID", siteId, null }
            }, where);
        }
    }
}
