using CMS.DataEngine;
using CMS.SiteProvider;

namespace CMS.WebAnalytics
{
    /// <summary>
    /// Saves logged hits to the statistics.
    /// </summary>
    public static class HitLogProcessor
    {
        /// <summary>
        /// Adds the record's hits and value to the day hits (Analytics_DayHits) of its day and of its
        /// statistics (Analytics_Statistics: site, code, object name and culture), creating both when missing.
        /// </summary>
        public static void SaveLogToDatabase(LogRecord record)
        {
            ConnectionHelper.GetConnection().ExecuteNonQuery("analytics.statistics.savelog", new object[,]
            {
                { "@SiteID", SiteInfoProvider.GetSiteID(record.SiteName), null },
                { "@Code", record.CodeName, null },
                { "@ObjectName", record.ObjectName ?? "", null },
                { "@Culture", record.Culture ?? "", null },
                { "@Start", record.LogTime.Date, null },
                { "@End", record.LogTime.Date.AddDays(1), null },
                { "@Hits", record.Hits, null },
                { "@Value", record.Value, null }
            });
        }
    }
}
