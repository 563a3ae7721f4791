/*
 * Maps one currency row to typed properties that read and write same-named columns through the
 * base class, with a fallback value given on each read. The assembly attribute registers the class
 * under OBJECT_TYPE, and both constructors hand TYPEINFO to the base. Unlike the address type,
 * TYPEINFO here also lists CurrencyName and the site column CurrencySiteID.
 */
using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(CurrencyInfo), CurrencyInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Currency of the store (table COM_Currency); the main one is the one prices are entered in.
    /// </summary>
    [Serializable]
    public class CurrencyInfo : AbstractInfo<CurrencyInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.currency";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.CurrencyInfoProvider), OBJECT_TYPE, "ecommerce.currency", "CurrencyID", "CurrencyLastModified", "CurrencyGUID", "CurrencyName", "CurrencyDisplayName", null, "CurrencySiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public CurrencyInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public CurrencyInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// CurrencyID.
        /// </summary>
        public virtual int CurrencyID
        {
            // 0 is the read fallback when no ID is stored.
            get { return GetIntegerValue("CurrencyID", 0); }
            set { SetValue("CurrencyID", value); }
        }


        /// <summary>
        /// CurrencyName.
        /// </summary>
        public virtual string CurrencyName
        {
            get { return GetStringValue("CurrencyName", ""); }
            set { SetValue("CurrencyName", value); }
        }


        /// <summary>
        /// CurrencyDisplayName.
        /// </summary>
        public virtual string CurrencyDisplayName
        {
            // Display text, listed in TYPEINFO next to CurrencyName.
            get { return GetStringValue("CurrencyDisplayName", ""); }
            set { SetValue("CurrencyDisplayName", value); }
        }


        /// <summary>
        /// CurrencyCode.
        /// </summary>
        public virtual string CurrencyCode
        {
            // Stored as text, apart from the name and the display name.
            get { return GetStringValue("CurrencyCode", ""); }
            set { SetValue("CurrencyCode", value); }
        }


        /// <summary>
        /// CurrencyRoundTo.
        /// </summary>
        public virtual int CurrencyRoundTo
        {
            // Integer column, read with 0 as the fallback.
            get { return GetIntegerValue("CurrencyRoundTo", 0); }
            set { SetValue("CurrencyRoundTo", value); }
        }


        /// <summary>
        /// CurrencyEnabled.
        /// </summary>
        public virtual bool CurrencyEnabled
        {
            // Read fallback is false, so a currency with no stored flag reads as disabled.
            get { return GetBooleanValue("CurrencyEnabled", false); }
            set { SetValue("CurrencyEnabled", value); }
        }


        /// <summary>
        /// CurrencyFormatString.
        /// </summary>
        public virtual string CurrencyFormatString
        {
            // Kept as text; this class does no formatting with it.
            get { return GetStringValue("CurrencyFormatString", ""); }
            set { SetValue("CurrencyFormatString", value); }
        }


        /// <summary>
        /// CurrencyIsMain.
        /// </summary>
        public virtual bool CurrencyIsMain
        {
            // Nothing in this class stops several currencies from being flagged as main; false is
            // the read fallback.
            get { return GetBooleanValue("CurrencyIsMain", false); }
            set { SetValue("CurrencyIsMain", value); }
        }


        /// <summary>
        /// CurrencyGUID.
        /// </summary>
        public virtual Guid CurrencyGUID
        {
            get { return GetGuidValue("CurrencyGUID", Guid.Empty); }
            set { SetValue("CurrencyGUID", value); }
        }


        /// <summary>
        /// CurrencyLastModified.
        /// </summary>
        public virtual DateTime CurrencyLastModified
        {
            // DateTimeHelper.ZERO_TIME is the fallback when no time is stored.
            get { return GetDateTimeValue("CurrencyLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("CurrencyLastModified", value); }
        }


        /// <summary>
        /// CurrencySiteID.
        /// </summary>
        public virtual int CurrencySiteID
        {
            // Site column named in TYPEINFO; 0 is the read fallback.
            get { return GetIntegerValue("CurrencySiteID", 0); }
            set { SetValue("CurrencySiteID", value); }
        }
    }
}
