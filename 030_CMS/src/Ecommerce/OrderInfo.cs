using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(OrderInfo), OrderInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Order info data container class.
    /// </summary>
    [Serializable]
    public class OrderInfo : AbstractInfo<OrderInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.order";

        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.OrderInfoProvider), OBJECT_TYPE, "ecommerce.order", "OrderID", "OrderLastModified", "OrderGUID", null, "OrderInvoiceNumber", null, "OrderSiteID", null, null);

        /// <summary>
        /// Constructor - creates an empty object.
        /// </summary>
        public OrderInfo()
            : base(TYPEINFO)
        {
        }

        /// <summary>
        /// Constructor - creates a new object from the given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the object data</param>
        public OrderInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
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
        /// Billing address ID.
        /// </summary>
        public virtual int OrderBillingAddressID
        {
            get { return GetIntegerValue("OrderBillingAddressID", 0); }
            set { SetValue("OrderBillingAddressID", value); }
        }

        /// <summary>
        /// Shipping address ID.
        /// </summary>
        public virtual int OrderShippingAddressID
        {
            get { return GetIntegerValue("OrderShippingAddressID", 0); }
            set { SetValue("OrderShippingAddressID", value); }
        }

        /// <summary>
        /// Shipping option ID.
        /// </summary>
        public virtual int OrderShippingOptionID
        {
            get { return GetIntegerValue("OrderShippingOptionID", 0); }
            set { SetValue("OrderShippingOptionID", value); }
        }

        /// <summary>
        /// Total shipping of the order.
        /// </summary>
        public virtual double OrderTotalShipping
        {
            get { return GetDoubleValue("OrderTotalShipping", 0); }
            set { SetValue("OrderTotalShipping", value); }
        }

        /// <summary>
        /// Total price of the order.
        /// </summary>
        public virtual double OrderTotalPrice
        {
            get { return GetDoubleValue("OrderTotalPrice", 0); }
            set { SetValue("OrderTotalPrice", value); }
        }

        /// <summary>
        /// Total tax of the order.
        /// </summary>
        public virtual double OrderTotalTax
        {
            get { return GetDoubleValue("OrderTotalTax", 0); }
            set { SetValue("OrderTotalTax", value); }
        }

        /// <summary>
        /// Date of the order.
        /// </summary>
        public virtual DateTime OrderDate
        {
            get { return GetDateTimeValue("OrderDate", DateTimeHelper.ZERO_TIME); }
            set { SetValue("OrderDate", value); }
        }

        /// <summary>
        /// Order status ID.
        /// </summary>
        public virtual int OrderStatusID
        {
            get { return GetIntegerValue("OrderStatusID", 0); }
            set { SetValue("OrderStatusID", value); }
        }

        /// <summary>
        /// Currency ID.
        /// </summary>
        public virtual int OrderCurrencyID
        {
            get { return GetIntegerValue("OrderCurrencyID", 0); }
            set { SetValue("OrderCurrencyID", value); }
        }

        /// <summary>
        /// Customer ID.
        /// </summary>
        public virtual int OrderCustomerID
        {
            get { return GetIntegerValue("OrderCustomerID", 0); }
            set { SetValue("OrderCustomerID", value); }
        }

        /// <summary>
        /// ID of the user who completed the order (column OrderCreatedByUserID).
        /// </summary>
        public virtual int OrderCompletedByUserID
        {
            get { return GetIntegerValue("OrderCreatedByUserID", 0); }
            set { SetValue("OrderCreatedByUserID", value); }
        }

        /// <summary>
        /// Order note.
        /// </summary>
        public virtual string OrderNote
        {
            get { return GetStringValue("OrderNote", ""); }
            set { SetValue("OrderNote", value); }
        }

        /// <summary>
        /// Site ID.
        /// </summary>
        public virtual int OrderSiteID
        {
            get { return GetIntegerValue("OrderSiteID", 0); }
            set { SetValue("OrderSiteID", value); }
        }

        /// <summary>
        /// Payment option ID.
        /// </summary>
        public virtual int OrderPaymentOptionID
        {
            get { return GetIntegerValue("OrderPaymentOptionID", 0); }
            set { SetValue("OrderPaymentOptionID", value); }
        }

        /// <summary>
        /// Invoice of the order.
        /// </summary>
        public virtual string OrderInvoice
        {
            get { return GetStringValue("OrderInvoice", ""); }
            set { SetValue("OrderInvoice", value); }
        }

        /// <summary>
        /// Invoice number.
        /// </summary>
        public virtual string OrderInvoiceNumber
        {
            get { return GetStringValue("OrderInvoiceNumber", ""); }
            set { SetValue("OrderInvoiceNumber", value); }
        }

        /// <summary>
        /// Discount coupon ID.
        /// </summary>
        public virtual int OrderDiscountCouponID
        {
            get { return GetIntegerValue("OrderDiscountCouponID", 0); }
            set { SetValue("OrderDiscountCouponID", value); }
        }

        /// <summary>
        /// Company address ID.
        /// </summary>
        public virtual int OrderCompanyAddressID
        {
            get { return GetIntegerValue("OrderCompanyAddressID", 0); }
            set { SetValue("OrderCompanyAddressID", value); }
        }

        /// <summary>
        /// Order GUID.
        /// </summary>
        public virtual Guid OrderGUID
        {
            get { return GetGuidValue("OrderGUID", Guid.Empty); }
            set { SetValue("OrderGUID", value); }
        }

        /// <summary>
        /// Time of the last change.
        /// </summary>
        public virtual DateTime OrderLastModified
        {
            get { return GetDateTimeValue("OrderLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("OrderLastModified", value); }
        }

        /// <summary>
        /// Custom data of the order, kept in the column OrderCustomData.
        /// </summary>
        public virtual ContainerCustomData OrderCustomData
        {
            get
            {
                if (mOrderCustomData == null)
                {
                    mOrderCustomData = new ContainerCustomData();
                    mOrderCustomData.LoadData(GetStringValue("OrderCustomData", ""));
                }
                return mOrderCustomData;
            }
        }

        [NonSerialized]
        private ContainerCustomData mOrderCustomData;
    }
}
