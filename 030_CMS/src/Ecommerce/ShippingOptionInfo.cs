/*
 * Maps one row of the shipping option table to typed properties, each bound to one column name
 * used by both its getter and setter through the inherited AbstractInfo accessors. TYPEINFO passes
 * the shipping-option provider type and OBJECT_TYPE with the columns for ID, last-modified time,
 * GUID, code name, display name and site. Both constructors give TYPEINFO to the base, and the
 * DataRow overload also supplies the row the getters read. Besides the columns shared with the
 * other info types, the option carries a single charge value, stored as a double and never
 * computed or adjusted here. The assembly attribute registers the class under OBJECT_TYPE.
 */
using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(ShippingOptionInfo), ShippingOptionInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Shipping option of the store (table COM_ShippingOption).
    /// </summary>
    [Serializable]
    public class ShippingOptionInfo : AbstractInfo<ShippingOptionInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.shippingoption";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.ShippingOptionInfoProvider), OBJECT_TYPE, "ecommerce.shippingoption", "ShippingOptionID", "ShippingOptionLastModified", "ShippingOptionGUID", "ShippingOptionName", "ShippingOptionDisplayName", null, "ShippingOptionSiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public ShippingOptionInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public ShippingOptionInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// ShippingOptionID.
        /// </summary>
        public virtual int ShippingOptionID
        {
            // The key column, also named in TYPEINFO, with 0 given as the default.
            get { return GetIntegerValue("ShippingOptionID", 0); }
            set { SetValue("ShippingOptionID", value); }
        }


        /// <summary>
        /// ShippingOptionName.
        /// </summary>
        public virtual string ShippingOptionName
        {
            // TYPEINFO names this column in its name slot, and an empty string is the default.
            get { return GetStringValue("ShippingOptionName", ""); }
            set { SetValue("ShippingOptionName", value); }
        }


        /// <summary>
        /// ShippingOptionDisplayName.
        /// </summary>
        public virtual string ShippingOptionDisplayName
        {
            // This column fills the display-name slot of TYPEINFO, and "" is the default.
            get { return GetStringValue("ShippingOptionDisplayName", ""); }
            set { SetValue("ShippingOptionDisplayName", value); }
        }


        /// <summary>
        /// ShippingOptionCharge.
        /// </summary>
        public virtual double ShippingOptionCharge
        {
            // The charge is a double with 0 as the default, so sums built from it carry
            // floating-point rounding; no currency or sign rule is applied here.
            get { return GetDoubleValue("ShippingOptionCharge", 0); }
            set { SetValue("ShippingOptionCharge", value); }
        }


        /// <summary>
        /// ShippingOptionEnabled.
        /// </summary>
        public virtual bool ShippingOptionEnabled
        {
            // false is the default given, so an unset flag reads as not enabled.
            get { return GetBooleanValue("ShippingOptionEnabled", false); }
            set { SetValue("ShippingOptionEnabled", value); }
        }


        /// <summary>
        /// ShippingOptionGUID.
        /// </summary>
        public virtual Guid ShippingOptionGUID
        {
            // Guid.Empty is the default, and TYPEINFO names this as the GUID column.
            get { return GetGuidValue("ShippingOptionGUID", Guid.Empty); }
            set { SetValue("ShippingOptionGUID", value); }
        }


        /// <summary>
        /// ShippingOptionLastModified.
        /// </summary>
        public virtual DateTime ShippingOptionLastModified
        {
            // DateTimeHelper.ZERO_TIME is the default, and TYPEINFO also names this column as the
            // timestamp.
            get { return GetDateTimeValue("ShippingOptionLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("ShippingOptionLastModified", value); }
        }


        /// <summary>
        /// ShippingOptionSiteID.
        /// </summary>
        public virtual int ShippingOptionSiteID
        {
            // This column is named in TYPEINFO's site slot, and 0 is given as the default.
            get { return GetIntegerValue("ShippingOptionSiteID", 0); }
            set { SetValue("ShippingOptionSiteID", value); }
        }
    }
}
