using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.FormEngine;

[assembly: RegisterObjectType(typeof(FormUserControlInfo), FormUserControlInfo.OBJECT_TYPE)]

namespace CMS.FormEngine
{
    /// <summary>
    /// Form control: a user control editing a field, with the form definition of its parameters; an inheriting
    /// control (with a parent) stores only how its parameters differ from the parent's.
    /// </summary>
    public class FormUserControlInfo : AbstractInfo<FormUserControlInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.formusercontrol";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(FormUserControlInfoProvider), OBJECT_TYPE, "cms.formusercontrol", "UserControlID", "UserControlLastModified", "UserControlGUID", "UserControlCodeName", "UserControlDisplayName", null, null, null, null);


        /// <summary>
        /// Form control ID.
        /// </summary>
        public virtual int UserControlID
        {
            get { return GetIntegerValue("UserControlID", 0); }
            set { SetValue("UserControlID", value); }
        }


        /// <summary>
        /// Code name.
        /// </summary>
        public virtual string UserControlCodeName
        {
            get { return GetStringValue("UserControlCodeName", ""); }
            set { SetValue("UserControlCodeName", value); }
        }


        /// <summary>
        /// Display name.
        /// </summary>
        public virtual string UserControlDisplayName
        {
            get { return GetStringValue("UserControlDisplayName", ""); }
            set { SetValue("UserControlDisplayName", value); }
        }


        /// <summary>
        /// ID of the parent control; 0 for none.
        /// </summary>
        public virtual int UserControlParentID
        {
            get { return GetIntegerValue("UserControlParentID", 0); }
            set { SetValue("UserControlParentID", value, value > 0); }
        }


        /// <summary>
        /// Form definition of the parameters (of an inheriting control: the difference from its parent's).
        /// </summary>
        public virtual string UserControlParameters
        {
            get { return GetStringValue("UserControlParameters", ""); }
            set { SetValue("UserControlParameters", value); }
        }


        /// <summary>
        /// Parameters of the parent merged with the control's own; the own ones for a control without a parent.
        /// </summary>
        public virtual string UserControlMergedParameters
        {
            get
            {
                var parent = (UserControlParentID > 0) ? FormUserControlInfoProvider.GetFormUserControlInfo(UserControlParentID) : null;
                return (parent == null) ? UserControlParameters : FormHelper.MergeFormDefinitions(parent.UserControlMergedParameters, UserControlParameters);
            }
        }


        /// <summary>
        /// Creates an empty form control.
        /// </summary>
        public FormUserControlInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the form control from the data row.
        /// </summary>
        public FormUserControlInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// File of the control (relative path of its .ascx).
        /// </summary>
        public virtual string UserControlFileName
        {
            get { return GetStringValue("UserControlFileName", ""); }
            set { SetValue("UserControlFileName", value); }
        }
    }


    /// <summary>
    /// Form controls (table CMS_FormUserControl).
    /// </summary>
    public class FormUserControlInfoProvider : AbstractInfoProvider<FormUserControlInfo, FormUserControlInfoProvider>
    {
        /// <summary>
        /// All form controls.
        /// </summary>
        public static InfoDataSet<FormUserControlInfo> GetAllFormUserControls()
        {
            return ProviderObject.GetData(null, null, null, 0, null, false);
        }


        /// <summary>
        /// The form control of the ID, or null.
        /// </summary>
        public static FormUserControlInfo GetFormUserControlInfo(int id)
        {
            return ProviderObject.GetInfoById(id);
        }


        /// <summary>
        /// Inserts or updates the form control.
        /// </summary>
        public static void SetFormUserControlInfo(FormUserControlInfo formControl)
        {
            ProviderObject.SetInfo(formControl);
        }


        /// <summary>
        /// The control with the code name, or null.
        /// </summary>
        public static FormUserControlInfo GetFormUserControlInfo(string codeName)
        {
            return ProviderObject.GetInfoByCodeName(codeName);
        }
    }
}
