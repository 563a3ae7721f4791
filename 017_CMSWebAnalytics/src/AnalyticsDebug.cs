using System;

using CMS.Base;
using CMS.GlobalHelper;

namespace CMS.WebAnalytics
{
    /// <summary>
    /// Debug of web analytics: with the app setting CMSDebugAnalytics on, each logged activity is
    /// written to App_Data/logAnalytics.log.
    /// </summary>
    public static class AnalyticsDebug
    {
        /// <summary>
        /// Writes the activity to the debug log when the debug is on.
        /// </summary>
        public static void LogActivityOperation(ActivityData data)
        {
            if (ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSDebugAnalytics"], false))
            {
                System.IO.File.AppendAllText(System.IO.Path.Combine(DebugHelper.LogFolder, "logAnalytics.log"), DateTime.Now.ToString("s") + "\t" + data.GetLogString());
            }
        }
    }
}
