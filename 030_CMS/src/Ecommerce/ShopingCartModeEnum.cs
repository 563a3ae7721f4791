namespace CMS.Ecommerce
{
    /// <summary>
    /// Shopping cart mode.
    /// </summary>
    public enum ShopingCartModeEnum
    {
        /// <summary>
        /// Existing account
        /// </summary>
        ExistingAccount = 0,

        /// <summary>
        /// New account
        /// </summary>
        NewAccount = 1,

        /// <summary>
        /// Anonymous customer
        /// </summary>
        AnonymousCustomer = 2
    }
}
