using System.Collections.Generic;
using System.Linq;

namespace CMS.Ecommerce
{
    /// <summary>
    /// This report bundles API for the needs of the multi-buy discounts user interface, which includes:
    /// Displaying the multi-buy summary/recap to the user.
    /// Displaying some properties of the discounts attached to a cart item
    /// </summary>
    internal sealed class MultiBuyDiscountsReport
    {
        /// <summary>
        /// Both collections are held by reference, not copied; later changes by the owner show up
        /// here.
        /// </summary>
        private readonly List<DiscountSummaryItem> mDiscountsSummary;
        private readonly Dictionary<IMultiBuyDiscount, Dictionary<ShoppingCartItemInfo, int>> mDiscountApplications;

        /// <summary>
        /// List of discounts applied by the multibuy discount processor, ready to be diplayed in the user interface
        /// </summary>
        internal List<DiscountSummaryItem> DiscountsSummary
        {
            get
            {
                return mDiscountsSummary;
            }
        }

        /// <summary>
        /// Provides a list of discounts applied to each item. Multi-buy discounts exist independently of any catalog, order or
        /// shipping discounts there might exist. Multi-buy discounts do not exist attached to a cart item, so once the calculatons
        /// are done by the multibuy discount processor, these methods are provided so that the identity of the multibuy 
        /// discounts can be attached to each cart item
        /// </summary>
        internal Dictionary<int, List<string>> GetCartItemDiscountNames()
        {
            // Keyed by CartItemID. An item touched by several discounts gets one name per
            // discount, with no duplicates, in the order the discounts are enumerated.
            Dictionary<int, List<string>> result = new Dictionary<int, List<string>>();

            foreach (var pair in mDiscountApplications)
            {
                var discount = pair.Key;

                // Only the items are used; the unit counts do not matter for naming.
                foreach (ShoppingCartItemInfo item in pair.Value.Select(item => item.Key))
                {
                    if (!result.ContainsKey(item.CartItemID))
                    {
                        result.Add(item.CartItemID, new List<string>());
                    }

                    // Different discount objects that share a name are listed only once per item.
                    if (!result[item.CartItemID].Contains(discount.DiscountName))
                    {
                        result[item.CartItemID].Add(discount.DiscountName);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Infrastructure constructor.
        /// </summary>
        /// 
        /// <param name="discountsSummary">Summary of discounts conveyed.</param>
        /// <param name="discountApplications">How discounts are applied to cart items so far.</param>
        internal MultiBuyDiscountsReport(List<DiscountSummaryItem> discountsSummary,
            Dictionary<IMultiBuyDiscount, Dictionary<ShoppingCartItemInfo, int>> discountApplications)
        {
            mDiscountsSummary = discountsSummary;
            mDiscountApplications = discountApplications;
        }

        /// <summary>
        /// One entry per discount that was applied at least once, in dictionary enumeration order.
        /// </summary>
        internal List<IMultiBuyDiscount> GetAppliedDiscounts()
        {
            return mDiscountApplications.Keys.ToList();
        }
    }
}
