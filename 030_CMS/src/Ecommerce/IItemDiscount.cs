namespace CMS.Ecommerce
{
    /// <summary>
    /// Discount applied to a cart item (a discount level, a coupon or a custom discount).
    /// </summary>
    public interface IItemDiscount
    {
        /// <summary>
        /// Kind of the discount.
        /// </summary>
        DiscountTypeEnum ItemDiscountType { get; }

        /// <summary>
        /// Identifier of the discount among those of its kind.
        /// </summary>
        string ItemDiscountID { get; }

        /// <summary>
        /// Name of the discount shown in the cart.
        /// </summary>
        string ItemDiscountDisplayName { get; }

        /// <summary>
        /// Value of the discount: an amount when flat, else a percentage.
        /// </summary>
        double ItemDiscountValue { get; }

        /// <summary>
        /// True for an amount, false for a percentage.
        /// </summary>
        bool ItemDiscountIsFlat { get; }

        /// <summary>
        /// True for a global discount, whose amount is in the global main currency.
        /// </summary>
        bool ItemDiscountIsGlobal { get; }
    }
}
