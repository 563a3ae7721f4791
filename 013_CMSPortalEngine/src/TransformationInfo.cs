using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.PortalEngine;

[assembly: RegisterObjectType(typeof(TransformationInfo), TransformationInfo.OBJECT_TYPE)]

namespace CMS.PortalEngine
{
    /// <summary>
    /// Transformation of a class (table CMS_Transformation): code that shows one item, named
    /// "classname.transformationname".
    /// </summary>
    [Serializable]
    public class TransformationInfo : AbstractInfo<TransformationInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.transformation";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(TransformationInfoProvider), OBJECT_TYPE, "cms.transformation", "TransformationID", null, null, "TransformationName", "TransformationName", null, null, null, null);


        public TransformationInfo()
            : base(TYPEINFO)
        {
        }


        public TransformationInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Name of the transformation within its class.
        /// </summary>
        public virtual string TransformationName
        {
            get { return GetStringValue("TransformationName", ""); }
            set { SetValue("TransformationName", value); }
        }


        /// <summary>
        /// ID of the class (CMS_Class) the transformation belongs to.
        /// </summary>
        public virtual int TransformationClassID
        {
            get { return GetIntegerValue("TransformationClassID", 0); }
            set { SetValue("TransformationClassID", value); }
        }


        /// <summary>
        /// Code of the transformation.
        /// </summary>
        public virtual string TransformationCode
        {
            get { return GetStringValue("TransformationCode", ""); }
            set { SetValue("TransformationCode", value); }
        }


        /// <summary>
        /// Kind of the code, stored by name ("Text", "Html", ...); Ascx when the stored name is unknown.
        /// </summary>
        public virtual TransformationTypeEnum TransformationType
        {
            get
            {
                TransformationTypeEnum type;
                return Enum.TryParse(GetStringValue("TransformationType", ""), true, out type) ? type : TransformationTypeEnum.Ascx;
            }
            set { SetValue("TransformationType", value.ToString()); }
        }
    }
}
