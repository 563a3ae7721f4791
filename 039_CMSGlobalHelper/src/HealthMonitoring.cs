using System;
using System.Collections.Generic;
using System.Linq;

using CMS.SettingsProvider;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// One health monitoring counter: its key and whether it is logged.
    /// </summary>
    public class Counter
    {
        /// <summary>
        /// Creates the enabled counter of the key.
        /// </summary>
        public Counter(string key)
        {
            Key = key;
            Enabled = true;
        }


        /// <summary>
        /// Key of the counter (lower case, e.g. "onlineusers").
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// True if the counter is logged.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// True once reading the counter failed; such a counter is no longer logged.
        /// </summary>
        public bool Error { get; set; }
    }


    /// <summary>
    /// The health monitoring counters the application logs.
    /// </summary>
    public static class HealthMonitoringManager
    {
        /// <summary>
        /// Keys of the counters whose values come from the system database (e-mail and scheduler queues);
        /// the external monitoring service, when used, logs these itself.
        /// </summary>
        private static readonly string[] mSystemDatabaseKeys = { "erroremailsinqueue", "allemailsinqueue", "tasksinqueue" };

        private static readonly List<Counter> mCounters = mSystemDatabaseKeys
            .Concat(new[] { "onlineusers", "authenticatedusers", "anonymousvisitors" })
            .Select(key => new Counter(key))
            .ToList();


        /// <summary>
        /// All counters: e-mails with an error and all e-mails in the queue, scheduler tasks waiting,
        /// online users, authenticated users and anonymous visitors.
        /// </summary>
        public static IEnumerable<Counter> Counters
        {
            get
            {
                return mCounters;
            }
        }


        /// <summary>
        /// True for the counters read from the system database (e-mail and task queues).
        /// </summary>
        /// <param name="key">Counter key</param>
        public static bool IsSystemDatabaseCounter(string key)
        {
            return mSystemDatabaseKeys.Contains(key, StringComparer.OrdinalIgnoreCase);
        }
    }


    /// <summary>
    /// Settings of the health monitoring.
    /// </summary>
    public static class HealthMonitoringHelper
    {
        /// <summary>
        /// True if an external service logs the system database counters (settings key
        /// CMSHealthMonitoringUseExternalService, default false).
        /// </summary>
        public static bool UseExternalService
        {
            get
            {
                return ValidationHelper.GetBoolean(SettingsKeyProvider.GetValue("CMSHealthMonitoringUseExternalService"), false);
            }
        }


        /// <summary>
        /// True if the counters are logged per site too (settings key CMSHealthMonitoringSiteCounters, default true).
        /// </summary>
        public static bool SiteCountersEnabled
        {
            get
            {
                return ValidationHelper.GetBoolean(SettingsKeyProvider.GetValue("CMSHealthMonitoringSiteCounters"), true);
            }
        }
    }
}
