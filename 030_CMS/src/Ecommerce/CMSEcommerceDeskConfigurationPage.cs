using System;

using CMS.CMSHelper;
using CMS.UIControls;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Base page for pages located in e-commerce application which contains configuration content.
    /// </summary>
    public partial class CMSEcommerceDeskConfigurationPage : CMSEcommerceObjectsPage
    {
        #region "Page events"

        /// <summary>
        /// OnInit event.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // Configuration security is checked after base initialisation, with the same static
            // check used by the configuration pages.
            base.OnInit(e);

            CMSEcommerceConfigurationPage.CheckConfigurationSecurity();
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Checks modification permission for global or site objects. 
        /// </summary>
        /// <param name="siteId">Site id to determine which permission will be checked</param>
        protected void CheckConfigurationModification(int siteId)
        {
            // A site ID of 0 means a global configuration object, which needs the global modify
            // permission instead of the site one.
            bool global = (siteId == 0);

            // Check global configuration
            if (global)
            {
                if (!CMSContext.CurrentUser.IsAuthorizedPerResource("CMS.Ecommerce", "ConfigurationGlobalModify"))
                {
                    CMSPage.RedirectToCMSDeskAccessDenied("CMS.Ecommerce", "ConfigurationGlobalModify");
                }
            }
            // Check site configuration
            else
            {
                if (!CMSContext.CurrentUser.IsAuthorizedPerResource("CMS.Ecommerce", "ConfigurationModify"))
                {
                    base.RedirectToAccessDenied("CMS.Ecommerce", "ConfigurationModify");
                }
            }
        }

        #endregion
    }
}
