using System.Web.UI;

namespace CMS.UIControls
{
    /// <summary>
    /// Base of all the pages of the system.
    /// </summary>
    public abstract class AbstractCMSPage : Page
    {
        /// <summary>
        /// Whether the page is a standard page with HTML output (false for pages that send files).
        /// </summary>
        public bool IsStandardPage { get; set; } = true;
    }
}
