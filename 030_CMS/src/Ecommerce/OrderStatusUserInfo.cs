using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(OrderStatusUserInfo), OrderStatusUserInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Record of an order's status change (order status history).
    /// </summary>
    [Serializable]
    public class OrderStatusUserInfo : AbstractInfo<OrderStatusUserInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.orderstatususer";

        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(null, OBJECT_TYPE, "ecommerce.orderstatususer", "OrderStatusUserID", null, null, null, null, null, null, null, null);

        /// <summary>
        /// Constructor - creates an empty object.
        /// </summary>
        public OrderStatusUserInfo()
            : base(TYPEINFO)
        {
        }

        /// <summary>
        /// Constructor - creates a new object from the given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the object data</param>
        public OrderStatusUserInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }

        /// <summary>
        /// Record ID.
        /// </summary>
        public virtual int OrderStatusUserID
        {
            get { return GetIntegerValue("OrderStatusUserID", 0); }
            set { SetValue("OrderStatusUserID", value); }
        }

        /// <summary>
        /// Order ID.
        /// </summary>
        public virtual int OrderID
        {
            get { return GetIntegerValue("OrderID", 0); }
            set { SetValue("OrderID", value); }
        }

        /// <summary>
        /// Status before the change.
        /// </summary>
        public virtual int FromStatusID
        {
            get { return GetIntegerValue("FromStatusID", 0); }
            set { SetValue("FromStatusID", value); }
        }

        /// <summary>
        /// Status after the change.
        /// </summary>
        public virtual int ToStatusID
        {
            get { return GetIntegerValue("ToStatusID", 0); }
            set { SetValue("ToStatusID", value); }
        }

        /// <summary>
        /// ID of the user who changed the status.
        /// </summary>
        public virtual int ChangedByUserID
        {
            get { return GetIntegerValue("ChangedByUserID", 0); }
            set { SetValue("ChangedByUserID", value); }
        }

        /// <summary>
        /// Time of the change.
        /// </summary>
        public virtual DateTime Date
        {
            get { return GetDateTimeValue("Date", DateTimeHelper.ZERO_TIME); }
            set { SetValue("Date", value); }
        }

        /// <summary>
        /// Note of the change.
        /// </summary>
        public virtual string Note
        {
            get { return GetStringValue("Note", ""); }
            set { SetValue("Note", value); }
        }
    }
}
