using System;

using CMS.CMSHelper;
using CMS.Ecommerce;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.UIControls;

namespace CMS.Ecommerce
{
    public partial class CMSEcommerceSharedConfigurationPage : CMSEcommerceConfigurationPage
    {
        #region "Variables"

        /// <summary>
        /// -1 means not resolved yet. Real values are 0 (global) or a site ID.
        /// </summary>
        private int mConfiguredSiteId = -1;

        #endregion


        #region "Properties"
        /// <summary>
        /// Indicates which configuration will be displayed (site or global). 
        /// </summary>
        protected int ConfiguredSiteID
        {
            // Resolved once per page instance and cached. Example: a global admin with site
            // management enabled and SiteID 0 gets 0. A site user on site 5 gets 5, or 0 when
            // global objects are enabled.
            get
            {
                if (mConfiguredSiteId < 0)
                {
                    UserInfo ui = CMSContext.CurrentUser;

                    bool isGlobalAdmin = ui.IsGlobalAdministrator;
                    bool manageSitesDisabled = ui.UserSiteManagerDisabled;
                    bool inSiteMode = SiteID > 0;

                    // Global admin and manage sites enabled and not in site mode
                    if (isGlobalAdmin && !manageSitesDisabled && !inSiteMode)
                    {
                        mConfiguredSiteId = 0;
                    }
                    else
                    {
                        mConfiguredSiteId = UseGlobalObjects ? 0 : CMSContext.CurrentSiteID;
                    }
                }

                return mConfiguredSiteId;
            }
        }


        /// <summary>
        /// Key name which determines whether allow configuration objects globally.
        /// </summary>
        protected string GlobalObjectsKeyName
        {
            get;
            set;
        }


        /// <summary>
        /// Indicates whether the objects configuration is shared for all sites. 
        /// </summary>
        protected bool UseGlobalObjects
        {
            get
            {
                // The settings key is site-scoped, built as "<site name>.<key name>". With no key
                // name set, global objects are never used.
                return !string.IsNullOrEmpty(GlobalObjectsKeyName) && SettingsKeyProvider.GetBoolValue(CMSContext.CurrentSiteName + "." + GlobalObjectsKeyName);
            }
        }

        #endregion


        #region "Page events"

        /// <summary>
        /// OnInit event.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // For global admins a site is required only when a site is already selected.
            base.OnInit(e);

            CurrentUserInfo ui = CMSContext.CurrentUser;

            // Global admin and manage sites enabled
            if (ui.IsGlobalAdministrator)
            {
                // Page just requires sets a specified site to require site ID
                RequireSite = (SiteID > 0);
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Checks modification permission for global or site objects. 
        /// </summary>
        protected void CheckConfigurationModification()
        {
            bool global = (ConfiguredSiteID == 0);
            if (global)
            {
                if (!CMSContext.CurrentUser.IsAuthorizedPerResource("CMS.Ecommerce", "ConfigurationGlobalModify"))
                {
                    CMSPage.RedirectToCMSDeskAccessDenied("CMS.Ecommerce", "ConfigurationGlobalModify");
                }
            }
            else
            {
                if (!CMSContext.CurrentUser.IsAuthorizedPerResource("CMS.Ecommerce", "ConfigurationModify"))
                {
                    base.RedirectToAccessDenied("CMS.Ecommerce", "ConfigurationModify");
                }
            }
        }


        /// <summary>
        /// Checks whether specified siteId is same as configured site so based on that decision clean up edited object.
        /// </summary>
        /// <param name="editedObjSiteId">Site id of edited object.</param>
        protected void CheckEditedObjectSiteID(int editedObjSiteId)
        {
            // Objects from any site other than the configured one, including global objects when a
            // site is configured, are hidden by clearing the edited object.
            if (editedObjSiteId != ConfiguredSiteID)
            {
                // Edited object site is not same as configured site
                // Clear edited object
                EditedObject = null;
            }
        }

        #endregion
    }
}
