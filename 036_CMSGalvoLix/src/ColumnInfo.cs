using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace CMS.GalvoLix
{
    /// <summary>
    /// This class contains Properties and Methods related to column authoring
    /// </summary>
    public class ColumnInfo
    {
        #region "Privare variables"

        string mPropertyName = "";       // name of a property
        string mPropertyComment = "";    // property comment
        string mSystemDataType = "";     // column C# data tape
        string mValidationMethod = "";   // Validator Method
        /// <summary>
        /// Holds C# source text such as "0" or "Guid.Empty", not a runtime value.
        /// </summary>
        string mDefaultValue = "";       // default value of the column
        /// <summary>
        /// Zero means no length limit is applied; non-text types always get zero.
        /// </summary>
        int mValueMaxLength = 0;         // maximum length of stored value
        string mColumnName = "";         // original DB column name  
        string mColumnDataType = "";     // original DB column data type
        bool mIsVisibleInList = false;   // should the column be visible in list?
        bool mIsColumnPrimary = false;   // is the column primary
        bool mIsColumnNullable = false;  // is column value nullable
        bool mIsColumnValueUnique = false; // is column value unique
        ControlTypeEnum mControlType = ControlTypeEnum.TextBox; // control type of the column
        /// <summary>
        /// InfoClass is just the enum default here; a column's real template is set from its data
        /// type.
        /// </summary>
        TemplateTypeEnum mControlTemplateType = TemplateTypeEnum.InfoClass; // template type of the column

        #endregion

        #region "Public properties"
        /// <summary>
        /// PropertyName
        /// </summary>
        public string PropertyName
        {
            get { return mPropertyName; }
            set { mPropertyName = value; }
        }

        /// <summary>
        ///  Property comment
        /// </summary>
        public string PropertyComment
        {
            get { return mPropertyComment; }
            set { mPropertyComment = value; }
        }

        /// <summary>
        /// MaxLenght
        /// </summary>
        public int ValueMaxLength
        {
            get { return mValueMaxLength; }
            set { mValueMaxLength = value; }
        }

        /// <summary>
        /// ColumnName
        /// </summary>
        public string ColumnName
        {
            get { return mColumnName; }
            set { mColumnName = value; }
        }

        /// <summary>
        /// ColumnDataType
        /// </summary>
        public string ColumnDataType
        {
            get { return mColumnDataType; }
            set { mColumnDataType = value; }
        }

        /// <summary>
        /// Column is primary
        /// </summary>
        public bool IsColumnPrimary
        {
            get { return mIsColumnPrimary; }
            set { mIsColumnPrimary = value; }
        }
        
        /// <summary>
        /// Column is nullable
        /// </summary>
        public bool IsColumnNullable
        {
            get { return mIsColumnNullable; }
            set { mIsColumnNullable = value; }
        }

        /// <summary>
        /// Column id unique
        /// </summary>
        public bool IsColumnValueUnique
        {
            get { return mIsColumnValueUnique; }
            set { mIsColumnValueUnique = value; }
        }

        /// <summary>
        /// return true if column should be visible on the list page, false otherwise
        /// </summary>
        public bool IsVisibleInList
        {
            get { return mIsVisibleInList; }
            set { mIsVisibleInList = value; }
        }

        /// <summary>
        /// System data type (int, bool, string ...)
        /// </summary>
        public string SystemDataType
        {
            get { return mSystemDataType; }
            set { mSystemDataType = value; }
        }

        /// <summary>
        /// Type of the control for the column
        /// </summary>
        public ControlTypeEnum ControlType
        {
            get { return mControlType; }
            set { mControlType = value; }
        }

        /// <summary>
        /// Templte type for the column
        /// </summary>
        public TemplateTypeEnum ControlTemplateType
        {
            get { return mControlTemplateType; }
            set { mControlTemplateType = value; }
        }

        /// <summary>
        /// Default value of the column depending on its data type
        /// </summary>
        public string DefaultValue
        {
            get { return mDefaultValue; }
            set { mDefaultValue = value; }
        }

        /// <summary>
        /// Column validation method depending on its data type
        /// </summary>
        public string ValidationMethod
        {
            get { return mValidationMethod; }
            set { mValidationMethod = value; }
        }
        #endregion
    }
}
