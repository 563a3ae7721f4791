using System.Web.UI.WebControls;

namespace CMS.ExtendedControls
{
    /// <summary>
    /// Multi-line text box (code and long texts).
    /// </summary>
    public class ExtendedTextArea : TextBox
    {
        /// <summary>
        /// A multi-line text box.
        /// </summary>
        public ExtendedTextArea()
        {
            TextMode = TextBoxMode.MultiLine;
        }
    }
}
