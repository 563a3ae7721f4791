using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(PaymentOptionInfo), PaymentOptionInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Payment option info data container class.
    /// </summary>
    [Serializable]
    public class PaymentOptionInfo : AbstractInfo<PaymentOptionInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.paymentoption";

        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.PaymentOptionInfoProvider), OBJECT_TYPE, "ecommerce.paymentoption", "PaymentOptionID", "PaymentOptionLastModified", "PaymentOptionGUID", "PaymentOptionName", "PaymentOptionDisplayName", null, "PaymentOptionSiteID", null, null);

        /// <summary>
        /// Constructor - creates an empty object.
        /// </summary>
        public PaymentOptionInfo()
            : base(TYPEINFO)
        {
        }

        /// <summary>
        /// Constructor - creates a new object from the given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the object data</param>
        public PaymentOptionInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }

        /// <summary>
        /// Payment option ID.
        /// </summary>
        public virtual int PaymentOptionID
        {
            get { return GetIntegerValue("PaymentOptionID", 0); }
            set { SetValue("PaymentOptionID", value); }
        }

        /// <summary>
        /// Code name.
        /// </summary>
        public virtual string PaymentOptionName
        {
            get { return GetStringValue("PaymentOptionName", ""); }
            set { SetValue("PaymentOptionName", value); }
        }

        /// <summary>
        /// Display name.
        /// </summary>
        public virtual string PaymentOptionDisplayName
        {
            get { return GetStringValue("PaymentOptionDisplayName", ""); }
            set { SetValue("PaymentOptionDisplayName", value); }
        }

        /// <summary>
        /// Whether the option is enabled.
        /// </summary>
        public virtual bool PaymentOptionEnabled
        {
            get { return GetBooleanValue("PaymentOptionEnabled", false); }
            set { SetValue("PaymentOptionEnabled", value); }
        }

        /// <summary>
        /// Site ID.
        /// </summary>
        public virtual int PaymentOptionSiteID
        {
            get { return GetIntegerValue("PaymentOptionSiteID", 0); }
            set { SetValue("PaymentOptionSiteID", value); }
        }

        /// <summary>
        /// URL of the payment gateway; {%amount%} and {%currency%} give the cart's total and currency code.
        /// </summary>
        public virtual string PaymentOptionPaymentGateUrl
        {
            get { return GetStringValue("PaymentOptionPaymentGateUrl", ""); }
            set { SetValue("PaymentOptionPaymentGateUrl", value); }
        }

        /// <summary>
        /// Payment option GUID.
        /// </summary>
        public virtual Guid PaymentOptionGUID
        {
            get { return GetGuidValue("PaymentOptionGUID", Guid.Empty); }
            set { SetValue("PaymentOptionGUID", value); }
        }

        /// <summary>
        /// Time of the last change.
        /// </summary>
        public virtual DateTime PaymentOptionLastModified
        {
            get { return GetDateTimeValue("PaymentOptionLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("PaymentOptionLastModified", value); }
        }
    }
}
