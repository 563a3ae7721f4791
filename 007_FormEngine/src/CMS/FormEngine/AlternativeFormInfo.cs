using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.FormEngine;

[assembly: RegisterObjectType(typeof(AlternativeFormInfo), AlternativeFormObjectType.ALTERNATIVEFORM)]

namespace CMS.FormEngine
{
    /// <summary>
    /// Alternative form of a class: its own form definition of the class's fields (table CMS_AlternativeForm).
    /// </summary>
    public class AlternativeFormInfo : AbstractInfo<AlternativeFormInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(AlternativeFormInfoProvider), AlternativeFormObjectType.ALTERNATIVEFORM, "cms.alternativeform", "FormID", "FormLastModified", "FormGUID", "FormName", "FormDisplayName", null, null, "FormClassID", "cms.class");


        /// <summary>
        /// Code name.
        /// </summary>
        public virtual string FormName
        {
            get { return GetStringValue("FormName", ""); }
            set { SetValue("FormName", value); }
        }


        /// <summary>
        /// Form definition.
        /// </summary>
        public virtual string FormDefinition
        {
            get { return GetStringValue("FormDefinition", ""); }
            set { SetValue("FormDefinition", value); }
        }


        /// <summary>
        /// Creates an empty alternative form.
        /// </summary>
        public AlternativeFormInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the alternative form from the data row.
        /// </summary>
        public AlternativeFormInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }
    }


    /// <summary>
    /// Alternative forms.
    /// </summary>
    public class AlternativeFormInfoProvider : AbstractInfoProvider<AlternativeFormInfo, AlternativeFormInfoProvider>
    {
    }
}
