using System;

using CMS.CMSHelper;
using CMS.SiteProvider;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Base page for product pages: products, or the options of an option category (query parameter "categoryid").
    /// </summary>
    public abstract class CMSProductsPage : CMSEcommercePage
    {
        /// <summary>
        /// Whether the product is an option of the option category given by the query parameter "categoryid".
        /// </summary>
        public bool IsProductOption
        {
            get
            {
                return QueryHelper.GetInteger("categoryid", 0) > 0;
            }
        }


        /// <summary>
        /// ID of the product's document (query parameter "nodeid"), 0 for a product without one.
        /// </summary>
        public int NodeID
        {
            get
            {
                return QueryHelper.GetInteger("nodeid", 0);
            }
        }


        /// <summary>
        /// Checks the UI element Products (of classic products) and the permission to read products.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if (!IsProductOption && !CMSContext.CurrentUser.IsAuthorizedPerUIElement("CMS.Ecommerce", "Products"))
            {
                RedirectToCMSDeskUIElementAccessDenied("CMS.Ecommerce", "Products");
            }

            if (!ECommerceContext.IsUserAuthorizedForPermission("ReadProducts"))
            {
                RedirectToCMSDeskAccessDenied("CMS.Ecommerce", "EcommerceRead OR ReadProducts");
            }
        }
    }
}
