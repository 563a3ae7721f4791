/*
 * Base page for the discount levels list. On init it sets the settings key name for global
 * discount levels and requires the ReadDiscounts permission.
 */
using CMS.UIControls;
using System;

namespace CMS.Ecommerce
{
    [Security(Resource = "CMS.Ecommerce", UIElements = "DiscountsGroup;DiscountLevels")]
    public partial class CMSDiscountLevelsPage : CMSEcommerceObjectsPage
    {
        #region "Page events"

        /// <summary>
        /// OnInit event.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            GlobalObjectsKeyName = "CMSStoreAllowGlobalDiscountLevels";

            // Check 'Read discount' permission
            if (!ECommerceContext.IsUserAuthorizedForPermission("ReadDiscounts"))
            {
                // The access-denied page is told the needed permission is either EcommerceRead or
                // ReadDiscounts.
                RedirectToCMSDeskAccessDenied("CMS.Ecommerce", "EcommerceRead OR ReadDiscounts");
            }
        }

        #endregion
    }
}
