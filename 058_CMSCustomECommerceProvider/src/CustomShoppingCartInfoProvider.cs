/*
 * Implements IShoppingCartInfoProvider with its one method, which casts the cart to
 * ShoppingCartInfo and forwards it for evaluation.
 */
using CMS.IECommerce;
using CMS.CMSEcommerce;

namespace CMS.CustomECommerceProvider
{
    public class CustomShoppingCartInfoProvider : IShoppingCartInfoProvider
    {
        public void EvaluateShoppingCartContent(object shoppingCart)
        {
            ShoppingCartInfoProvider.EvaluateShoppingCartContent
                ((CMS.Ecommerce.ShoppingCartInfo)shoppingCart);
        }


    }
}
