using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(CreditEventInfo), CreditEventInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Change of a customer's credit (table COM_CustomerCreditHistory); the customer's credit is the sum of the changes.
    /// </summary>
    [Serializable]
    public class CreditEventInfo : AbstractInfo<CreditEventInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.customercredithistory";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.CreditEventInfoProvider), OBJECT_TYPE, "ecommerce.customercredithistory", "EventID", "EventCreditLastModified", "EventCreditGUID", null, "EventName", null, "EventSiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public CreditEventInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public CreditEventInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// EventID.
        /// </summary>
        public virtual int EventID
        {
            get { return GetIntegerValue("EventID", 0); }
            set { SetValue("EventID", value); }
        }


        /// <summary>
        /// EventName.
        /// </summary>
        public virtual string EventName
        {
            get { return GetStringValue("EventName", ""); }
            set { SetValue("EventName", value); }
        }


        /// <summary>
        /// EventDescription.
        /// </summary>
        public virtual string EventDescription
        {
            get { return GetStringValue("EventDescription", ""); }
            set { SetValue("EventDescription", value); }
        }


        /// <summary>
        /// EventCreditChange: the amount added to (or, negative, taken from) the customer's credit.
        /// </summary>
        public virtual double EventCreditChange
        {
            get { return GetDoubleValue("EventCreditChange", 0); }
            set { SetValue("EventCreditChange", value); }
        }


        /// <summary>
        /// EventDate.
        /// </summary>
        public virtual DateTime EventDate
        {
            get { return GetDateTimeValue("EventDate", DateTimeHelper.ZERO_TIME); }
            set { SetValue("EventDate", value); }
        }


        /// <summary>
        /// EventCustomerID.
        /// </summary>
        public virtual int EventCustomerID
        {
            get { return GetIntegerValue("EventCustomerID", 0); }
            set { SetValue("EventCustomerID", value); }
        }


        /// <summary>
        /// EventSiteID.
        /// </summary>
        public virtual int EventSiteID
        {
            get { return GetIntegerValue("EventSiteID", 0); }
            set { SetValue("EventSiteID", value); }
        }
    }
}
