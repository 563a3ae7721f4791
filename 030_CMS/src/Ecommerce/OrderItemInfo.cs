using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(OrderItemInfo), OrderItemInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Order item info data container class.
    /// </summary>
    [Serializable]
    public class OrderItemInfo : AbstractInfo<OrderItemInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.orderitem";

        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(null, OBJECT_TYPE, "ecommerce.orderitem", "OrderItemID", "OrderItemLastModified", "OrderItemGUID", null, "OrderItemSKUName", null, null, null, null);

        /// <summary>
        /// Constructor - creates an empty object.
        /// </summary>
        public OrderItemInfo()
            : base(TYPEINFO)
        {
        }

        /// <summary>
        /// Constructor - creates a new object from the given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the object data</param>
        public OrderItemInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }

        /// <summary>
        /// Order item ID.
        /// </summary>
        public virtual int OrderItemID
        {
            get { return GetIntegerValue("OrderItemID", 0); }
            set { SetValue("OrderItemID", value); }
        }

        /// <summary>
        /// Order ID.
        /// </summary>
        public virtual int OrderItemOrderID
        {
            get { return GetIntegerValue("OrderItemOrderID", 0); }
            set { SetValue("OrderItemOrderID", value); }
        }

        /// <summary>
        /// Product ID.
        /// </summary>
        public virtual int OrderItemSKUID
        {
            get { return GetIntegerValue("OrderItemSKUID", 0); }
            set { SetValue("OrderItemSKUID", value); }
        }

        /// <summary>
        /// Product name when ordered.
        /// </summary>
        public virtual string OrderItemSKUName
        {
            get { return GetStringValue("OrderItemSKUName", ""); }
            set { SetValue("OrderItemSKUName", value); }
        }

        /// <summary>
        /// Unit price when ordered (without tax).
        /// </summary>
        public virtual double OrderItemUnitPrice
        {
            get { return GetDoubleValue("OrderItemUnitPrice", 0); }
            set { SetValue("OrderItemUnitPrice", value); }
        }

        /// <summary>
        /// Number of units.
        /// </summary>
        public virtual int OrderItemUnitCount
        {
            get { return GetIntegerValue("OrderItemUnitCount", 0); }
            set { SetValue("OrderItemUnitCount", value); }
        }

        /// <summary>
        /// Order item GUID (the cart item's).
        /// </summary>
        public virtual Guid OrderItemGUID
        {
            get { return GetGuidValue("OrderItemGUID", Guid.Empty); }
            set { SetValue("OrderItemGUID", value); }
        }

        /// <summary>
        /// GUID of the parent item (the product of a product option).
        /// </summary>
        public virtual Guid OrderItemParentGUID
        {
            get { return GetGuidValue("OrderItemParentGUID", Guid.Empty); }
            set { SetValue("OrderItemParentGUID", value); }
        }

        /// <summary>
        /// Time of the last change.
        /// </summary>
        public virtual DateTime OrderItemLastModified
        {
            get { return GetDateTimeValue("OrderItemLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("OrderItemLastModified", value); }
        }

        /// <summary>
        /// Custom data of the item, kept in the column OrderItemCustomData.
        /// </summary>
        public virtual ContainerCustomData OrderItemCustomData
        {
            get
            {
                if (mOrderItemCustomData == null)
                {
                    mOrderItemCustomData = new ContainerCustomData();
                    mOrderItemCustomData.LoadData(GetStringValue("OrderItemCustomData", ""));
                }
                return mOrderItemCustomData;
            }
        }

        [NonSerialized]
        private ContainerCustomData mOrderItemCustomData;
    }
}
