using System;

using CMS.CMSHelper;
using CMS.UIControls;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Base page for pages of the e-commerce configuration.
    /// </summary>
    public abstract class CMSEcommerceConfigurationPage : CMSEcommercePage
    {
        /// <summary>
        /// Whether the page shows the configuration of a site (true by default) rather than the global one.
        /// </summary>
        public bool RequireSite
        {
            get;
            set;
        } = true;


        /// <summary>
        /// OnInit event.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            CheckConfigurationSecurity();
        }


        /// <summary>
        /// Redirects when the current user lacks the UI element Configuration or the permission to read the configuration.
        /// </summary>
        public static void CheckConfigurationSecurity()
        {
            if (!CMSContext.CurrentUser.IsAuthorizedPerUIElement("CMS.Ecommerce", "Configuration"))
            {
                RedirectToCMSDeskUIElementAccessDenied("CMS.Ecommerce", "Configuration");
            }

            if (!ECommerceContext.IsUserAuthorizedForPermission("ConfigurationRead"))
            {
                RedirectToCMSDeskAccessDenied("CMS.Ecommerce", "EcommerceRead OR ConfigurationRead");
            }
        }
    }
}
