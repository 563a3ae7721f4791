using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(OrderStatusInfo), OrderStatusInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Order status info data container class.
    /// </summary>
    [Serializable]
    public class OrderStatusInfo : AbstractInfo<OrderStatusInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.orderstatus";

        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.OrderStatusInfoProvider), OBJECT_TYPE, "ecommerce.orderstatus", "StatusID", "StatusLastModified", "StatusGUID", "StatusName", "StatusDisplayName", null, null, null, null);

        /// <summary>
        /// Constructor - creates an empty object.
        /// </summary>
        public OrderStatusInfo()
            : base(TYPEINFO)
        {
        }

        /// <summary>
        /// Constructor - creates a new object from the given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the object data</param>
        public OrderStatusInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }

        /// <summary>
        /// Status ID.
        /// </summary>
        public virtual int StatusID
        {
            get { return GetIntegerValue("StatusID", 0); }
            set { SetValue("StatusID", value); }
        }

        /// <summary>
        /// Code name.
        /// </summary>
        public virtual string StatusName
        {
            get { return GetStringValue("StatusName", ""); }
            set { SetValue("StatusName", value); }
        }

        /// <summary>
        /// Display name.
        /// </summary>
        public virtual string StatusDisplayName
        {
            get { return GetStringValue("StatusDisplayName", ""); }
            set { SetValue("StatusDisplayName", value); }
        }

        /// <summary>
        /// Position of the status in the order workflow.
        /// </summary>
        public virtual int StatusOrder
        {
            get { return GetIntegerValue("StatusOrder", 0); }
            set { SetValue("StatusOrder", value); }
        }

        /// <summary>
        /// Whether the status is enabled.
        /// </summary>
        public virtual bool StatusEnabled
        {
            get { return GetBooleanValue("StatusEnabled", false); }
            set { SetValue("StatusEnabled", value); }
        }

        /// <summary>
        /// Color of the status in lists.
        /// </summary>
        public virtual string StatusColor
        {
            get { return GetStringValue("StatusColor", ""); }
            set { SetValue("StatusColor", value); }
        }

        /// <summary>
        /// Whether a change to this status is notified by e-mail.
        /// </summary>
        public virtual bool StatusSendNotification
        {
            get { return GetBooleanValue("StatusSendNotification", false); }
            set { SetValue("StatusSendNotification", value); }
        }

        /// <summary>
        /// Status GUID.
        /// </summary>
        public virtual Guid StatusGUID
        {
            get { return GetGuidValue("StatusGUID", Guid.Empty); }
            set { SetValue("StatusGUID", value); }
        }

        /// <summary>
        /// Time of the last change.
        /// </summary>
        public virtual DateTime StatusLastModified
        {
            get { return GetDateTimeValue("StatusLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("StatusLastModified", value); }
        }
    }
}
