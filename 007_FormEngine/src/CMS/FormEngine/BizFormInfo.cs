using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.FormEngine
{
    /// <summary>
    /// A form of a site (table CMS_Form) whose records are stored in the table of its class.
    /// </summary>
    [Serializable]
    public class BizFormInfo : AbstractInfo<BizFormInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(BizFormInfoProvider), "cms.form", "cms.form", "FormID", null, null, "FormName", "FormDisplayName", null, "FormSiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public BizFormInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the form from a row of its table.
        /// </summary>
        public BizFormInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>ID of the form.</summary>
        public virtual int FormID
        {
            get { return GetIntegerValue("FormID", 0); }
            set { SetValue("FormID", value); }
        }

        /// <summary>ID of the class holding the form's records.</summary>
        public virtual int FormClassID
        {
            get { return GetIntegerValue("FormClassID", 0); }
            set { SetValue("FormClassID", value); }
        }

        /// <summary>ID of the site.</summary>
        public virtual int FormSiteID
        {
            get { return GetIntegerValue("FormSiteID", 0); }
            set { SetValue("FormSiteID", value); }
        }
    }


    /// <summary>
    /// Saves the forms.
    /// </summary>
    public class BizFormInfoProvider : AbstractInfoProvider<BizFormInfo, BizFormInfoProvider>
    {
        /// <summary>
        /// Inserts or updates the form.
        /// </summary>
        public static void SetBizFormInfo(BizFormInfo info)
        {
            ProviderObject.SetInfo(info);
        }
    }
}
