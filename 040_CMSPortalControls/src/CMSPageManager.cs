using System.ComponentModel;
using System.Web.UI;

namespace CMS.PortalControls
{
    /// <summary>
    /// Obsolete: Use CMSPortalManager instead.
    /// </summary>
    [System.Obsolete("CMSPageManager is obsolete use CMSPortalManager instead.")]
    [ToolboxItem(false)]
    public class CMSPageManager : CMSPortalManager, INamingContainer
    {

    }
}
