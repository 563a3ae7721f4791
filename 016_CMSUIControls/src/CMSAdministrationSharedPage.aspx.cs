/*
 * Administration base page that, on each page load, sends global administrators whose Site Manager
 * access is disabled to an access-denied page when SiteID is zero or negative.
 */
using System;

using CMS.CMSHelper;
using CMS.GlobalHelper;

namespace CMS.UIControls
{
    public class CMSAdministrationSharedPage : CMSAdministrationPage
    {
        #region "Constructor"

        public CMSAdministrationSharedPage()
            : base()
        {
            // Subscribing in the constructor makes the check run for every derived page without
            // any of them overriding OnLoad.
            Load += CMSAdministrationSharedPage_Load;
        }

        #endregion

        #region "Page events"

        private void CMSAdministrationSharedPage_Load(object sender, EventArgs e)
        {
            CheckAccessToSiteManager();
        }
        
        #endregion

        #region "Page functions"
        
        protected void CheckAccessToSiteManager()
        {
            CurrentUserInfo currentUser = CMSContext.CurrentUser;

            if (currentUser.IsGlobalAdministrator)
            {
                if (currentUser.UserSiteManagerDisabled)
                {
                    // Users who are not global administrators, and administrators with Site
                    // Manager enabled, skip this check entirely.
                    if (SiteID <= 0)
                    {
                        RedirectToAccessDenied(ResHelper.GetString("accessdeniedtopage.sitemanagerdenied"));
                    }
                }
            }
        }
        
        #endregion
    }
}
