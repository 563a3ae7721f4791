/*
 * Guards permission management pages in OnInit after base initialization, checking site
 * availability of CMS.Permissions, two administration UI elements and module Read permission.
 */
using System;

using CMS.SiteProvider;
using CMS.CMSHelper;

namespace CMS.UIControls
{
    /// <summary>
    /// Common Permissions page.
    /// </summary>
    public abstract class CMSPermissionsPage : CMSAdministrationSharedPage
    {
        #region "Page events handling"

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            var user = CMSContext.CurrentUser;
            // With no current user, none of the checks below run.
            if (user != null)
            {
                // Global administrators skip only the site assignment check; the UI element and
                // Read checks still apply to them.
                if (!user.IsGlobalAdministrator)
                {
                    // Resource control on site level
                    if (!ResourceSiteInfoProvider.IsResourceOnSite("CMS.Permissions", CMSContext.CurrentSiteName))
                    {
                        RedirectToResourceNotAvailableOnSite("CMS.Permissions");
                    }
                }

                // Check module permissions
                if (!user.IsAuthorizedPerUIElement("CMS.Administration", "Administration.Security") || !user.IsAuthorizedPerUIElement("CMS.Administration", "Permissions"))
                {
                    // Missing either Administration.Security or Permissions is reported as
                    // Permissions.
                    RedirectToCMSDeskUIElementAccessDenied("CMS.Administration", "Permissions");
                }

                if (!user.IsAuthorizedPerResource("CMS.Permissions", "Read"))
                {
                    RedirectToAccessDenied("CMS.Permissions", "Read");
                }
            }
        }
        #endregion
    }
}
