using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace CMS.PortalControls
{
    /// <summary>
    /// CMS Interface.
    /// </summary>
    public interface ICMSPage
    {
        /// <summary>
        /// Current managers container of the page.
        /// </summary>
        System.Web.UI.Control ManagersContainer { get; set;}


        /// <summary>
        /// Current logs container of the page.
        /// </summary>
        System.Web.UI.Control LogsContainer { get; set; }


        /// <summary>
        /// Current script managers container of the page.
        /// </summary>
        System.Web.UI.ScriptManager ScriptManagerControl { get; set; }
        
        
        /// <summary>
        /// This function is used to ensure than the page has a ScriptManager control. If it does not have, the function will add the ScriptManager and will return a reference to it.
        /// If it already has one, the function will return a reference to the current ScriptManager instance.
        /// </summary>
        System.Web.UI.ScriptManager EnsureScriptManager();

        /// <summary>
        /// Manager of the page's document.
        /// </summary>
        CMS.Controls.ICMSDocumentManager DocumentManager { get; }

        /// <summary>
        /// Container at the end of the page (editor footers).
        /// </summary>
        System.Web.UI.Control FooterContainer { get; }
        
    }
}
