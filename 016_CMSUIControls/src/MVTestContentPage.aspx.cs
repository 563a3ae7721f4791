using System;

using CMS.CMSHelper;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.GlobalHelper;
using CMS.LicenseProvider;

namespace CMS.UIControls
{
    /// <summary>
    /// Base page for MVT test content pages.
    /// </summary>
    public abstract class CMSMVTestContentPage : CMSOnlineMarketingContentPage
    {
        /// <summary>
        /// OnInit override - security checks.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // Call the base OnInit
            base.OnInit(e);

            CurrentUserInfo currentUser = CMSContext.CurrentUser;

            // Unlike the A/B test page, this page checks module availability before read
            // permission.
            if (!currentUser.IsAuthorizedPerUIElement("CMS.Content", "OnlineMarketing.MVTests"))
            {
                CMSPage.RedirectToCMSDeskUIElementAccessDenied("CMS.Content", "OnlineMarketing.MVTests");
            }

            // The module must be assigned to the current site.
            if (!ResourceSiteInfoProvider.IsResourceOnSite("cms.mvtest", CMSContext.CurrentSiteName))
            {
                RedirectToResourceNotAvailableOnSite("CMS.MVTest");
            }

            // Check read permissions to MVT tests
            if (!currentUser.IsAuthorizedPerResource("cms.mvtest", "Read"))
            {
                RedirectToAccessDenied(String.Format(GetString("general.permissionresource"), "Read", "MVT testing"));
            }
        }

        /// <summary>
        /// OnLoad override - security checks.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Check siteurl
            if (DataHelper.GetNotEmpty(URLHelper.GetCurrentDomain(), "") != "")
            {
                // Skipped when the current domain is empty. Runs before base.OnLoad so an
                // unlicensed request redirects first.
                LicenseHelper.CheckFeatureAndRedirect(URLHelper.GetCurrentDomain(), FeatureEnum.MVTesting);
            }

            // Call the  base OnLoad
            base.OnLoad(e);
        }
    }
}
