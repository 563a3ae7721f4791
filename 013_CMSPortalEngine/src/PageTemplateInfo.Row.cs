using System.Data;

using CMS.GlobalHelper;

namespace CMS.PortalEngine
{
    /// <summary>
    /// A page template read from its row of CMS_PageTemplate (import): the row's columns.
    /// </summary>
    public partial class PageTemplateInfo
    {
        /// <summary>
        /// The template's row (null for a template not read from the database).
        /// </summary>
        public DataRow DataRow { get; private set; }


        /// <summary>
        /// Creates an empty template.
        /// </summary>
        public PageTemplateInfo()
        {
        }


        /// <summary>
        /// Creates the template from its row.
        /// </summary>
        public PageTemplateInfo(DataRow dr)
        {
            DataRow = dr;
            CodeName = ValidationHelper.GetString(DataHelper.GetDataRowValue(dr, "PageTemplateCodeName"), "");
            PageTemplateId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(dr, "PageTemplateID"), 0);
            WebParts = ValidationHelper.GetString(DataHelper.GetDataRowValue(dr, "PageTemplateWebParts"), "");
        }


        private object this[string column]
        {
            get { return (DataRow == null) ? null : DataHelper.GetDataRowValue(DataRow, column); }
            set { DataHelper.SetDataRowValue(DataRow, column, value); }
        }


        /// <summary>
        /// True for a portal template, false for an ASPX page (column PageTemplateIsPortal).
        /// </summary>
        public bool IsPortal => ValidationHelper.GetBoolean(this["PageTemplateIsPortal"], true);


        /// <summary>
        /// File of an ASPX template (column PageTemplateFile).
        /// </summary>
        public string FileName => ValidationHelper.GetString(this["PageTemplateFile"], "");


        /// <summary>
        /// ID of the template's category.
        /// </summary>
        public int CategoryID
        {
            get { return ValidationHelper.GetInteger(this["PageTemplateCategoryID"], 0); }
            set { this["PageTemplateCategoryID"] = value; }
        }


        /// <summary>
        /// ID of the template's shared layout, 0 for its own.
        /// </summary>
        public int LayoutID
        {
            get { return ValidationHelper.GetInteger(this["PageTemplateLayoutID"], 0); }
            set { this["PageTemplateLayoutID"] = (value > 0) ? (object)value : null; }
        }


        /// <summary>
        /// User who checked the template's layout out, 0 for none.
        /// </summary>
        public int PageTemplateLayoutCheckedOutByUserID
        {
            get { return ValidationHelper.GetInteger(this["PageTemplateLayoutCheckedOutByUserID"], 0); }
            set { this["PageTemplateLayoutCheckedOutByUserID"] = (value > 0) ? (object)value : null; }
        }


        /// <summary>
        /// File the checked-out layout is edited in.
        /// </summary>
        public string PageTemplateLayoutCheckedOutFileName
        {
            get { return ValidationHelper.GetString(this["PageTemplateLayoutCheckedOutFileName"], ""); }
            set { this["PageTemplateLayoutCheckedOutFileName"] = value; }
        }


        /// <summary>
        /// Machine the layout is checked out on.
        /// </summary>
        public string PageTemplateLayoutCheckedOutMachineName
        {
            get { return ValidationHelper.GetString(this["PageTemplateLayoutCheckedOutMachineName"], ""); }
            set { this["PageTemplateLayoutCheckedOutMachineName"] = value; }
        }
    }
}
