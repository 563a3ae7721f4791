/*
 * Declares the operations a discount coupon provider supplies: lookup by ID or code, insert or
 * update, delete by ID, a dependency check, linking SKUs to coupons and dataset queries. Coupons
 * are passed and returned as object, so the concrete coupon type is left to the implementer.
 */
using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// DiscountCoupon provider: the members that its implementers (CustomDiscountCouponInfoProvider and SampleDiscountCouponInfoProvider) all have.
    /// </summary>
    public interface IDiscountCouponInfoProvider
    {
        object GetDiscountCouponInfo(int discountCouponId);

        object GetDiscountCouponInfo(string discountCouponCode);

        void SetDiscountCouponInfo(object discountCoupon);

        void DeleteDiscountCouponInfo(int discountCouponId);

        bool CheckDependencies(int discountCouponId);

        DataSet GetCouponProducts(int couponId);

        DataSet GetCouponProducts(int couponId, string where, string orderBy);

        /// <summary>
        /// The SKU and coupon link methods all take the SKU ID first and the coupon ID second,
        /// under the parameter name discountId.
        /// </summary>
        void AddSKUToDiscountCoupon(int skuId, int discountId);

        void RemoveSKUToDiscountCoupon(int skuId, int discountId);

        bool IsSKURelatedToDiscountCoupon(int skuId, int discountId);

        bool IsSKUAssignedToDiscountCoupon(int skuId, int discountId);

        DataSet GetDiscountCoupons();

        DataSet GetDiscountCoupons(string where, string orderBy);
    }
}
