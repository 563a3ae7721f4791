using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(ExchangeRateInfo), ExchangeRateInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Rate of the currency ExchangeRateToCurrencyID in an exchange table (table COM_CurrencyExchangeRate).
    /// </summary>
    [Serializable]
    public class ExchangeRateInfo : AbstractInfo<ExchangeRateInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.exchangerate";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.ExchangeRateInfoProvider), OBJECT_TYPE, "ecommerce.exchangerate", "ExchagneRateID", null, null, null, null, null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public ExchangeRateInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public ExchangeRateInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// ExchagneRateID.
        /// </summary>
        public virtual int ExchagneRateID
        {
            get { return GetIntegerValue("ExchagneRateID", 0); }
            set { SetValue("ExchagneRateID", value); }
        }


        /// <summary>
        /// ExchangeTableID.
        /// </summary>
        public virtual int ExchangeTableID
        {
            get { return GetIntegerValue("ExchangeTableID", 0); }
            set { SetValue("ExchangeTableID", value); }
        }


        /// <summary>
        /// ExchangeRateToCurrencyID.
        /// </summary>
        public virtual int ExchangeRateToCurrencyID
        {
            get { return GetIntegerValue("ExchangeRateToCurrencyID", 0); }
            set { SetValue("ExchangeRateToCurrencyID", value); }
        }


        /// <summary>
        /// ExchangeRateValue.
        /// </summary>
        public virtual double ExchangeRateValue
        {
            get { return GetDoubleValue("ExchangeRateValue", 0); }
            set { SetValue("ExchangeRateValue", value); }
        }
    }
}
