/*
 * Guards the My Blogs pages in OnInit: the inherited My Data and My Desk checks run first, then
 * the Blogs license feature, then the MyBlogs UI element.
 */
using System;

using CMS.GlobalHelper;
using CMS.LicenseProvider;
using CMS.SettingsProvider;
using CMS.CMSHelper;

namespace CMS.UIControls
{

    /// <summary>
    /// Common MyBlogs page
    /// </summary>
    public abstract class CMSMyBlogsPage : CMSMyDataPage
    {
        #region "Page events handling"

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Check licence limitations
            if (DataHelper.GetNotEmpty(URLHelper.GetCurrentDomain(), "") != "")
            {
                // Runs only when a current domain is known; with an empty domain the license
                // feature is not checked at all.
                LicenseHelper.CheckFeatureAndRedirect(URLHelper.GetCurrentDomain(), FeatureEnum.Blogs);
            }

            // User for authorization
            CurrentUserInfo cui = CMSContext.CurrentUser;

            // Check module permissions
            if (!cui.IsAuthorizedPerUIElement("CMS.MyDesk", "MyBlogs"))
            {
                RedirectToCMSDeskUIElementAccessDenied("CMS.MyDesk", "MyBlogs");
            }
        }
        #endregion
    }
}
