using System;
using System.Collections.Generic;

using CMS.EventLog;
using CMS.GlobalHelper;
using CMS.SiteProvider;

namespace CMS.CMSHelper
{
    /// <summary>
    /// Computes the health monitoring counters and logs their values: each logged counter keeps its
    /// last global and per-site values under its key.
    /// </summary>
    public partial class HealthMonitoringLogHelper
    {
        private static readonly Dictionary<string, CMSPerformanceCounter> mUserCounters = new Dictionary<string, CMSPerformanceCounter>(StringComparer.OrdinalIgnoreCase);

        private static readonly Dictionary<string, CMSPerformanceCounter> mLoggedCounters = new Dictionary<string, CMSPerformanceCounter>(StringComparer.OrdinalIgnoreCase);


        /// <summary>
        /// Values logged last for the counter with the key (null when it was never logged).
        /// </summary>
        public static CMSPerformanceCounter GetLoggedCounter(string counterKey)
        {
            lock (mLoggedCounters)
            {
                CMSPerformanceCounter counter;
                return mLoggedCounters.TryGetValue(counterKey, out counter) ? counter : null;
            }
        }


        /// <summary>
        /// Computes each counter and logs its values. A counter whose computation fails is marked
        /// with an error (so later passes skip it) and the failure goes to the event log.
        /// </summary>
        private static void LogCountersValues(List<Counter> counters)
        {
            foreach (Counter counter in counters)
            {
                CMSPerformanceCounter values;
                try
                {
                    values = GetCounterValues(counter);
                }
                catch (Exception ex)
                {
                    counter.Error = true;
                    EventLogProvider.LogException("HealthMonitoringLogHelper", "LogCounter", ex, 0, "Counter " + counter.Key);
                    continue;
                }

                // A counter nobody computes (no source and no custom handler) is not logged
                if (values != null)
                {
                    lock (mLoggedCounters)
                    {
                        mLoggedCounters[counter.Key] = values;
                    }
                }
            }
        }


        /// <summary>
        /// The counter holding the current values of the counter: the e-mail, task and user
        /// counters are computed here, any other comes from the OnLogCustomCounter handlers.
        /// </summary>
        private static CMSPerformanceCounter GetCounterValues(Counter counter)
        {
            switch (counter.Key.ToLowerInvariant())
            {
                case "erroremailsinqueue":
                case "allemailsinqueue":
                    return GetEmailsPerformanceCounter(counter.Key.ToLowerInvariant());

                case "tasksinqueue":
                    return GetTasksInQueuePerformanceCounter();

                case "onlineusers":
                case "authenticatedusers":
                case "anonymousvisitors":
                    return GetUsersPerformanceCounter(counter.Key.ToLowerInvariant());

                default:
                    return (OnLogCustomCounter != null) ? OnLogCustomCounter(counter) : null;
            }
        }


        /// <summary>
        /// Online user counter with the global value and, when site counters are on, a value per site.
        /// </summary>
        private static CMSPerformanceCounter GetUsersPerformanceCounter(string counterKey)
        {
            CMSPerformanceCounter counter;
            lock (mUserCounters)
            {
                if (!mUserCounters.TryGetValue(counterKey, out counter))
                {
                    mUserCounters[counterKey] = counter = new CMSPerformanceCounter();
                }
            }

            bool siteCountersEnabled = HealthMonitoringHelper.SiteCountersEnabled;
            counter.Reset(siteCountersEnabled);
            counter.SetValue(GetUserCount(counterKey, null), null);
            if (siteCountersEnabled)
            {
                foreach (SiteInfo site in SiteInfoProvider.GetSites())
                {
                    counter.SetValue(GetUserCount(counterKey, site.SiteName), site.SiteName);
                }
            }

            return counter;
        }
    }
}
