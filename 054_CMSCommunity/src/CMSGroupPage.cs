/*
 * Base page for group screens in the CMS desk: on load it runs a groups license check for the
 * current domain and requires global Read on "CMS.Groups", and it offers a per-group permission
 * check that pages call later.
 */
using System;

using CMS.UIControls;
using CMS.CMSHelper;
using CMS.GlobalHelper;
using CMS.LicenseProvider;
using CMS.SettingsProvider;
using UrlHelper = CMS.GlobalHelper.URLHelper;


namespace CMS.Community
{
    public class CMSGroupPage : CMSDeskPage
    {
        #region "Page events"
        
        /// <summary>
        /// OnLoad event.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Check groups feature
            if (DataHelper.GetNotEmpty(UrlHelper.GetCurrentDomain(), "") != "")
            {
                // Skipped when no current domain is found.
                LicenseHelper.CheckFeatureAndRedirect(UrlHelper.GetCurrentDomain(), FeatureEnum.Groups);
            }

            // Check global permissions
            if (!CMSContext.CurrentUser.IsAuthorizedPerResource("CMS.Groups", "Read"))
            {
                RedirectToCMSDeskAccessDenied("CMS.Groups", "Read");
            }
        }

        #endregion


        #region "Checking methods"

        /// <summary>
        /// Checks permissions.
        /// </summary>
        /// <param name="groupId">Group ID</param>
        /// <param name="permissionName">Permission name</param>
        public void CheckPermissions(int groupId, string permissionName)
        {
            // An administrator of this group passes without any resource permission; anyone else
            // needs the named permission on "CMS.Groups", e.g. a non-administrator lacking
            // "Manage" is redirected.
            if (!CMSContext.CurrentUser.IsGroupAdministrator(groupId) && !CMSContext.CurrentUser.IsAuthorizedPerResource("CMS.Groups", permissionName))
            {
                RedirectToCMSDeskAccessDenied("CMS.Groups", permissionName);
            }
        }

        #endregion
    }
}
