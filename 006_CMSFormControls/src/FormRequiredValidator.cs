using System.ComponentModel;
using System.Web.UI.WebControls;

namespace CMS.FormControls
{

    /// <summary>
    /// Custom control for javascript validation.
    /// </summary>
    [System.Obsolete("This class is obsolete and  will be removed.")]
    [ToolboxItem(false)]
    public class FormRequiredValidator : RequiredFieldValidator
    {
        #region "Properties"

        /// <summary>
        /// Field.
        /// </summary>
        public string Field
        {
            // Auto-property with no default, so Field stays null until set; the base validator
            // never reads it during validation.
            get;
            set;
        }

        #endregion
    }
}
