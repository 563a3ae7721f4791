using CMS.UIControls;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Base page for product advanced pages.
    /// </summary>
    [Security(Resource = "CMS.Ecommerce", UIElements = "Products.Advanced")]
    public partial class CMSProductsAdvancedPage : CMSProductPropertiesPage
    {
        #region "Methods"

        /// <summary>
        /// Indicates whether page title should be displayed.
        /// </summary>
        public bool DisplayTitle
        {
            get
            {
                // The title is shown only when the page is bound to a document node (NodeID above
                // 0).
                return NodeID > 0;
            }
        }

        #endregion
    }
}
