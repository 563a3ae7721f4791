using System.Web.UI.WebControls;

namespace CMS.UIControls
{
    /// <summary>
    /// The code display of the API example page.
    /// </summary>
    public abstract partial class CMSAPIExamplePage
    {
        /// <summary>
        /// Shows the code in the code box and refreshes its update panel.
        /// </summary>
        public void DisplayCode(string code)
        {
            var codeBox = CodeControl as TextBox;
            if (codeBox != null)
            {
                codeBox.Text = code;
            }
            if ((CodeUpdatePanel != null) && (CodeUpdatePanel.UpdateMode == System.Web.UI.UpdatePanelUpdateMode.Conditional))
            {
                CodeUpdatePanel.Update();
            }
        }
    }
}
