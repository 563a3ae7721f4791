using System;
using System.Web;

using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.EventLog
{
    /// <summary>
    /// Writes events into the event log (CMS_EventLog): the older instance calls and the newer static ones.
    /// </summary>
    public class EventLogProvider : AbstractInfoProvider<EventLogInfo, EventLogProvider>
    {
        private static readonly object mLastLock = new object();

        /// <summary>
        /// Type, source, code and description of the event last written, for events that must not repeat it.
        /// </summary>
        private static string mLastEventKey;


        /// <summary>
        /// Warnings logged (health monitoring counter).
        /// </summary>
        public static CMSPerformanceCounter Warnings { get; } = new CMSPerformanceCounter();


        /// <summary>
        /// Errors logged (health monitoring counter).
        /// </summary>
        public static CMSPerformanceCounter Errors { get; } = new CMSPerformanceCounter();


        public EventLogProvider()
        {
        }


        #region "Older instance API"

        /// <summary>
        /// Logs the exception as an error event.
        /// </summary>
        public void LogEvent(string source, string eventCode, Exception ex)
        {
            LogException(source, eventCode, ex);
        }


        /// <summary>
        /// Logs the event with all its values; empty request values are taken from the current request.
        /// </summary>
        public void LogEvent(string eventType, DateTime eventTime, string source, string eventCode, int userId, string userName, int nodeId, string documentName, string ipAddress, string description, int siteId, string eventUrl)
        {
            LogEvent(NewEvent(eventType, eventTime, source, eventCode, userId, userName, nodeId, documentName, ipAddress, description, siteId, eventUrl), false, false);
        }


        /// <summary>
        /// New event with the values, logged every time (EnableMultipleLogging).
        /// </summary>
        internal static EventLogInfo NewEvent(string eventType, DateTime eventTime, string source, string eventCode, int userId, string userName, int nodeId, string documentName, string ipAddress, string description, int siteId, string eventUrl)
        {
            return new EventLogInfo(eventType, source, eventCode)
            {
                EventTime = eventTime,
                UserID = userId,
                UserName = userName,
                NodeID = nodeId,
                DocumentName = documentName,
                IPAddress = ipAddress,
                EventDescription = description,
                SiteID = siteId,
                EventUrl = eventUrl,
                EnableMultipleLogging = true
            };
        }

        #endregion


        #region "Newer static API"

        /// <summary>
        /// Logs the exception as an error event; the message, when given, precedes the exception text.
        /// </summary>
        /// <param name="logOnce">True: not written when it repeats the event last written</param>
        public static void LogException(string source, string eventCode, Exception ex, int siteId = 0, string message = null, bool logOnce = false)
        {
            var info = new EventLogInfo(EventType.ERROR, source, eventCode)
            {
                EventDescription = message,
                Exception = ex,
                SiteID = siteId,
                EnableMultipleLogging = !logOnce
            };
            LogEvent(info, false, false);
        }


        /// <summary>
        /// Logs the event of the type (see <see cref="EventType"/>).
        /// </summary>
        public static void LogEvent(string eventType, string source, string eventCode, string description = null)
        {
            LogEvent(new EventLogInfo(eventType, source, eventCode) { EventDescription = description, EnableMultipleLogging = true }, false, false);
        }


        /// <summary>
        /// Writes the event. Its exception's text is appended to the description, a missing time becomes now.
        /// An event with EnableMultipleLogging false is skipped when it repeats the event last written.
        /// </summary>
        /// <param name="eventObject">Event; null is ignored</param>
        /// <param name="logDirectly">True: the values are written as given; false: empty machine name, URL, IP address, user agent and referrer are taken from this machine and the current request</param>
        /// <param name="throwOnFailure">True: a failed write throws; false: it is swallowed, so logging in an error path never fails the caller</param>
        public static void LogEvent(EventLogInfo eventObject, bool logDirectly, bool throwOnFailure)
        {
            if (eventObject == null)
            {
                return;
            }

            try
            {
                if (eventObject.Exception != null)
                {
                    string description = eventObject.EventDescription;
                    eventObject.EventDescription = (String.IsNullOrEmpty(description) ? "" : description + "\r\n\r\n") + eventObject.Exception;
                    eventObject.Exception = null;
                }
                if (eventObject.EventTime == DateTimeHelper.ZERO_TIME)
                {
                    eventObject.EventTime = DateTime.Now;
                }
                if (!logDirectly)
                {
                    FillContext(eventObject);
                }

                string key = String.Join("\n", eventObject.EventType, eventObject.Source, eventObject.EventCode, eventObject.EventDescription);
                lock (mLastLock)
                {
                    if (!eventObject.EnableMultipleLogging && (key == mLastEventKey))
                    {
                        return;
                    }
                    ProviderObject.SetInfo(eventObject);
                    mLastEventKey = key;
                }
            }
            catch (Exception)
            {
                if (throwOnFailure)
                {
                    throw;
                }
            }
        }

        #endregion


        /// <summary>
        /// Fills the empty machine name and the empty values of the current request, when there is one.
        /// </summary>
        private static void FillContext(EventLogInfo info)
        {
            if (String.IsNullOrEmpty(info.EventMachineName))
            {
                info.EventMachineName = Environment.MachineName;
            }

            HttpRequest request;
            try
            {
                request = (HttpContext.Current != null) ? HttpContext.Current.Request : null;
            }
            catch (HttpException)
            {
                // No request at the application start
                request = null;
            }
            if (request == null)
            {
                return;
            }

            if (String.IsNullOrEmpty(info.EventUrl))
            {
                info.EventUrl = request.RawUrl;
            }
            if (String.IsNullOrEmpty(info.IPAddress))
            {
                info.IPAddress = request.UserHostAddress;
            }
            if (String.IsNullOrEmpty(info.EventUserAgent))
            {
                info.EventUserAgent = request.UserAgent;
            }
            if (String.IsNullOrEmpty(info.EventUrlReferrer) && (request.UrlReferrer != null))
            {
                info.EventUrlReferrer = request.UrlReferrer.ToString();
            }
        }
    }
}
