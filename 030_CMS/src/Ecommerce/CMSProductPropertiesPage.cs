using System;

using CMS.CMSHelper;
using CMS.UIControls;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Base page for product properties pages.
    /// </summary>
    public partial class CMSProductPropertiesPage : CMSProductsPage
    {
        #region "Methods"

        /// <summary>
        /// OnInit event.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // Base initialisation runs first, so product option state and the general product
            // checks exist before the properties check.
            base.OnInit(e);

            // If the page is classic product page
            if (!IsProductOption)
            {
                // The properties UI element is checked only for classic products. Product options
                // skip this check.
                CurrentUserInfo ui = CMSContext.CurrentUser;
                // If user can access properties
                if (!ui.IsAuthorizedPerUIElement("CMS.Ecommerce", "Products.Properties"))
                {
                    // User don't have permission for actual page
                    RedirectToCMSDeskUIElementAccessDenied("CMS.Ecommerce", "Products.Properties");
                }
            }
        }

        #endregion
    }
}
