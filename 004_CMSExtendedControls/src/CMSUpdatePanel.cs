using System.Web.UI;

namespace CMS.ExtendedControls
{
    /// <summary>
    /// Update panel of the system's pages.
    /// </summary>
    public class CMSUpdatePanel : UpdatePanel
    {
    }
}
