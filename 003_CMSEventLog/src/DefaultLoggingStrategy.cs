namespace CMS.EventLog
{
    using System;

    /// <summary>
    /// Class for Default event logging strategy
    /// </summary>
    public class DefaultLoggingStrategy : AbstractEventLogStrategy
    {
        /// <summary>
        /// Logs event according to specified configuration of the derrived class
        /// </summary>
        /// <param name="eventType">Event log type</param>
        /// <param name="source">Event source</param>
        /// <param name="eventCode">Event code</param>
        /// <param name="eventDescription">Event description</param>
        /// <param name="exception">Exception, if event was cause by one</param>
        public override void LogEvent(string eventType, string source, string eventCode, string eventDescription = "", Exception exception = null)
        {
            // EnableMultipleLogging is forced to true because repeat suppression belongs to the
            // strategies placed ahead of this one. This strategy passes on every event it
            // receives.
            EventLogInfo eventInfo = new EventLogInfo(eventType, source, eventCode)
            {
                EventDescription = eventDescription,
                Exception = exception,
                EnableMultipleLogging = true
            };
            // Both flags are passed as false here and in the overload below, so events built here
            // and events handed in are logged the same way.
            EventLogProvider.LogEvent(eventInfo, false, false);
        }

        /// <summary>
        /// Logs event according to specified configuration of the derrived class
        /// </summary>
        /// <param name="eventObject">EventLog to be logged</param>
        public override void LogEvent(EventLogInfo eventObject)
        {
            // Passes the caller's object through unchanged; whatever EnableMultipleLogging it
            // already carries is kept.
            EventLogProvider.LogEvent(eventObject, false, false);
        }
    }
}
