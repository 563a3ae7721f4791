using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CMS.GlobalHelper;
using CMS.CMSHelper;
using CMS.PortalEngine;
using CMS.SiteProvider;
using CMS.SettingsProvider;
using CMS.ExtendedControls;

namespace CMS.Controls
{
    /// <summary>
    /// Identifies edit mode buttons to display.
    /// </summary>
    public enum EditModeButtonEnum
    {
        /// <summary>
        /// Both Edit and Delete buttons.
        /// </summary>
        Both = 0,

        /// <summary>
        /// Edit button only.
        /// </summary>
        Edit = 1,

        /// <summary>
        /// Delete button only.
        /// </summary>
        Delete = 2,
    }
}
