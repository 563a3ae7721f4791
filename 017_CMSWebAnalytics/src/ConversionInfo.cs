using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.WebAnalytics;

[assembly: RegisterObjectType(typeof(ConversionInfo), ConversionInfo.OBJECT_TYPE)]

namespace CMS.WebAnalytics
{
    /// <summary>
    /// Conversion of a site (table Analytics_Conversion): an action of visitors whose hits are counted.
    /// </summary>
    [Serializable]
    public class ConversionInfo : AbstractInfo<ConversionInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = AnalyticsObjectType.CONVERSION;


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ConversionInfoProvider), OBJECT_TYPE, "analytics.conversion", "ConversionID", null, null, "ConversionName", "ConversionDisplayName", null, "ConversionSiteID", null, null);


        public ConversionInfo()
            : base(TYPEINFO)
        {
        }


        public ConversionInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Code name of the conversion.
        /// </summary>
        public virtual string ConversionName
        {
            get { return GetStringValue("ConversionName", ""); }
            set { SetValue("ConversionName", value); }
        }


        /// <summary>
        /// Display name of the conversion.
        /// </summary>
        public virtual string ConversionDisplayName
        {
            get { return GetStringValue("ConversionDisplayName", ""); }
            set { SetValue("ConversionDisplayName", value); }
        }


        /// <summary>
        /// ID of the conversion's site.
        /// </summary>
        public virtual int ConversionSiteID
        {
            get { return GetIntegerValue("ConversionSiteID", 0); }
            set { SetValue("ConversionSiteID", value); }
        }
    }
}
