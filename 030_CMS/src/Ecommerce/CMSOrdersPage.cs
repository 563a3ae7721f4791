using System;

using CMS.SiteProvider;
using CMS.Ecommerce;
using CMS.SettingsProvider;
using CMS.UIControls;
using CMS.CMSHelper;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Base page for pages located in e-commerce section.
    /// </summary>
    public partial class CMSOrdersPage : CMSEcommercePage
    {
        #region "Variables"

        private int mCustomerId;

        #endregion


        #region "Properties"

        /// <summary>
        /// Customer ID for which orders should be displayed. If 0, all orders are displayed.
        /// </summary>
        public int CustomerID
        {
            get
            {
                return mCustomerId;
            }
            set
            {
                mCustomerId = value;
            }
        }

        #endregion
    

        #region "Page events"

        /// <summary>
        /// OnInit event.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Runs during init, so CustomerID must be set before base.OnInit finishes or the page
            // is checked as the all-orders page.
            CheckSecurity(CustomerID);
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Checks order if current user has permissions to view current order
        /// </summary>
        /// <param name="customerId">Customer ID</param>
        public static void CheckSecurity(int customerId)
        {
            // Every failed check redirects. The order is group, then customer or order elements,
            // then the read permission.
            CurrentUserInfo ui = CMSContext.CurrentUser;

            #region "Security"

            // Check appropriate security permissions for orders or customers orders
            if (!ui.IsAuthorizedPerUIElement("CMS.Ecommerce", "OrdersGroup"))
            {
                // User don't have permission for current page            
                RedirectToCMSDeskUIElementAccessDenied("CMS.Ecommerce", "OrdersGroup");
            }

            // A positive customer ID means the customer's order list. That needs the customer UI
            // elements and customer read permission instead of the Orders element.
            if (customerId > 0)
            {
                // If page is customer orders list
                if (!ui.IsAuthorizedPerUIElement("CMS.Ecommerce", "Customers"))
                {
                    // User don't have permission for current page                
                    RedirectToCMSDeskUIElementAccessDenied("CMS.Ecommerce", "Customers");
                }

                if (!ui.IsAuthorizedPerUIElement("CMS.Ecommerce", "Customers.Orders"))
                {
                    // User don't have permission for current page                
                    RedirectToCMSDeskUIElementAccessDenied("CMS.Ecommerce", "Customers.Orders");
                }

                // Check 'Read customer' permission
                if (!ECommerceContext.IsUserAuthorizedForPermission("ReadCustomers"))
                {
                    RedirectToCMSDeskAccessDenied("CMS.Ecommerce", "EcommerceRead OR ReadCustomers");
                }
            }
            else
            {
                // In orders page
                if (!ui.IsAuthorizedPerUIElement("CMS.Ecommerce", "Orders"))
                {
                    // User don't have permission for current page                
                    RedirectToCMSDeskUIElementAccessDenied("CMS.Ecommerce", "Orders");
                }
            }

            // Check 'Read order' permission
            if (!ECommerceContext.IsUserAuthorizedForPermission("ReadOrders"))
            {
                RedirectToCMSDeskAccessDenied("CMS.Ecommerce", "EcommerceRead OR ReadOrders");
            }

            #endregion
        }


        /// <summary>
        /// Checks order site ID.
        /// </summary>
        /// <param name="orderSiteId">Order site ID for check</param>
        protected void CheckOrderSiteID(int orderSiteId)
        {
            // Only global admins can open orders from a site other than the current one. For
            // anyone else the edited object is cleared.
            if (!CMSContext.CurrentUser.IsGlobalAdministrator && (orderSiteId != CMSContext.CurrentSiteID))
            {
                EditedObject = null;
            }
        }

        #endregion
    }
}
