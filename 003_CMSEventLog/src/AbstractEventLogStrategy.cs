namespace CMS.EventLog
{
    using System;

    /// <summary>
    /// Abstract class for Event Logstrategies
    /// </summary>
    public abstract class AbstractEventLogStrategy : IEventLogStrategy
    {
        #region "Variables"

        /// <summary>
        /// Next chained strategy (in case of Chain of Responsibility pattern).
        /// </summary>
        protected AbstractEventLogStrategy mNextChainedStrategy;

        #endregion "Variables"

        #region "Public methods"

        /// <summary>
        /// Logs event according to specified configuration of the derrived class
        /// </summary>
        /// <param name="eventType">Event log type</param>
        /// <param name="source">Event source</param>
        /// <param name="eventCode">Event code</param>
        /// <param name="eventDescription">Event description</param>
        /// <param name="exception">Exception, if event was cause by one</param>
        public abstract void LogEvent(string eventType, string source, string eventCode, string eventDescription = "", Exception exception = null);

        /// <summary>
        /// Logs event according to specified configuration of the derrived class
        /// </summary>
        /// <param name="eventObject">EventLog to be logged</param>
        public abstract void LogEvent(EventLogInfo eventObject);

        /// <summary>
        /// Handles chaining of the strategies.
        /// </summary>
        /// <param name="chainedStrategy">Strategy which should be called after the current strategy finishes its logic.</param>
        public void AddChainedStrategy(AbstractEventLogStrategy chainedStrategy)
        {
            // Replaces any strategy set earlier rather than appending to it, so each strategy
            // holds exactly one successor. The chain is only as long as each link makes it, and a
            // strategy that never calls its successor ends the chain there.
            this.mNextChainedStrategy = chainedStrategy;
        }

        #endregion "Public methods"
    }
}
