/*
 * Maps one exchange-table row to typed properties that read and write same-named columns through
 * the base class, with a fallback on each read. The assembly attribute registers the class under
 * OBJECT_TYPE. Both constructors pass TYPEINFO to the base, which lists the display name and
 * ExchangeTableSiteID among its columns. The validity range is held as two independent date
 * columns.
 */
using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(ExchangeTableInfo), ExchangeTableInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Table of exchange rates valid from ExchangeTableValidFrom to ExchangeTableValidTo (table COM_ExchangeTable).
    /// </summary>
    [Serializable]
    public class ExchangeTableInfo : AbstractInfo<ExchangeTableInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.exchangetable";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.ExchangeTableInfoProvider), OBJECT_TYPE, "ecommerce.exchangetable", "ExchangeTableID", "ExchangeTableLastModified", "ExchangeTableGUID", null, "ExchangeTableDisplayName", null, "ExchangeTableSiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public ExchangeTableInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public ExchangeTableInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// ExchangeTableID.
        /// </summary>
        public virtual int ExchangeTableID
        {
            // 0 is the read fallback when no ID is stored.
            get { return GetIntegerValue("ExchangeTableID", 0); }
            set { SetValue("ExchangeTableID", value); }
        }


        /// <summary>
        /// ExchangeTableDisplayName.
        /// </summary>
        public virtual string ExchangeTableDisplayName
        {
            // The display name column listed in TYPEINFO.
            get { return GetStringValue("ExchangeTableDisplayName", ""); }
            set { SetValue("ExchangeTableDisplayName", value); }
        }


        /// <summary>
        /// ExchangeTableValidFrom.
        /// </summary>
        public virtual DateTime ExchangeTableValidFrom
        {
            // Start of validity; a missing value reads as DateTimeHelper.ZERO_TIME.
            get { return GetDateTimeValue("ExchangeTableValidFrom", DateTimeHelper.ZERO_TIME); }
            set { SetValue("ExchangeTableValidFrom", value); }
        }


        /// <summary>
        /// ExchangeTableValidTo.
        /// </summary>
        public virtual DateTime ExchangeTableValidTo
        {
            // End of validity, with the same ZERO_TIME fallback.
            get { return GetDateTimeValue("ExchangeTableValidTo", DateTimeHelper.ZERO_TIME); }
            set { SetValue("ExchangeTableValidTo", value); }
        }


        /// <summary>
        /// ExchangeTableGUID.
        /// </summary>
        public virtual Guid ExchangeTableGUID
        {
            // Guid.Empty is the fallback when no GUID is stored.
            get { return GetGuidValue("ExchangeTableGUID", Guid.Empty); }
            set { SetValue("ExchangeTableGUID", value); }
        }


        /// <summary>
        /// ExchangeTableLastModified.
        /// </summary>
        public virtual DateTime ExchangeTableLastModified
        {
            // TYPEINFO names this column; the fallback is DateTimeHelper.ZERO_TIME.
            get { return GetDateTimeValue("ExchangeTableLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("ExchangeTableLastModified", value); }
        }


        /// <summary>
        /// ExchangeTableSiteID.
        /// </summary>
        public virtual int ExchangeTableSiteID
        {
            // Site column named in TYPEINFO; 0 is the read fallback.
            get { return GetIntegerValue("ExchangeTableSiteID", 0); }
            set { SetValue("ExchangeTableSiteID", value); }
        }
    }
}
