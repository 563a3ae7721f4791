using CMS.UIControls;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Base page for product option categories pages.
    /// </summary>
    [Security(Resource = "CMS.Ecommerce", UIElements = "ProductOptions")]
    public abstract class CMSProductOptionCategoriesPage : CMSEcommercePage
    {
    }
}
