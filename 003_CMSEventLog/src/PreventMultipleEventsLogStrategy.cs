namespace CMS.EventLog
{
    using System;

    using CMS.Base;

    /// <summary>
    /// Class for Prevent multiple events logging strategy
    /// </summary>
    public class PreventMultipleEventsLogStrategy : AbstractEventLogStrategy
    {
        /// <summary>
        /// Variable is used in unit test. Should not be set in other cases.
        /// </summary>
        private DateTime? mComparativeDateTime = null;

        /// <summary>
        /// Variable is used to lock before logging. This ensures that the event is logged only once.
        /// </summary>
        private static readonly object locker = new object();

        /// <summary>
        /// Minutes an event key stays suppressed after it was last recorded. Zero suppresses only
        /// until the clock moves past the stored time; a negative value lets every repeat through.
        /// </summary>
        private int mEventValidityExpirationPeriod = 15;

        /// <summary>
        /// Gets or sets the event validity expiration period - how many minutes it will take for the event to come back from the dead when needed.
        /// </summary>
        /// <value>The event validity expiration period.</value>
        public int EventValidityExpirationPeriod
        {
            get
            {
                return this.mEventValidityExpirationPeriod;
            }

            set
            {
                this.mEventValidityExpirationPeriod = value;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public PreventMultipleEventsLogStrategy()
        {
            // Use DefaultLoggingStrategy as a default chained strategy.
            // This value can be overwritten using AddChainedStrategy.
            this.mNextChainedStrategy = new DefaultLoggingStrategy();
        }

        /// <summary>
        /// Constructor which accepts chained strategy
        /// </summary>
        /// <param name="chainedStrategy">Strategy to be called after successful run of the current one.</param>
        public PreventMultipleEventsLogStrategy(AbstractEventLogStrategy chainedStrategy)
        {
            // Set passed chainedStrategy. If in the future want to specify different chained strategy use AddChainedStrategy method.
            this.mNextChainedStrategy = chainedStrategy;
        }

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
            EventLogInfo eventInfo = this.GetEventLogInfo(eventType, source, eventCode, eventDescription, exception);
            this.LogEvent(eventInfo);
        }

        /// <summary>
        /// Logs event according to specified configuration of the derrived class
        /// </summary>
        /// <param name="eventObject">EventLog to be logged</param>
        public override void LogEvent(EventLogInfo eventObject)
        {
            // Key is plain concatenation with no separator, so ("ab","c","d") and ("a","bc","d")
            // share one key and suppress each other.
            string key = this.GetKey(eventObject.EventType, eventObject.Source, eventObject.EventCode);

            // The lock is static, so every instance shares it, as they share the static buffer.
            // Checking the buffer, recording the time and logging all happen under it, so two
            // threads can't both see a key as new and log it twice.
            lock (locker)
            {
                if (this.EventShouldBeLogged(key))
                {
                    // The time is recorded before the next strategy runs. If that strategy throws,
                    // the key is still marked and repeats stay suppressed for the full period.
                    this.SaveToLoggedEvents(key, eventObject.EventTime);
                    // Runs only when no repeat is still inside the period. A skipped event is
                    // dropped and never reaches the next strategy.
                    this.mNextChainedStrategy.LogEvent(eventObject);
                }
            }
        }

        /// <summary>
        /// Comparative datetime against which decision of logging is made. Do not use in general code. Used for testing purposes.
        /// </summary>
        public DateTime ComparativeDateTime
        {
            get
            {
                if (!this.mComparativeDateTime.HasValue)
                {
                    // Without a test override, the check uses local wall-clock time, the same
                    // clock GetEventLogInfo stamps events with.
                    return DateTime.Now;
                }
                return this.mComparativeDateTime.Value;
            }
            set
            {
                this.mComparativeDateTime = value;
            }
        }

        #region Private methods

        /// <summary>
        /// Returns key which combines the event type, source and code.
        /// </summary>
        /// <param name="eventType">Event log type</param>
        /// <param name="source">Event source</param>
        /// <param name="eventCode">Event code</param>
        /// <returns>String which represent combinations of the parameters</returns>
        private string GetKey(string eventType, string source, string eventCode)
        {
            return eventType + source + eventCode;
        }

        /// <summary>
        /// Returns new instance of the EventLogInfo.
        /// </summary>
        /// <param name="eventType">Event log type</param>
        /// <param name="source">Event source</param>
        /// <param name="eventCode">Event code</param>
        /// <param name="eventDescription">Event description</param>
        /// <param name="exception">Exception, if event was cause by one</param>
        /// <param name="allowMultiple">Value indicating whether multiple events should be allowed.</param>
        /// <returns>Returns new instance of the EventLogInfo.</returns>
        private EventLogInfo GetEventLogInfo(string eventType, string source, string eventCode, string eventDescription, Exception exception, bool allowMultiple = true)
        {
            EventLogInfo eventInfo = new EventLogInfo(eventType, source, eventCode)
            {
                Exception = exception,
                EnableMultipleLogging = allowMultiple,
                EventDescription = eventDescription,
                EventTime = DateTime.Now
            };
            return eventInfo;
        }

        /// <summary>
        /// Saves log event to the logged events buffer.
        /// </summary>
        /// <param name="key">Key which represents column values which are used in decision.</param>
        /// <param name="entry">The date when last time was the event added to the table.</param>
        private void SaveToLoggedEvents(string key, DateTime entry)
        {
            if (this.IsEventAlreadyLogged(key))
            {
                // Remove then Add updates the entry without tripping Add's duplicate-key failure.
                EventLogStrategies.LoggedEventsBuffer.Remove(key);
            }

            // The stored time is the event's own EventTime, not the time of the check. An old
            // EventTime can make the entry count as expired on the next repeat.
            EventLogStrategies.LoggedEventsBuffer.Add(key, entry);
        }

        /// <summary>
        /// Determines whether event is expired or not.
        /// </summary>
        /// <param name="key">Key which represents column values which are used in decision.</param>
        /// <returns>True value if is expired, otherwise false.</returns>
        private bool IsEventExpired(string key)
        {
            // Only called after ContainsKey returned true, and under the lock, so the indexer
            // finds the key.
            DateTime date = EventLogStrategies.LoggedEventsBuffer[key];

            // After this time, the event will be logged again.
            DateTime expirationDateTime = date.AddMinutes(this.EventValidityExpirationPeriod);
            // Strictly later: with period 15 and an entry at 10:00, an event at exactly 10:15 is
            // still suppressed, and 10:15:01 is logged.
            if (this.ComparativeDateTime > expirationDateTime)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether event already logged.
        /// </summary>
        /// <param name="key">Key which represents column values which are used in decision.</param>
        /// <returns>True value if contains, otherwise false.</returns>
        private bool IsEventAlreadyLogged(string key)
        {
            return EventLogStrategies.LoggedEventsBuffer.ContainsKey(key);
        }

        /// <summary>
        /// Determines whether event should be logged.
        /// </summary>
        /// <param name="key">Key which represents column values which are used in decision.</param>
        /// <returns>True value if the event should be logged, otherwise false.</returns>
        private bool EventShouldBeLogged(string key)
        {
            if (this.IsEventAlreadyLogged(key))
            {
                // Event already logged.

                // If the event is expired indicate to the caller to log the event.
                if (this.IsEventExpired(key))
                {
                    return true;
                }
                return false;
            }

            // A key not seen before is always logged. The buffer is never pruned, so every
            // distinct key stays in memory for as long as the process runs.
            return true;
        }

        #endregion Private methods
    }
}
