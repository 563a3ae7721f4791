using System;
using System.Data;

using CMS.DataEngine;
using CMS.TreeEngine;

namespace CMS.Newsletter
{
    /// <summary>
    /// Newsletter subscriber (table Newsletter_Subscriber, class newsletter.subscriber).
    /// </summary>
    [Serializable]
    public class Subscriber : AbstractInfo<Subscriber>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(SubscriberProvider), "newsletter.subscriber", "newsletter.subscriber", "SubscriberID", "SubscriberLastModified", "SubscriberGUID", null, "SubscriberEmail", null, "SubscriberSiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public Subscriber()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public Subscriber(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Creates a copy of the data.
        /// </summary>
        public Subscriber(IDataClass sourceData)
            : base(TYPEINFO, sourceData, false)
        {
        }


        /// <summary>
        /// Custom data of the subscriber (column SubscriberCustomData).
        /// </summary>
        public virtual CustomData SubscriberCustomData
        {
            get
            {
                if (mCustomData == null)
                {
                    mCustomData = new CustomData();
                    mCustomData.LoadData(GetStringValue("SubscriberCustomData", ""));
                }
                return mCustomData;
            }
        }

        [NonSerialized]
        private CustomData mCustomData;

        /// <summary>
        /// Subscriber ID.
        /// </summary>
        public virtual int SubscriberID
        {
            get { return GetIntegerValue("SubscriberID", 0); }
            set { SetValue("SubscriberID", value); }
        }

        /// <summary>
        /// E-mail address.
        /// </summary>
        public virtual string SubscriberEmail
        {
            get { return GetStringValue("SubscriberEmail", ""); }
            set { SetValue("SubscriberEmail", value); }
        }

        /// <summary>
        /// First name.
        /// </summary>
        public virtual string SubscriberFirstName
        {
            get { return GetStringValue("SubscriberFirstName", ""); }
            set { SetValue("SubscriberFirstName", value); }
        }

        /// <summary>
        /// Last name.
        /// </summary>
        public virtual string SubscriberLastName
        {
            get { return GetStringValue("SubscriberLastName", ""); }
            set { SetValue("SubscriberLastName", value); }
        }

        /// <summary>
        /// Full name.
        /// </summary>
        public virtual string SubscriberFullName
        {
            get { return GetStringValue("SubscriberFullName", ""); }
            set { SetValue("SubscriberFullName", value); }
        }

        /// <summary>
        /// Site ID.
        /// </summary>
        public virtual int SubscriberSiteID
        {
            get { return GetIntegerValue("SubscriberSiteID", 0); }
            set { SetValue("SubscriberSiteID", value); }
        }

        /// <summary>
        /// GUID.
        /// </summary>
        public virtual Guid SubscriberGUID
        {
            get { return GetGuidValue("SubscriberGUID", Guid.Empty); }
            set { SetValue("SubscriberGUID", value); }
        }

        /// <summary>
        /// Type: null for an e-mail subscriber, cms.user, cms.role or om.contactgroup.
        /// </summary>
        public virtual string SubscriberType
        {
            get { return GetStringValue("SubscriberType", ""); }
            set { SetValue("SubscriberType", value); }
        }

        /// <summary>
        /// ID of the user, role or contact group.
        /// </summary>
        public virtual int SubscriberRelatedID
        {
            get { return GetIntegerValue("SubscriberRelatedID", 0); }
            set { SetValue("SubscriberRelatedID", value); }
        }

        /// <summary>
        /// Number of bounced mails.
        /// </summary>
        public virtual int SubscriberBounces
        {
            get { return GetIntegerValue("SubscriberBounces", 0); }
            set { SetValue("SubscriberBounces", value); }
        }

        /// <summary>
        /// Last change.
        /// </summary>
        public virtual DateTime SubscriberLastModified
        {
            get { return GetDateTimeValue("SubscriberLastModified", DateTime.MinValue); }
            set { SetValue("SubscriberLastModified", (value == DateTime.MinValue) ? null : (object)value); }
        }
    }
}
