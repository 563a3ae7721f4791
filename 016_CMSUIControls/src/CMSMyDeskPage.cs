using System;

using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.CMSHelper;
using CMS.LicenseProvider;

namespace CMS.UIControls
{

    /// <summary>
    /// Common MyDesk page.
    /// </summary>
    public abstract class CMSMyDeskPage : CMSDeskPage
    {
        #region "Methods"
        #region "Page events handling"

        /// <summary>
        /// Document permission checks are switched off before the base pre-init runs, because a
        /// user may hold rights only within My desk and would otherwise be refused.
        /// </summary>
        protected override void OnPreInit(EventArgs e)
        {
            // Checking document permissions cannot be done - user can have permissions asigned just in their My desk 
            CheckDocPermissions = false;
            base.OnPreInit(e);
        }


        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Resource control on site level
            if (!ResourceSiteInfoProvider.IsResourceOnSite("CMS.MyDesk", CMSContext.CurrentSiteName))
            {
                // The module must be enabled on the current site before any per-element check is
                // made.
                RedirectToResourceNotAvailableOnSite("CMS.MyDesk");
            }

            // User for authorization
            CurrentUserInfo cui = CMSContext.CurrentUser;

            // Check module permissions
            if (!cui.IsAuthorizedPerUIElement("CMS.Desk", "MyDesk"))
            {
                // The user needs the MyDesk element of the desk module; derived pages add their
                // own element checks after this one.
                RedirectToCMSDeskUIElementAccessDenied("CMS.Desk", "MyDesk");
            }
        }

        #endregion


        /// <summary>
        /// Checks if control is available according to its UI element status.
        /// </summary>
        /// <param name="elementName">Name of the element key (same as resource string)</param>
        public static bool IsMyDeskUIElementAvailable(String elementName)
        {
            // My checked out
            switch (elementName.ToLowerCSafe())
            {
                // Element names are compared in lower case, so "CheckedOutDocs" and
                // "checkedoutdocs" match the same case.
                case "checkedoutdocs":
                    return LicenseProvider.LicenseHelper.IsFeatureAvailableInUI(FeatureEnum.Versions);
                case "myblogs":
                    // My blogs also needs the blog document type to exist, so a licensed site
                    // without that class hides the element.
                    if (LicenseProvider.LicenseHelper.IsFeatureAvailableInUI(FeatureEnum.Blogs, "CMS.Blog"))
                    {
                        return (DataClassInfoProvider.GetDataClass("cms.blog") != null);
                    }
                    return false;
                case "mymessages":
                    return LicenseProvider.LicenseHelper.IsFeatureAvailableInUI(FeatureEnum.Messages, "CMS.Messaging");
                case "myfriends":
                    return LicenseProvider.LicenseHelper.IsFeatureAvailableInUI(FeatureEnum.Community, "CMS.Community");
                case "myprojects":
                    // My projects needs both the licence feature and the module enabled on the
                    // current site.
                    if (LicenseProvider.LicenseHelper.IsFeatureAvailableInUI(FeatureEnum.ProjectManagement, "CMS.ProjectManagement"))
                    {
                        return (ResourceSiteInfoProvider.IsResourceOnSite("CMS.ProjectManagement", CMSContext.CurrentSiteName));
                    }
                    return false;
                default:
                    // Any name not listed here counts as available, including an empty name.
                    return true;
            }
        }

        #endregion
    }
}
