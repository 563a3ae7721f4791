/*
 * Wraps one row of the tax class table in typed properties that read and write named columns
 * through the AbstractInfo value accessors, each getter with a fixed default. TYPEINFO connects
 * the tax-class provider type and OBJECT_TYPE to the columns for ID, last-modified time, GUID,
 * code name, display name and site. Both constructors pass TYPEINFO to the base, and the DataRow
 * overload also passes the row. Besides the shared columns, the class adds one boolean,
 * TaxClassZeroIfIDSupplied, which it only stores and returns.
 */
using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(TaxClassInfo), TaxClassInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Tax class of products and shipping options (table COM_TaxClass).
    /// </summary>
    [Serializable]
    public class TaxClassInfo : AbstractInfo<TaxClassInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.taxclass";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.TaxClassInfoProvider), OBJECT_TYPE, "ecommerce.taxclass", "TaxClassID", "TaxClassLastModified", "TaxClassGUID", "TaxClassName", "TaxClassDisplayName", null, "TaxClassSiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public TaxClassInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public TaxClassInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// TaxClassID.
        /// </summary>
        public virtual int TaxClassID
        {
            // The key column, also named in TYPEINFO, with 0 as the default.
            get { return GetIntegerValue("TaxClassID", 0); }
            set { SetValue("TaxClassID", value); }
        }


        /// <summary>
        /// TaxClassName.
        /// </summary>
        public virtual string TaxClassName
        {
            // TYPEINFO names this column in its name slot, and an empty string is the default.
            get { return GetStringValue("TaxClassName", ""); }
            set { SetValue("TaxClassName", value); }
        }


        /// <summary>
        /// TaxClassDisplayName.
        /// </summary>
        public virtual string TaxClassDisplayName
        {
            // This column fills the display-name slot of TYPEINFO, and "" is the default.
            get { return GetStringValue("TaxClassDisplayName", ""); }
            set { SetValue("TaxClassDisplayName", value); }
        }


        /// <summary>
        /// TaxClassZeroIfIDSupplied.
        /// </summary>
        public virtual bool TaxClassZeroIfIDSupplied
        {
            // Only stored and returned here, with false as the default. No tax amount is computed
            // in this class.
            get { return GetBooleanValue("TaxClassZeroIfIDSupplied", false); }
            set { SetValue("TaxClassZeroIfIDSupplied", value); }
        }


        /// <summary>
        /// TaxClassGUID.
        /// </summary>
        public virtual Guid TaxClassGUID
        {
            // Guid.Empty is the default, and TYPEINFO names this as the GUID column.
            get { return GetGuidValue("TaxClassGUID", Guid.Empty); }
            set { SetValue("TaxClassGUID", value); }
        }


        /// <summary>
        /// TaxClassLastModified.
        /// </summary>
        public virtual DateTime TaxClassLastModified
        {
            // DateTimeHelper.ZERO_TIME is the default, and TYPEINFO also names this column.
            get { return GetDateTimeValue("TaxClassLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("TaxClassLastModified", value); }
        }


        /// <summary>
        /// TaxClassSiteID.
        /// </summary>
        public virtual int TaxClassSiteID
        {
            // TYPEINFO names this as the site column, and 0 is the default given.
            get { return GetIntegerValue("TaxClassSiteID", 0); }
            set { SetValue("TaxClassSiteID", value); }
        }
    }
}
