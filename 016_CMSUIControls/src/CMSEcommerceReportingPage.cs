/*
 * Gatekeeps desk pages that show e-commerce reports by checking access during page initialization.
 * OnInit first calls CheckSecurity for the license and UI-element checks. It then confirms that
 * both the CMS.Ecommerce and CMS.Reporting modules are enabled on the current site and that
 * reporting is loaded. It ends with a permission check chosen by IsEcommerceReport.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CMS.CMSHelper;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.LicenseProvider;
using CMS.DataEngine;
using CMS.FormEngine;

namespace CMS.UIControls
{
    public class CMSEcommerceReportingPage : CMSDeskPage
    {
        #region "Variables"

        /// <summary>
        /// Defaults to true, so the e-commerce permission rule applies unless a derived page sets
        /// this to false before OnInit reaches the permission check.
        /// </summary>
        private bool mIsEcommerceReport = true;

        #endregion


        #region "Properties"

        public bool IsEcommerceReport
        {
            get
            {
                return mIsEcommerceReport;
            }
            set
            {
                mIsEcommerceReport = value;
            }
        }


        #endregion


        #region "Page events"

        /// <summary>
        /// Checks run from broadest to narrowest: license and UI elements, then module
        /// availability, then user permissions, each with its own redirect target.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Check all security needed
            CheckSecurity();

            // Check module availability on the site
            if (!ResourceSiteInfoProvider.IsResourceOnSite("CMS.Ecommerce", CMSContext.CurrentSiteName))
            {
                RedirectToResourceNotAvailableOnSite("CMS.Ecommerce");
            }

            if (!ResourceSiteInfoProvider.IsResourceOnSite("CMS.Reporting", CMSContext.CurrentSiteName))
            {
                RedirectToResourceNotAvailableOnSite("CMS.Reporting");
            }

            // Check if module reporting is loaded
            if (!ModuleEntry.IsModuleLoaded("CMS.Reporting"))
            {
                RedirectToInformation("analytics.noreporting");
            }

            // Permissions check
            CurrentUserInfo user = CMSContext.CurrentUser;

            // An e-commerce report needs either EcommerceRead or ReadReports on CMS.Ecommerce,
            // while any other report needs Read on CMS.Reporting.
            if (IsEcommerceReport)
            {
                if (!user.IsAuthorizedPerResource("CMS.Ecommerce", "EcommerceRead") && !user.IsAuthorizedPerResource("CMS.Ecommerce", "ReadReports"))
                {
                    RedirectToCMSDeskAccessDenied("CMS.Ecommerce", "EcommerceRead OR ReadReports");
                }
            }
            else if (!user.IsAuthorizedPerResource("CMS.Reporting", "Read"))
            {
                RedirectToAccessDenied("CMS.Reporting", "Read");
            }
        }


        /// <summary>
        /// Static, so it can be called without a page instance; the license feature check is
        /// skipped when no current domain is obtained.
        /// </summary>
        public static void CheckSecurity()
        {
            // Check license
            string domain = URLHelper.GetCurrentDomain();
            if (DataHelper.GetNotEmpty(domain, "") != "")
            {
                LicenseHelper.CheckFeatureAndRedirect(domain, FeatureEnum.Ecommerce);
            }

            CurrentUserInfo user = CMSContext.CurrentUser;

            // UI elements access
            if (!user.IsAuthorizedPerUIElement("CMS.Desk", "Ecommerce"))
            {
                RedirectToCMSDeskUIElementAccessDenied("CMS.Desk", "Ecommerce");
            }
            // A user needs all three UI elements (Ecommerce, OrdersGroup and ECReports) or is
            // redirected at the first one missing.
            if (!user.IsAuthorizedPerUIElement("CMS.Ecommerce", "OrdersGroup"))
            {
                RedirectToCMSDeskUIElementAccessDenied("CMS.Ecommerce", "OrdersGroup");
            }
            if (!user.IsAuthorizedPerUIElement("CMS.Ecommerce", "ECReports"))
            {
                RedirectToCMSDeskUIElementAccessDenied("CMS.Ecommerce", "ECReports");
            }
        }
        #endregion
    }
}
