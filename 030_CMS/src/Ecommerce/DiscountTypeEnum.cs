namespace CMS.Ecommerce
{
    /// <summary>
    /// Kinds of discounts.
    /// </summary>
    public enum DiscountTypeEnum
    {
        /// <summary>
        /// Discount of a customer's discount level.
        /// </summary>
        DiscountLevel,

        /// <summary>
        /// Discount of a coupon.
        /// </summary>
        DiscountCoupon,

        /// <summary>
        /// Volume discount of a product.
        /// </summary>
        VolumeDiscount,

        /// <summary>
        /// Discount given by custom code.
        /// </summary>
        CustomDiscount,

        /// <summary>
        /// Discount of the whole order.
        /// </summary>
        OrderDiscount,

        /// <summary>
        /// Discount of catalogue prices.
        /// </summary>
        CatalogDiscount,

        /// <summary>
        /// Discount of the shipping.
        /// </summary>
        ShippingDiscount,

        /// <summary>
        /// Discount for buying several units.
        /// </summary>
        MultibuyDiscount,

        /// <summary>
        /// Any other discount.
        /// </summary>
        Discount
    }
}
