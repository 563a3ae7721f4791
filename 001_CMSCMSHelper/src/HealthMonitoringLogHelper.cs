using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;

using CMS.CMSHelper;
using CMS.DataEngine;
using CMS.DocumentEngine;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.WorkflowEngine;
using CMS.EventLog;
using CMS.EmailEngine;
using CMS.FormEngine;
using CMS.GlobalHelper;
using CMS.Scheduler;
using CMS.WebAnalytics;

namespace CMS.CMSHelper
{
    /// <summary>
    /// Provides methods for logging health monitoring counters.
    /// </summary>
    public partial class HealthMonitoringLogHelper
    {
        #region "Performance counters"

        /// <summary>
        /// Number of emails with error.
        /// </summary>
        private static CMSPerformanceCounter mErrorEmailsInQueue = null;

        /// <summary>
        /// Number of all emails in queue.
        /// </summary>
        private static CMSPerformanceCounter mAllEmailsInQueue = null;

        /// <summary>
        /// Number of tasks waiting to be processed.
        /// </summary>
        private static CMSPerformanceCounter mTasksInQueue = null;
       

        /// <summary>
        /// Returns CMSPerfomanceCounter in which is information about number of emails with sending error.<br />
        /// Information could be specific for each site.
        /// </summary>
        public static CMSPerformanceCounter ErrorEmailsInQueue
        {
            get
            {
                // Created on first read and reused afterwards, so every caller reads and writes
                // the same counter instance.
                return mErrorEmailsInQueue ?? (mErrorEmailsInQueue = new CMSPerformanceCounter());
            }
        }


        /// <summary>
        /// Returns CMSPerfomanceCounter in which is information about number of all emails in queue.<br />
        /// Information could be specific for each site.
        /// </summary>
        public static CMSPerformanceCounter AllEmailsInQueue
        {
            get
            {
                return mAllEmailsInQueue ?? (mAllEmailsInQueue = new CMSPerformanceCounter());
            }
        }


        /// <summary>
        /// Returns CMSPerfomanceCounter in which is information about number of tasks waiting to be processed.
        /// </summary>
        public static CMSPerformanceCounter TasksInQueue
        {
            get
            {
                return mTasksInQueue ?? (mTasksInQueue = new CMSPerformanceCounter());
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// A handler gets the counter definition and returns the performance counter that holds its
        /// value.
        /// </summary>
        public delegate CMSPerformanceCounter LogCustomCounterHandler(Counter counter);

        /// <summary>
        /// Occurs when counter is being logged.
        /// </summary>
        public static event LogCustomCounterHandler OnLogCustomCounter;


        /// <summary>
        /// Logs application counters.
        /// </summary>
        public static void LogApplicationCounters()
        {
            // Failures go to the event log instead of being thrown, so a failed health logging
            // pass never reaches the caller.
            try
            {
                List<Counter> counters;
                // With the external service on, system database counters are left to the service.
                // Each counter is then logged by only one side. Disabled counters and counters
                // marked with an error are skipped in both branches.
                if (HealthMonitoringHelper.UseExternalService)
                {
                    // Log only non-service counters (service counters are logged directly from service)
                    counters = HealthMonitoringManager.Counters.Where(c => c.Enabled && !c.Error && !HealthMonitoringManager.IsSystemDatabaseCounter(c.Key)).ToList();
                }
                else
                {
                    counters = HealthMonitoringManager.Counters.Where(c => c.Enabled && !c.Error).ToList();
                }
                LogCountersValues(counters);
            }
            catch (Exception ex)
            {
                // Do not throw exception
                EventLogProvider.LogException("HealthMonitoringLogHelper", "LogApplicationCounters", ex);
            }
        }


        /// <summary>
        /// Logs service counters.
        /// </summary>
        public static void LogServiceCounters()
        {
            try
            {
                // Log only counters for service
                List<Counter> counters = HealthMonitoringManager.Counters.Where(c => c.Enabled && !c.Error && HealthMonitoringManager.IsSystemDatabaseCounter(c.Key)).ToList();
                LogCountersValues(counters);
            }
            catch (Exception ex)
            {
                // Do not throw exception
                EventLogProvider.LogException("HealthMonitoringLogHelper", "LogServiceCounters", ex);
            }
        }


        /// <summary>
        /// Returns null for any key other than the two e-mail keys, so callers must handle null.
        /// </summary>
        private static CMSPerformanceCounter GetEmailsPerformanceCounter(string counterKey)
        {
            CMSPerformanceCounter counter = null;
            string where = null;

            // Both keys count only waiting e-mails. The error key counts those with a recorded last
            // send result, and the all key counts every waiting e-mail.
            if (counterKey == "erroremailsinqueue")
            {
                where = "EmailStatus = " + (int)EmailStatusEnum.Waiting + " AND (EmailLastSendResult <> '' AND EmailLastSendResult IS NOT NULL)";
                counter = ErrorEmailsInQueue;
            }
            else if (counterKey == "allemailsinqueue")
            {
                where = "EmailStatus = " + (int)EmailStatusEnum.Waiting;
                counter = AllEmailsInQueue;
            }
            else
            {
                return null;
            }

            DataSet ds = EmailInfoProvider.GetEmailCountForSites(where);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                bool siteCountersEnabled = HealthMonitoringHelper.SiteCountersEnabled;

                // Reset before the new figures are written, with the same flag that decides
                // whether per-site values follow.
                counter.Reset(siteCountersEnabled);
                // The global value, stored under a null site name, is the sum of all site rows.
                // For example, rows of 3 and 5 give 8.
                counter.SetValue(ValidationHelper.GetLong(ds.Tables[0].Compute("SUM(EmailCount)", null), 0), null);

                if (siteCountersEnabled)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        DataRow dr = ds.Tables[0].Rows[i];

                        // A row whose site ID gives no site name is counted in the total only and
                        // gets no per-site value.
                        string siteName = SiteInfoProvider.GetSiteName(ValidationHelper.GetInteger(dr["EmailSiteID"], 0));
                        if (!String.IsNullOrEmpty(siteName))
                        {
                            long value = ValidationHelper.GetLong(dr["EmailCount"], 0);

                            counter.SetValue(value, siteName);
                        }
                    }
                }
            }
            else
            {
                // No rows means no matching e-mails, so the counter is reset instead of keeping
                // the previous figures.
                counter.Reset(true);
            }

            return counter;
        }


        private static CMSPerformanceCounter GetTasksInQueuePerformanceCounter()
        {
            // Get waiting tasks in all sites
            string where = "TaskNextRunTime < N'" + FormHelper.GetDateTimeValueInDBCulture(DateTime.Now.ToString()) + "' AND TaskEnabled = 1";

            DataSet ds = TaskInfoProvider.GetTasks(where, null, 0, "COUNT(*) AS TaskCount");
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // The COUNT(*) query returns a single row, so only row 0 is read.
                long count = ValidationHelper.GetLong(ds.Tables[0].Rows[0]["TaskCount"], 0);

                TasksInQueue.SetValue(count);
            }
            else
            {
                TasksInQueue.Reset(true);
            }

            return TasksInQueue;
        }


        /// <summary>
        /// An unknown key gives 0. "onlineusers" is the sum of both groups, e.g. 4 authenticated
        /// plus 10 anonymous gives 14.
        /// </summary>
        private static long GetUserCount(string counterKey, string siteName)
        {
            long value = 0;

            int authenticated;
            int notauthenticated;

            // The anonymous count is the first out argument and the authenticated count is the
            // second.
            SessionManager.GetUsersNumber(siteName, null, true, false, out notauthenticated, out authenticated);

            switch (counterKey)
            {
                case "onlineusers":
                    value = (authenticated + notauthenticated);
                    break;

                case "authenticatedusers":
                    value = authenticated;
                    break;

                case "anonymousvisitors":
                    value = notauthenticated;
                    break;
            }

            return value;
        }


        /// <summary>
        /// Clear all application counters.
        /// </summary>
        public static void ClearApplicationCounters()
        {
            // Emails in queue performance counters
            ErrorEmailsInQueue.Clear();
            AllEmailsInQueue.Clear();

            // Tasks in queue performance counter
            TasksInQueue.Clear();

            // Threads
            CMSThread.RunningThreads.Clear();

            // Warnings counters
            EventLogProvider.Warnings.Clear();

            // Errors counters
            EventLogProvider.Errors.Clear();

            // Cache counters
            CacheHelper.Removed.Clear();
            CacheHelper.Expired.Clear();
            CacheHelper.DependencyChanged.Clear();
            CacheHelper.Underused.Clear();

            // Request counters
            RequestHelper.TotalPageRequests.Clear();
            RequestHelper.TotalSystemPageRequests.Clear();
            RequestHelper.TotalGetFileRequests.Clear();
            RequestHelper.TotalNonPageRequests.Clear();
            RequestHelper.TotalPageNotFoundRequests.Clear();
            RequestHelper.PendingRequests.Clear();
            RequestHelper.TotalPageRobotsTxtRequests.Clear();

            // Running tasks
            SchedulingExecutor.RunningTasks.Clear();

            // Running queries
            SqlHelperClass.RunningQueries.Clear();
        }

        #endregion
    }
}
