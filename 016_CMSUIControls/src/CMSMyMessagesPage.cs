/*
 * Guards the My Messages pages in OnInit: after the inherited My Data and My Desk checks, it
 * verifies the Messages license feature, that CMS.Messaging is assigned to the current site, and
 * the MyMessages UI element, redirecting to the matching page when one fails.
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
    /// Common MyMessages page
    /// </summary>
    public abstract class CMSMyMessagesPage : CMSMyDataPage
    {
        #region "Page events handling"

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Check licence limitations                        
            if (DataHelper.GetNotEmpty(URLHelper.GetCurrentDomain(), string.Empty) != string.Empty)
            {
                // Only evaluated when a current domain is available; an empty domain bypasses the
                // license check.
                LicenseHelper.CheckFeatureAndRedirect(URLHelper.GetCurrentDomain(), FeatureEnum.Messages);
            }

            // Resource control on site level
            if (!ResourceSiteInfoProvider.IsResourceOnSite("CMS.Messaging", CMSContext.CurrentSiteName))
            {
                // Module assignment is per site, looked up by the current site name.
                RedirectToResourceNotAvailableOnSite("CMS.Messaging");
            }

            // User for authorization
            CurrentUserInfo cui = CMSContext.CurrentUser;

            // Check module permissions
            if (!cui.IsAuthorizedPerUIElement("CMS.MyDesk", "MyMessages"))
            {
                RedirectToCMSDeskUIElementAccessDenied("CMS.MyDesk", "MyMessages");
            }
        }
        #endregion
    }
}
