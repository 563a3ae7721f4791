using System.Collections.Generic;
using System.Linq;

namespace CMS.Ecommerce
{
    /// <summary>
    /// The applicator is responsible of keeping track of discounts applied to items as long as they are being processed
    /// to give a final summary (report) of the discounts fired and saved.
    /// </summary>
    public class MultiBuyDiscountsApplicator : IMultiBuyDiscountsApplicator
    {
        /// <summary>
        /// Keyed by discount and then by cart item, with counts of units accumulated across passes.
        /// </summary>
        private readonly Dictionary<IMultiBuyDiscount, Dictionary<ShoppingCartItemInfo, int>> mDiscountApplications =
            new Dictionary<IMultiBuyDiscount, Dictionary<ShoppingCartItemInfo, int>>();

        /// <summary>
        /// The set of discounts applications (list of affected items and amounts of such application)
        /// </summary>
        protected Dictionary<IMultiBuyDiscount, Dictionary<ShoppingCartItemInfo, int>> DiscountApplications
        {
            get
            {
                return mDiscountApplications;
            }
        }


        /// <summary>
        /// Old contents of the ladder are no longer relevant. This implementation of IMultiBuyDiscountsApplicator
        /// does nothing here.
        /// </summary>
        public void Reset()
        {
        }

        /// <summary>
        /// Infrastructure
        /// </summary>
        public void ApplyDiscount(IMultiBuyDiscount discount, ShoppingCartItemInfo itemToBeDiscounted, int units)
        {
            // Only records the application; prices are not changed here.
            RememberDiscountApplication(discount, itemToBeDiscounted, units);
        }

        /// <summary>
        /// This applicator never accepts a missed discount.
        /// </summary>
        public bool AcceptsMissedDiscount(IMultiBuyDiscount discount)
        {
            // This method forces a recalculation of the discounts each time a discounts cannot be applied
            // When the applicator is not accepting any more discounts, and we are in this case, there is no
            // need to let the ShoppingCartInfoProvider.EvaluateDiscounts do more loops and we should exit
            // that method.
            return false;
        }

        /// <summary>
        /// Infrastructure
        /// </summary>
        internal MultiBuyDiscountsReport GetDiscountReport()
        {
            return new MultiBuyDiscountsReport(GetDiscountsSummary(), mDiscountApplications);
        }

        /// <summary>
        /// Builds the discounts summary out of the discounts applications 
        /// </summary>
        protected virtual List<DiscountSummaryItem> GetDiscountsSummary()
        {
            List<DiscountSummaryItem> result = new List<DiscountSummaryItem>();

            foreach (IMultiBuyDiscount discount in mDiscountApplications.Keys)
            {
                Dictionary<ShoppingCartItemInfo, int> discounts = mDiscountApplications[discount];
                // Value is in the item's own currency after the exchange rate; the next line keeps
                // the main currency.
                double totalSavings = discounts.Sum(item =>  GetSavings(discount, item.Key, item.Value, true));
                double totalSavingsInMainCurrency = discounts.Sum(item => GetSavings(discount, item.Key, item.Value, false));
                
                DiscountSummaryItem summary = new DiscountSummaryItem
                {
                    Name = discount.DiscountName, 
                    Value = totalSavings,
                    ValueInMainCurrency = totalSavingsInMainCurrency
                };

                result.Add(summary);
            }

            return result;
        }


        /// <summary>
        /// Returns the savings for a specific unit multibuy discount and an specific cart item. Savings mean a unit discount
        /// amount in total price unit, times the amount of units covered by the multi-buy discount for such cart item. 
        /// </summary>
        /// <param name="discount">The multi-buy discount</param>
        /// <param name="item">The cart item</param>
        /// <param name="units">Number of units of this multibuy discount applied to this cart item in this calculation</param>
        /// <param name="applyExchangeRate">If true, the unit discount is converted by the item's exchange rate
        /// into the currency in which the cart item is represented.</param>
        protected double GetSavings(IMultiBuyDiscount discount, ShoppingCartItemInfo item, int units, bool applyExchangeRate)
        {
            // Based on the unit total price in main currency. Example: price 20 with a 25%
            // discount gives 5 per unit, and 3 units give 15.
            var unitDiscount = ECommerceHelper.GetDiscountValue(item.UnitTotalPriceInMainCurrency, discount.Value, discount.IsFlat);

            if (applyExchangeRate)
            {
                unitDiscount = item.ApplyExchangeRate(unitDiscount);
            }

            return units*unitDiscount;
        }


        /// <summary>
        /// Remembers the application of this discount to this item on this pass of the discounts processor
        /// </summary>
        /// <param name="discount">The discount to be considered in the tally</param>
        /// <param name="item">The item in the cart the application regards of</param>
        /// <param name="units">How many units have we seen affected on this pass of the discount processor</param>
        private void RememberDiscountApplication(IMultiBuyDiscount discount, ShoppingCartItemInfo item, int units)
        {
            var discountApplications = GetDiscountApplications(discount);

            // Seeds a zero count so repeated passes add up. Example: 2 units, then 1 unit, gives
            // 3.
            if (!discountApplications.ContainsKey(item))
            {
                discountApplications.Add(item, 0);
            }

            discountApplications[item] += units;
        }

        /// <summary>
        /// Gets the (discount, item, units) bundle in which we keep track of the discounts applied in this processing.
        /// </summary>
        private Dictionary<ShoppingCartItemInfo, int> GetDiscountApplications(IMultiBuyDiscount discount)
        {
            // Creates the per-discount dictionary on first use, so callers never see a missing
            // key.
            if (!mDiscountApplications.ContainsKey(discount))
            {
                mDiscountApplications.Add(discount, new Dictionary<ShoppingCartItemInfo, int>());
            }

            return mDiscountApplications[discount];
        }
    }
}
