using System;

using CMS.SiteProvider;
using CMS.CMSHelper;

namespace CMS.UIControls
{
    /// <summary>
    /// Common MyProfile page.
    /// </summary>
    public abstract class CMSMyProfilePage : CMSMyDataPage
    {
        #region "Page events handling"

        /// <summary>
        /// Page init event.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // The My desk and My data checks from the base classes run before the profile element
            // is checked.
            base.OnInit(e);

            // User for authorization
            CurrentUserInfo cui = CMSContext.CurrentUser;

            // Check module permissions
            if (!cui.IsAuthorizedPerUIElement("CMS.MyDesk", "MyProfile"))
            {
                RedirectToCMSDeskUIElementAccessDenied("CMS.MyDesk", "MyProfile");
            }
        }
        #endregion
    }
}
