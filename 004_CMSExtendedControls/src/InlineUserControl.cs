using System.Web.UI;

namespace CMS.ExtendedControls
{
    /// <summary>
    /// User control that may be placed inline in text (inline controls, report controls).
    /// </summary>
    public class InlineUserControl : UserControl
    {
        /// <summary>
        /// The parameter of the control given in the text.
        /// </summary>
        public virtual string Parameter { get; set; }


        /// <summary>
        /// Reloads the data of the control.
        /// </summary>
        public virtual void ReloadData(bool forceLoad)
        {
        }
    }
}
