using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.OnlineMarketing;

[assembly: RegisterObjectType(typeof(ABTestInfo), ABTestInfo.OBJECT_TYPE)]

namespace CMS.OnlineMarketing
{
    /// <summary>
    /// AB test of a page (table OM_ABTest): visitors are shown one of its variants and their visits and conversions are counted per variant.
    /// </summary>
    [Serializable]
    public class ABTestInfo : AbstractInfo<ABTestInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "om.abtest";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ABTestInfoProvider), OBJECT_TYPE, "om.abtest", "ABTestID", null, null, "ABTestName", null, null, "ABTestSiteID", null, null);


        public ABTestInfo()
            : base(TYPEINFO)
        {
        }


        public ABTestInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// AB test ID.
        /// </summary>
        public virtual int ABTestID
        {
            get { return GetIntegerValue("ABTestID", 0); }
            set { SetValue("ABTestID", value); }
        }


        /// <summary>
        /// Code name of the test.
        /// </summary>
        public virtual string ABTestName
        {
            get { return GetStringValue("ABTestName", ""); }
            set { SetValue("ABTestName", value); }
        }


        /// <summary>
        /// ID of the test's site.
        /// </summary>
        public virtual int ABTestSiteID
        {
            get { return GetIntegerValue("ABTestSiteID", 0); }
            set { SetValue("ABTestSiteID", value); }
        }


        /// <summary>
        /// Start of the period the test runs in.
        /// </summary>
        public virtual DateTime ABTestOpenFrom
        {
            get { return GetDateTimeValue("ABTestOpenFrom", DateTime.MinValue); }
            set { SetValue("ABTestOpenFrom", value); }
        }


        /// <summary>
        /// End of the period the test runs in.
        /// </summary>
        public virtual DateTime ABTestOpenTo
        {
            get { return GetDateTimeValue("ABTestOpenTo", DateTime.MinValue); }
            set { SetValue("ABTestOpenTo", value); }
        }
    }
}
