using System;

using CMS.DataEngine;
using CMS.Helpers;
using CMS.LicenseProvider;
using CMS.Localization;
using CMS.SiteProvider;
using CMS.UIControls;
using CMS.Modules;
using CMS.Membership;
using CMS.CMSHelper;
using CMS.Community;

namespace CMS.UIControls
{
    /// <summary>
    /// Base class for group project management pages.
    /// </summary>
    public class CMSGroupProjectManagementPage : CMSGroupPage
    {
        #region "Methods"

        /// <summary>
        /// OnLoad override
        /// </summary>
        /// <param name="e">OnLoad event object</param>
        protected override void OnLoad(EventArgs e)
        {
            // Check whether the project management is enabled on the current domain
            if (!string.IsNullOrEmpty(RequestContext.CurrentDomain))
            {
                // The licence check runs only when a current domain is known; without one it is
                // skipped.
                LicenseHelper.CheckFeatureAndRedirect(RequestContext.CurrentDomain, FeatureEnum.ProjectManagement);
            }

            // Check whether the project management module is enabled on the current site
            if (!ResourceSiteInfoProvider.IsResourceOnSite("CMS.ProjectManagement", SiteContext.CurrentSiteName))
            {
                RedirectToResourceNotAvailableOnSite("CMS.ProjectManagement");
            }

            // Base loading runs only after the licence and site checks, so a page that is not
            // allowed redirects before its own load logic starts.
            base.OnLoad(e);
        }


        #endregion
    }


    /// <summary>
    /// Base class for project management pages.
    /// </summary>
    public class CMSProjectManagementPage : CMSDeskPage
    {
        #region "Methods"

        protected override void OnInit(EventArgs e)
        {
            // Set before base.OnInit runs, so project management pages skip the document
            // permission check.
            CheckDocPermissions = false;

            base.OnInit(e);
        }


        /// <summary>
        /// OnLoad override
        /// </summary>
        /// <param name="e">OnLoad event object</param>
        protected override void OnLoad(EventArgs e)
        {
            // Check whether the project management is enabled on the current domain
            if (!string.IsNullOrEmpty(RequestContext.CurrentDomain))
            {
                LicenseHelper.CheckFeatureAndRedirect(RequestContext.CurrentDomain, FeatureEnum.ProjectManagement);
            }

            // Check whether the project management module is enabled on the current site
            if (!ResourceSiteInfoProvider.IsResourceOnSite("CMS.ProjectManagement", SiteContext.CurrentSiteName))
            {
                RedirectToResourceNotAvailableOnSite("CMS.ProjectManagement");
            }

            // Check project management UIElement
            CurrentUserInfo currentUser = MembershipContext.AuthenticatedUser;

            // The UI element check comes before the Read permission check, so a user lacking both
            // is sent to the UI element access denied page.
            if (!currentUser.IsAuthorizedPerUIElement("CMS.ProjectManagement", "ProjectManagement"))
            {
                RedirectToUIElementAccessDenied("CMS", "ProjectManagement");
            }

            // Check project management permission
            if (!currentUser.IsAuthorizedPerResource("CMS.ProjectManagement", "Read"))
            {
                RedirectToAccessDenied("CMS.ProjectManagement", "Read");
            }

            // Base loading runs only once every check has passed or redirected.
            base.OnLoad(e);
        }

        #endregion
    }


    /// <summary>
    /// Base class for project management configuration pages.
    /// </summary>
    [Security(Resource = "CMS.ProjectManagement", UIElements = "Configuration")]
    public abstract class CMSProjectManagementConfigurationPage : CMSProjectManagementPage
    {
    }


    /// <summary>
    /// Base class for project management project pages.
    /// </summary>
    [Security(Resource = "CMS.ProjectManagement", UIElements = "Projects")]
    public abstract class CMSProjectManagementProjectsPage : CMSProjectManagementPage
    {
    }


    /// <summary>
    /// Base class for project management task pages.
    /// </summary>
    [Security(Resource = "CMS.ProjectManagement", UIElements = "Tasks")]
    public abstract class CMSProjectManagementTasksPage : CMSProjectManagementPage
    {
    }
}
