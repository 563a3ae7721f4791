using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.EventLog
{
    /// <summary>
    /// One event of the event log (table CMS_EventLog, class CMS.EventLog).
    /// </summary>
    [Serializable]
    public class EventLogInfo : AbstractInfo<EventLogInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = EventLogObjectType.EVENT;


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(EventLogProvider), OBJECT_TYPE, "CMS.EventLog", "EventID", null, null, null, null, null, "SiteID", null, null)
        {
            ModuleName = EventLogModule.MODULE_NAME,
        };


        /// <summary>
        /// Creates an empty event.
        /// </summary>
        public EventLogInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the event from a row of CMS_EventLog.
        /// </summary>
        public EventLogInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Creates an event of the type, source and code that happens now.
        /// </summary>
        public EventLogInfo(string eventType, string source, string eventCode)
            : this()
        {
            EventType = eventType;
            Source = source;
            EventCode = eventCode;
            EventTime = DateTime.Now;
        }


        public virtual int EventID
        {
            get { return GetIntegerValue("EventID", 0); }
            set { SetValue("EventID", value); }
        }


        /// <summary>
        /// One-letter type, see <see cref="CMS.EventLog.EventType"/>.
        /// </summary>
        public virtual string EventType
        {
            get { return GetStringValue("EventType", ""); }
            set { SetValue("EventType", value); }
        }


        public virtual DateTime EventTime
        {
            get { return GetDateTimeValue("EventTime", DateTimeHelper.ZERO_TIME); }
            set { SetValue("EventTime", value); }
        }


        public virtual string Source
        {
            get { return GetStringValue("Source", ""); }
            set { SetValue("Source", value); }
        }


        public virtual string EventCode
        {
            get { return GetStringValue("EventCode", ""); }
            set { SetValue("EventCode", value); }
        }


        public virtual int UserID
        {
            get { return GetIntegerValue("UserID", 0); }
            set { SetValue("UserID", value); }
        }


        public virtual string UserName
        {
            get { return GetStringValue("UserName", ""); }
            set { SetValue("UserName", value); }
        }


        public virtual string IPAddress
        {
            get { return GetStringValue("IPAddress", ""); }
            set { SetValue("IPAddress", value); }
        }


        public virtual int NodeID
        {
            get { return GetIntegerValue("NodeID", 0); }
            set { SetValue("NodeID", value); }
        }


        public virtual string DocumentName
        {
            get { return GetStringValue("DocumentName", ""); }
            set { SetValue("DocumentName", value); }
        }


        public virtual string EventDescription
        {
            get { return GetStringValue("EventDescription", ""); }
            set { SetValue("EventDescription", value); }
        }


        public virtual string EventUrl
        {
            get { return GetStringValue("EventUrl", ""); }
            set { SetValue("EventUrl", value); }
        }


        public virtual int SiteID
        {
            get { return GetIntegerValue("SiteID", 0); }
            set { SetValue("SiteID", value); }
        }


        public virtual string EventMachineName
        {
            get { return GetStringValue("EventMachineName", ""); }
            set { SetValue("EventMachineName", value); }
        }


        public virtual string EventUserAgent
        {
            get { return GetStringValue("EventUserAgent", ""); }
            set { SetValue("EventUserAgent", value); }
        }


        public virtual string EventUrlReferrer
        {
            get { return GetStringValue("EventUrlReferrer", ""); }
            set { SetValue("EventUrlReferrer", value); }
        }


        /// <summary>
        /// Exception the event was caused by; not stored, its text is written into the description.
        /// </summary>
        [NonSerialized]
        private Exception mException;

        public virtual Exception Exception
        {
            get { return mException; }
            set { mException = value; }
        }


        /// <summary>
        /// False: the event is not written when it repeats the event last written (same type, source, code and description).
        /// </summary>
        public virtual bool EnableMultipleLogging { get; set; }
    }
}
