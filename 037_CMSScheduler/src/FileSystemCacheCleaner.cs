/*
 * Deletes a site's file-system output cache files older than the configured number of minutes, as
 * a scheduled task. Work happens only inside an HTTP request with a current site name; null is
 * returned on success or when skipped, and any exception is logged with its message returned.
 */
using System;
using System.Web;

using CMS.SiteProvider;
using CMS.DataEngine;
using CMS.IO;
using CMS.EventLog;
using CMS.GlobalHelper;

namespace CMS.Scheduler
{
    /// <summary>
    /// Scheduled tasks. Class clears file system cache.
    /// </summary>
    public class FileSystemCacheCleaner : ITask
    {
        /// <summary>
        /// Execute method.
        /// </summary>
        public string Execute(TaskInfo task)
        {
            try
            {
                if(HttpContext.Current != null)
                {
                    string siteName = SiteContext.CurrentSiteName;
                    if (!string.IsNullOrEmpty(siteName))
                    {
                        int minutes = SettingsKeyInfoProvider.GetIntValue(siteName + ".CMSFileSystemOutputCacheMinutes");
                        // A negative setting skips cleanup; zero makes every file older than now
                        // eligible.
                        if (minutes >= 0)
                        {
                            // Trimming the trailing backslash first avoids a doubled separator
                            // before the site folder.
                            string directory = StorageHelper.GetFullFilePhysicalPath(CacheHelper.PersistentDirectory, null).TrimEnd('\\') + "\\" + siteName;
                            // For example, 60 minutes at 12:00 gives an 11:00 cutoff.
                            DateTime dateTo = DateTime.Now.Subtract(TimeSpan.FromMinutes(minutes));

                            StorageHelper.DeleteOldFiles(directory, dateTo, true);
                        }
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                EventLogProvider.LogException("Content", "EXCEPTION", ex);
                return ex.Message;
            }
        }
    }
}
