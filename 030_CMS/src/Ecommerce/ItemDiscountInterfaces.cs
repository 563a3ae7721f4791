using System;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Tax applied to a cart item.
    /// </summary>
    public interface IItemTax
    {
        /// <summary>
        /// Identifier of the tax.
        /// </summary>
        string ItemTaxID { get; }

        /// <summary>
        /// Display name of the tax.
        /// </summary>
        string ItemTaxDisplayName { get; }

        /// <summary>
        /// Value of the tax.
        /// </summary>
        double ItemTaxValue { get; }
    }


    /// <summary>
    /// Discount applied to a number of units of cart items (buy N, get a discount).
    /// </summary>
    public interface IMultiBuyDiscount
    {
        /// <summary>
        /// Name of the discount shown in the discount summary.
        /// </summary>
        string DiscountName { get; }

        /// <summary>
        /// Value of the discount (percent, or the amount when flat).
        /// </summary>
        double Value { get; }

        /// <summary>
        /// Whether the value is a flat amount in the main currency.
        /// </summary>
        bool IsFlat { get; }
    }


    /// <summary>
    /// Applies multi-buy discounts to cart items.
    /// </summary>
    public interface IMultiBuyDiscountsApplicator
    {
        /// <summary>
        /// Clears the state before a new evaluation.
        /// </summary>
        void Reset();

        /// <summary>
        /// Applies the discount to the given units of the item.
        /// </summary>
        void ApplyDiscount(IMultiBuyDiscount discount, ShoppingCartItemInfo itemToBeDiscounted, int units);

        /// <summary>
        /// Whether the applicator takes a discount that could not be applied.
        /// </summary>
        bool AcceptsMissedDiscount(IMultiBuyDiscount discount);
    }
}
