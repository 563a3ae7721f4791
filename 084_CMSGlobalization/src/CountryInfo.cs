/*
 * Holds one country record as an object whose properties each read and write a same-named column
 * through the AbstractInfo getters and SetValue. TYPEINFO ties the type to CountryInfoProvider and
 * names the CountryID, CountryLastModified, CountryGUID, CountryName and CountryDisplayName
 * columns. The assembly attribute registers the class under OBJECT_TYPE. StateInfo stores a value
 * under the same CountryID column name.
 */
using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Globalization;

[assembly: RegisterObjectType(typeof(CountryInfo), CountryInfo.OBJECT_TYPE)]

namespace CMS.Globalization
{
    /// <summary>
    /// Country (table CMS_Country).
    /// </summary>
    [Serializable]
    public class CountryInfo : AbstractInfo<CountryInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.country";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.Globalization.CountryInfoProvider), OBJECT_TYPE, "cms.country", "CountryID", "CountryLastModified", "CountryGUID", "CountryName", "CountryDisplayName", null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public CountryInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public CountryInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// CountryID.
        /// </summary>
        public virtual int CountryID
        {
            // This is the column TYPEINFO names as the ID, and 0 is the getter's default.
            get { return GetIntegerValue("CountryID", 0); }
            // SetValue writes the same column the getter reads, so both string literals must stay
            // identical.
            set { SetValue("CountryID", value); }
        }


        /// <summary>
        /// CountryDisplayName.
        /// </summary>
        public virtual string CountryDisplayName
        {
            // TYPEINFO passes this column alongside CountryName, and both are read with an
            // empty-string default.
            get { return GetStringValue("CountryDisplayName", ""); }
            set { SetValue("CountryDisplayName", value); }
        }


        /// <summary>
        /// CountryName.
        /// </summary>
        public virtual string CountryName
        {
            // Named in TYPEINFO next to CountryDisplayName. Reads fall back to an empty string.
            get { return GetStringValue("CountryName", ""); }
            set { SetValue("CountryName", value); }
        }


        /// <summary>
        /// CountryTwoLetterCode.
        /// </summary>
        public virtual string CountryTwoLetterCode
        {
            // A plain string column whose setter stores the given text as is.
            get { return GetStringValue("CountryTwoLetterCode", ""); }
            set { SetValue("CountryTwoLetterCode", value); }
        }


        /// <summary>
        /// CountryThreeLetterCode.
        /// </summary>
        public virtual string CountryThreeLetterCode
        {
            // A plain string column, read with an empty-string default like the two-letter code.
            get { return GetStringValue("CountryThreeLetterCode", ""); }
            set { SetValue("CountryThreeLetterCode", value); }
        }


        /// <summary>
        /// CountryGUID.
        /// </summary>
        public virtual Guid CountryGUID
        {
            // TYPEINFO names this as the GUID column, and Guid.Empty is the getter's default.
            get { return GetGuidValue("CountryGUID", Guid.Empty); }
            set { SetValue("CountryGUID", value); }
        }


        /// <summary>
        /// CountryLastModified.
        /// </summary>
        public virtual DateTime CountryLastModified
        {
            // TYPEINFO names this as the last-modified column, and DateTimeHelper.ZERO_TIME is the
            // getter's default.
            get { return GetDateTimeValue("CountryLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("CountryLastModified", value); }
        }
    }
}
