using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(TaxClassCountryInfo), TaxClassCountryInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Tax of a tax class in a country (table COM_TaxClassCountry).
    /// </summary>
    [Serializable]
    public class TaxClassCountryInfo : AbstractInfo<TaxClassCountryInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.taxclasscountry";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.TaxClassInfoProvider), OBJECT_TYPE, "ecommerce.taxclasscountry", "TaxClassCountryID", null, null, null, null, null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public TaxClassCountryInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public TaxClassCountryInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// TaxClassCountryID.
        /// </summary>
        public virtual int TaxClassCountryID
        {
            get { return GetIntegerValue("TaxClassCountryID", 0); }
            set { SetValue("TaxClassCountryID", value); }
        }


        /// <summary>
        /// TaxClassID.
        /// </summary>
        public virtual int TaxClassID
        {
            get { return GetIntegerValue("TaxClassID", 0); }
            set { SetValue("TaxClassID", value); }
        }


        /// <summary>
        /// CountryID.
        /// </summary>
        public virtual int CountryID
        {
            get { return GetIntegerValue("CountryID", 0); }
            set { SetValue("CountryID", value); }
        }


        /// <summary>
        /// TaxValue.
        /// </summary>
        public virtual double TaxValue
        {
            get { return GetDoubleValue("TaxValue", 0); }
            set { SetValue("TaxValue", value); }
        }


        /// <summary>
        /// IsFlatValue.
        /// </summary>
        public virtual bool IsFlatValue
        {
            get { return GetBooleanValue("IsFlatValue", false); }
            set { SetValue("IsFlatValue", value); }
        }
    }
}
