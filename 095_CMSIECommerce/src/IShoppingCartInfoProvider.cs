namespace CMS.IECommerce
{
    /// <summary>
    /// ShoppingCart provider: the members that its implementers (CustomShoppingCartInfoProvider and SampleShoppingCartInfoProvider) all have.
    /// </summary>
    public interface IShoppingCartInfoProvider
    {
        /// <summary>
        /// Evaluates content of shopping cart.
        /// </summary>
        void EvaluateShoppingCartContent(object shoppingCart);
    }
}
