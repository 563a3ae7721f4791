using System.Web.UI;

namespace CMS.Controls
{
    /// <summary>
    /// Separator template.
    /// </summary>
    public class SeparatorTemplateClass : ITemplate
    {
        private string mHtml = "";

        /// <summary>
        /// Constructor.
        /// </summary>
        public SeparatorTemplateClass(string text)
        {
            // A null value is kept and only checked when the template is instantiated.
            mHtml = text;
        }

        #region ITemplate Members
        /// <summary>
        /// Insert templates code inside the container.
        /// </summary>
        /// <param name="container">Container, where HTML code should be inserted</param>
        public void InstantiateIn(Control container)
        {
            Control c = null;

            // Null or empty text adds no control, so the container is left unchanged;
            // whitespace-only text is still added.
            if ((mHtml != null) && (mHtml != ""))
            {
                // LiteralControl writes the text to the page as is, so the snippet must already be
                // valid HTML.
                c = new LiteralControl(mHtml);
            }

            if (c != null)
            {
                container.Controls.Add(c);
            }
        }
        #endregion
    }
}
