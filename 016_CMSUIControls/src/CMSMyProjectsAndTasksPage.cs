/*
 * Guards project and task pages in OnInit with four checks after the inherited My Data and My Desk
 * ones: the ProjectManagement license feature, CMS.ProjectManagement on the current site, the
 * MyProjects UI element, and Read permission on the module. Unlike its sibling page bases, this
 * class is not abstract.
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
    /// Common MyProjects page
    /// </summary>
    public class CMSMyProjectsAndTasksPage : CMSMyDataPage
    {
        #region "Page events handling"

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Check licence limitations
            if (DataHelper.GetNotEmpty(URLHelper.GetCurrentDomain(), string.Empty) != string.Empty)
            {
                // Skipped when the current domain is empty.
                LicenseHelper.CheckFeatureAndRedirect(URLHelper.GetCurrentDomain(), FeatureEnum.ProjectManagement);
            }

            // Resource control on site level
            if (!ResourceSiteInfoProvider.IsResourceOnSite("CMS.ProjectManagement", CMSContext.CurrentSiteName))
            {
                RedirectToResourceNotAvailableOnSite("CMS.ProjectManagement");
            }

            // User for authorization
            CurrentUserInfo cui = CMSContext.CurrentUser;

            // Check module permissions
            if (!cui.IsAuthorizedPerUIElement("CMS.MyDesk", "MyProjects"))
            {
                RedirectToCMSDeskUIElementAccessDenied("CMS.MyDesk", "MyProjects");
            }

            // Check module permissions
            if (!cui.IsAuthorizedPerResource("CMS.ProjectManagement", "Read"))
            {
                // Having the MyProjects element is not enough; without module Read permission the
                // user goes to the general desk access-denied page.
                RedirectToCMSDeskAccessDenied("CMS.ProjectManagement", "Read");
            }
        }
        #endregion
    }
}
