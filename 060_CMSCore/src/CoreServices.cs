using System;

using CMS.DataEngine;
using CMS.EventLog;
using CMS.GlobalHelper;

namespace CMS.Core
{
    /// <summary>
    /// The services the framework code calls without knowing their providers.
    /// </summary>
    public static class CoreServices
    {
        private static readonly EventLogService mEventLog = new EventLogService();
        private static readonly LocalizationService mLocalization = new LocalizationService();


        /// <summary>
        /// Event log.
        /// </summary>
        public static EventLogService EventLog
        {
            get
            {
                return mEventLog;
            }
        }


        /// <summary>
        /// Resource strings.
        /// </summary>
        public static LocalizationService Localization
        {
            get
            {
                return mLocalization;
            }
        }
    }


    /// <summary>
    /// Writes events to the event log through EventLogProvider; nothing is written inside a
    /// CMSActionContext with LogEvents off, or when the event log can't be written.
    /// </summary>
    public class EventLogService : IEventLogService
    {
        /// <summary>
        /// Logs the event.
        /// </summary>
        /// <param name="eventType">Event type: I (information), W (warning) or E (error)</param>
        /// <param name="source">Source of the event</param>
        /// <param name="eventCode">Event code</param>
        /// <param name="eventDescription">Description</param>
        public void LogEvent(string eventType, string source, string eventCode, string eventDescription)
        {
            if (CMSActionContext.CurrentLogEvents)
            {
                Log(() => EventLogProvider.LogEvent(eventType, source, eventCode, eventDescription));
            }
        }


        /// <summary>
        /// Logs the exception as an error event.
        /// </summary>
        public void LogException(string source, string eventCode, Exception ex)
        {
            if (CMSActionContext.CurrentLogEvents)
            {
                Log(() => EventLogProvider.LogException(source, eventCode, ex));
            }
        }


        /// <summary>
        /// Logs the exception as an error event; logInDebug is not used (no event log debug here).
        /// </summary>
        public void LogException(string source, string eventCode, Exception ex, bool logInDebug)
        {
            LogException(source, eventCode, ex);
        }


        /// <summary>
        /// Logs an error event.
        /// </summary>
        public void LogError(string source, string eventCode, string eventDescription)
        {
            LogEvent("E", source, eventCode, eventDescription);
        }


        /// <summary>
        /// Writes the event; an event log that can't be written (no database) doesn't fail the caller.
        /// </summary>
        private static void Log(Action write)
        {
            try
            {
                write();
            }
            catch (Exception)
            {
            }
        }
    }


    /// <summary>
    /// Resource strings of the application (ResHelper).
    /// </summary>
    public class LocalizationService
    {
        /// <summary>
        /// Resource string of the key, or the key itself if there is none. The application has one set of
        /// resource strings, so the culture and the fallback to the default culture change nothing.
        /// </summary>
        public string GetString(string resourceKey, string culture = null, bool useDefault = true)
        {
            return ResHelper.GetString(resourceKey);
        }
    }
}
