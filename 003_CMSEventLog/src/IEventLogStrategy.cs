namespace CMS.EventLog
{
    using System;

    /// <summary>
    /// Interface for Event Logstrategies
    /// </summary>
    public interface IEventLogStrategy
    {
        /// <summary>
        /// Logs event according to specified configuration of the derrived class
        /// </summary>
        /// <param name="eventType">Event log type</param>
        /// <param name="source">Event source</param>
        /// <param name="eventCode">Event code</param>
        /// <param name="eventDescription">Event description</param>
        /// <param name="exception">Exception, if event was cause by one</param>
        void LogEvent(string eventType, string source, string eventCode, string eventDescription = "", Exception exception = null);

        /// <summary>
        /// Logs event according to specified configuration of the derrived class
        /// </summary>
        /// <param name="eventObject">EventLog to be logged</param>
        void LogEvent(EventLogInfo eventObject);
    }
}
