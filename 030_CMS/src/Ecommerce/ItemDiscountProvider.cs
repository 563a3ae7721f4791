using System;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Discount provider.
    /// </summary>
    public class ItemDiscountProvider
    {
        #region "Public methods"
        /// <summary>
        /// Apply a discount for the provided item then return the calculated discount
        /// </summary>
        /// <param name="item">The item</param>
        /// <param name="discount">The discount to apply</param>
        /// <param name="basePrice">Explicit price to apply the discount to. If not provided, the one in the item is used</param>
        /// <returns>Discount in main currency, considering currency rates as needed</returns>
        public static double CalculateUnitDiscount(ShoppingCartItemInfo item, IItemDiscount discount, double basePrice = default(double))
        {
            // Zero is treated as "not provided", so an explicit base price of 0 falls back to the
            // item's price.
            double price = basePrice != default(double) ? basePrice : item.UnitPriceAfterDiscountInMainCurrency;

            double discountValue = ECommerceHelper.GetDiscountValue(price, discount, item.ApplyExchangeRateFromGlobalMainCurrency);
            // Caps the discount at the price by magnitude. Example: price 10, a 15 flat discount
            // gives 10.
            return Math.Abs(discountValue) > Math.Abs(price) ? price : discountValue;
        }
        #endregion        
    }
}
