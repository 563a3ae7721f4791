using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.OnlineMarketing;

[assembly: RegisterObjectType(typeof(ABVariantInfo), ABVariantInfo.OBJECT_TYPE)]

namespace CMS.OnlineMarketing
{
    /// <summary>
    /// Variant of an AB test (table OM_ABVariant): one of the pages the test shows.
    /// </summary>
    [Serializable]
    public class ABVariantInfo : AbstractInfo<ABVariantInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "om.abvariant";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ABVariantInfoProvider), OBJECT_TYPE, "om.abvariant", "ABVariantID", null, null, "ABVariantName", null, null, null, null, null);


        public ABVariantInfo()
            : base(TYPEINFO)
        {
        }


        public ABVariantInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// ID of the variant's test.
        /// </summary>
        public virtual int ABVariantTestID
        {
            get { return GetIntegerValue("ABVariantTestID", 0); }
            set { SetValue("ABVariantTestID", value); }
        }


        /// <summary>
        /// Code name of the variant.
        /// </summary>
        public virtual string ABVariantName
        {
            get { return GetStringValue("ABVariantName", ""); }
            set { SetValue("ABVariantName", value); }
        }


        /// <summary>
        /// Alias path of the variant's page.
        /// </summary>
        public virtual string ABVariantPath
        {
            get { return GetStringValue("ABVariantPath", ""); }
            set { SetValue("ABVariantPath", value); }
        }
    }
}
