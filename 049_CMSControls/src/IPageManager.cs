using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CMS.GlobalHelper;
using CMS.CMSHelper;
using CMS.DocumentEngine;
using CMS.SettingsProvider;
using CMS.PortalEngine;
using CMS.SiteProvider;
using CMS.WorkflowEngine;

namespace CMS.Controls
{
    /// <summary>
    /// CMS Page manager.
    /// </summary>
    public interface IPageManager
    {
        /// <summary>
        /// Parent control.
        /// </summary>
        Control Parent { get; }

        /// <summary>
        /// Current view mode.
        /// </summary>
        ViewModeEnum ViewMode { get; }


        /// <summary>
        /// Current site name.
        /// </summary>
        string SiteName { get; set; }


        /// <summary>
        /// Indicated whether the user is authorized.
        /// </summary>
        bool IsAuthorized { get; }


        /// <summary>
        /// Indicates if the editor with specific name uses HTML editor control.
        /// </summary>
        /// <param name="toolbarLocation">Toolbar location</param>
        bool UsesHtmlEditor(string toolbarLocation);


        /// <summary>
        /// Clears the cache for current request.
        /// </summary>
        void ClearCache();
    }
}
