/*
 * Guards the My Friends pages in OnInit with three checks after the inherited My Data and My Desk
 * ones: the Community license feature, the CMS.Friends module being assigned to the current site,
 * and the MyFriends UI element.
 */
using System;

using CMS.GlobalHelper;
using CMS.LicenseProvider;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.CMSHelper;

namespace CMS.UIControls
{

    /// <summary>
    /// Common MyFriends page
    /// </summary>
    public abstract class CMSMyFriendsPage : CMSMyDataPage
    {
        #region "Page events handling"

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Check licence limitations                        
            if (DataHelper.GetNotEmpty(URLHelper.GetCurrentDomain(), string.Empty) != string.Empty)
            {
                // Skipped entirely when the current domain is empty.
                LicenseHelper.CheckFeatureAndRedirect(URLHelper.GetCurrentDomain(), FeatureEnum.Community);
            }

            // Resource control on site level
            if (!ResourceSiteInfoProvider.IsResourceOnSite("CMS.Friends", CMSContext.CurrentSiteName))
            {
                // The site check uses CMS.Friends, while IsMyDeskUIElementAvailable tests
                // CMS.Community for this element.
                RedirectToResourceNotAvailableOnSite("CMS.Friends");
            }

            // User for authorization
            CurrentUserInfo cui = CMSContext.CurrentUser;

            // Check module permissions
            if (!cui.IsAuthorizedPerUIElement("CMS.MyDesk", "MyFriends"))
            {
                RedirectToCMSDeskUIElementAccessDenied("CMS.MyDesk", "MyFriends");
            }
        }
        #endregion
    }
}
