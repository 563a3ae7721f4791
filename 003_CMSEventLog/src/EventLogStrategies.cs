namespace CMS.EventLog
{
    using System;
    using System.Collections.Generic;

    using CMS.Base;

    /// <summary>
    /// Stores static dictionary used by PreventMultipleEventsLogStrategy class
    /// </summary>
    public class EventLogStrategies
    {
        /// <summary>
        /// Dictionary is used only in PreventMultipleEventsLogStrategy. This way it can persist during multiple HTTP requests as long as the application is running.
        /// </summary>
        private static SafeDictionary<string, DateTime> mLoggedEvents;

        /// <summary>
        /// Gets or sets current Event Log strategy of this instance.
        /// </summary>
        public IEventLogStrategy CurrentEventlogStrategy { get; set; }

        /// <summary>
        /// Gets (and creates if not initialized) dictionary, which is used by PreventMultipleEventsLogStrategy to store info about
        /// previously logged events.
        /// This dictionary is kept in static class so it persist across multiple HTTP requests.
        /// </summary>
        public static SafeDictionary<string, DateTime> LoggedEventsBuffer
        {
            get
            {
                // Lazy creation with no lock. Two first callers at once could each build a
                // dictionary, and one thread's entries would be lost.
                // PreventMultipleEventsLogStrategy only reaches this inside its lock.
                if (mLoggedEvents == null)
                {
                    mLoggedEvents = new SafeDictionary<string, DateTime>();
                }
                // The same static instance serves every strategy and every request for the whole
                // life of the process, so suppression works across instances.
                return mLoggedEvents;
            }
        }
    }
}
