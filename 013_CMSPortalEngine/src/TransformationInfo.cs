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


        /// <summary>
        /// ID of the transformation.
        /// </summary>
        public virtual int TransformationID
        {
            get { return GetIntegerValue("TransformationID", 0); }
            set { SetValue("TransformationID", value); }
        }


        /// <summary>
        /// User who checked the transformation out, 0 for none.
        /// </summary>
        public virtual int TransformationCheckedOutByUserID
        {
            get { return GetIntegerValue("TransformationCheckedOutByUserID", 0); }
            set { SetValue("TransformationCheckedOutByUserID", (value > 0) ? (object)value : null); }
        }


        /// <summary>
        /// File the checked-out transformation is edited in.
        /// </summary>
        public virtual string TransformationCheckedOutFilename
        {
            get { return GetStringValue("TransformationCheckedOutFilename", ""); }
            set { SetValue("TransformationCheckedOutFilename", value); }
        }


        /// <summary>
        /// Machine the transformation is checked out on.
        /// </summary>
        public virtual string TransformationCheckedOutMachineName
        {
            get { return GetStringValue("TransformationCheckedOutMachineName", ""); }
            set { SetValue("TransformationCheckedOutMachineName", value); }
        }
    }
}
