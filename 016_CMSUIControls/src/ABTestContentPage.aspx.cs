/*
 * Base for A/B test content pages that runs access checks while the page initializes and loads.
 * After base initialization, OnInit checks the UI element permission, read permission on
 * cms.abtest and whether that resource is on the current site. It then holds non-global
 * administrators to the site of the test or variant named in the query string. OnLoad checks the
 * A/B testing license for the current domain before base loading runs.
 */
using System;

using CMS.CMSHelper;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.GlobalHelper;
using CMS.LicenseProvider;

namespace CMS.UIControls
{
    /// <summary>
    /// Base page for A/B test content pages.
    /// </summary>
    public abstract class CMSABTestContentPage : CMSOnlineMarketingContentPage
    {
        /// <summary>
        /// OnInit override - security checks.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // Call the base OnInit
            base.OnInit(e);

            CurrentUserInfo currentUser = CMSContext.CurrentUser;

            if (!currentUser.IsAuthorizedPerUIElement("CMS.Content", "OnlineMarketing.ABTests"))
            {
                CMSPage.RedirectToCMSDeskUIElementAccessDenied("CMS.Content", "OnlineMarketing.ABTests");
            }

            // Check read permissions to A/B tests
            if (!currentUser.IsAuthorizedPerResource("cms.abtest", "Read"))
            {
                RedirectToAccessDenied(String.Format(GetString("general.permissionresource"), "Read", "A/B testing"));
            }

            if (!ResourceSiteInfoProvider.IsResourceOnSite("cms.abtest", CMSContext.CurrentSiteName))
            {
                RedirectToResourceNotAvailableOnSite("CMS.ABTest");
            }

            // Check if current user is global admin
            if (!CMSContext.CurrentUser.IsGlobalAdministrator)
            {
                // Both IDs default to 0 when absent from the query string; a non-zero variantId is
                // checked in preference to abTestId, and with neither present no site check is
                // made.
                int variantId = QueryHelper.GetInteger("variantId", 0);
                int abTestId = QueryHelper.GetInteger("abTestId", 0);

                // Check only page for current site is displayed
                if (variantId != 0)
                {
                    // The module command returns the site ID as an object; anything not
                    // convertible becomes 0, which is then compared with the current site ID like
                    // any other value.
                    int abTestSiteId = ValidationHelper.GetInteger(ModuleCommands.OnlineMarketingGetABTestVariantSiteID(variantId), 0);
                    if (abTestSiteId != CMSContext.CurrentSiteID)
                    {
                        RedirectToAccessDenied(GetString("cmsmessages.accessdenied"));
                    }

                }
                else if (abTestId != 0)
                {
                    int abTestSiteId = ValidationHelper.GetInteger(ModuleCommands.OnlineMarketingGetABTestSiteID(abTestId), 0);
                    if (abTestSiteId != CMSContext.CurrentSiteID)
                    {
                        RedirectToAccessDenied(GetString("cmsmessages.accessdenied"));
                    }

                }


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
                // Runs only when the current domain is non-empty, and before base.OnLoad, so the
                // license check comes before the base load handling.
                LicenseHelper.CheckFeatureAndRedirect(URLHelper.GetCurrentDomain(), FeatureEnum.ABTesting);
            }

            // Call the  base OnLoad
            base.OnLoad(e);
        }
    }
}
