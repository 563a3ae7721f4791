/*
 * Panel for code example areas; its constructor disables view state and sets the ExamplePanel CSS
 * class, which callers can still change afterwards.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CMS.UIControls
{
    /// <summary>
    /// Code example area.
    /// </summary>
    [ToolboxData("<{0}:APIExamplePanel runat=server></{0}:APIExamplePanel>")]
    public class APIExamplePanel : Panel
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public APIExamplePanel()
        {
            this.EnableViewState = false;
            this.CssClass = "ExamplePanel";
        }
    }
}
