using System;

using CMS.UIControls;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Base page for pages located in e-commerce section.
    /// </summary>
    public partial class CMSOrdersModalPage : CMSEcommerceModalPage
    {
        #region "Variables"

        /// <summary>
        /// Holds 0 by default, and 0 means all orders.
        /// </summary>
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


        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Uses the same static checks as the full orders page, so modal and normal order pages
            // enforce the same rules.
            CMSOrdersPage.CheckSecurity(CustomerID);
        }
    }
}
