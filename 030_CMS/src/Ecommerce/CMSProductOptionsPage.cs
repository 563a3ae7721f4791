using CMS.CMSHelper;
using CMS.UIControls;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Base page for product options pages.
    /// </summary>
    [Security(Resource = "CMS.Ecommerce", UIElements = "ProductOptions.Options")]
    public partial class CMSProductOptionsPage : CMSProductOptionCategoriesPage
    {
    }
}
