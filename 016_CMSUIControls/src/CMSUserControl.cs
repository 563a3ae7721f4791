using System.Web.UI;

using CMS.GlobalHelper;

namespace CMS.UIControls
{
    /// <summary>
    /// Base user control of the administration UI.
    /// </summary>
    public class CMSUserControl : UserControl
    {
        /// <summary>
        /// Resource string of the current UI culture.
        /// </summary>
        public string GetString(string stringName)
        {
            return ResHelper.GetString(stringName);
        }
    }
}
