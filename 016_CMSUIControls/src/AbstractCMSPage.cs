using System.Web.UI;

namespace CMS.UIControls
{
    /// <summary>
    /// Base of all the pages of the system.
    /// </summary>
    public abstract class AbstractCMSPage : Page
    {
    }
}
