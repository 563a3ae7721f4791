using System.Web.UI.WebControls;

using CMS.PortalEngine;

namespace CMS.ExtendedControls
{
    /// <summary>
    /// Web control of the CMS: knows whether it runs on the live site.
    /// </summary>
    public class CMSWebControl : WebControl
    {
        private bool? mIsLiveSite;


        /// <summary>
        /// True on the live site (default: the view mode is the live site).
        /// </summary>
        public virtual bool IsLiveSite
        {
            get
            {
                return mIsLiveSite ?? (PortalContext.ViewMode == ViewModeEnum.LiveSite);
            }
            set
            {
                mIsLiveSite = value;
            }
        }
    }
}
