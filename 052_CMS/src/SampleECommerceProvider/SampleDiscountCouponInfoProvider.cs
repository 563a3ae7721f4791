/*
 * Implements the discount-coupon provider interface as a thin pass-through to the built-in
 * CMS.CMSEcommerce DiscountCouponInfoProvider, and holds no state. Coupon arguments typed as
 * object are cast to DiscountCouponInfo before forwarding. Each result returns unchanged from the
 * built-in provider. This covers coupon lookup by id or code, saving, deleting, dependency checks,
 * coupon-to-SKU links, filtered and paged coupon queries, and the coupon count.
 */
using System.Data;

using CMS.GlobalHelper;
using CMS.CMSEcommerce;
using CMS.Ecommerce;
using CMS.IECommerce;
using CMS.SiteProvider;

using DiscountCouponInfoProvider = CMS.CMSEcommerce.DiscountCouponInfoProvider;


namespace CMS.SampleECommerceProvider
{
    /// <summary>
    /// Sample DiscountCouponInfoProvider class
    /// </summary>
    public class SampleDiscountCouponInfoProvider : IDiscountCouponInfoProvider
    {
        #region "Provider methods"

        public object GetDiscountCouponInfo(int discountCouponId)
        {
            return DiscountCouponInfoProvider.GetDiscountCouponInfo(discountCouponId);
        }

        public object GetDiscountCouponInfo(string discountCouponCode)
        {
            // Lookup by code forwards the string as given. Any matching or null handling happens
            // in the built-in method.
            return DiscountCouponInfoProvider.GetDiscountCouponInfo(discountCouponCode);
        }

        public void SetDiscountCouponInfo(object discountCoupon)
        {
            // A non-null object of another type throws InvalidCastException at the cast. A null
            // reference passes the cast and reaches the built-in method as null.
            DiscountCouponInfoProvider.SetDiscountCouponInfo((DiscountCouponInfo)discountCoupon);
        }

        public void DeleteDiscountCouponInfo(object discountCoupon)
        {
            DiscountCouponInfoProvider.DeleteDiscountCouponInfo((DiscountCouponInfo)discountCoupon);
        }

        public void DeleteDiscountCouponInfo(int discountCouponId)
        {
            DiscountCouponInfoProvider.DeleteDiscountCouponInfo(discountCouponId);
        }

        public bool CheckDependencies(int discountCouponId)
        {
            return DiscountCouponInfoProvider.CheckDependencies(discountCouponId);
        }

        public DataSet GetCouponProducts(int couponId)
        {
            return DiscountCouponInfoProvider.GetCouponProducts(couponId);
        }

        public DataSet GetCouponProducts(int couponId, string where, string orderBy)
        {
            return DiscountCouponInfoProvider.GetCouponProducts(couponId, where, orderBy);
        }

        /// <summary>
        /// The SKU id comes before the coupon id, here and in the remove and both check methods
        /// below. Both are int, so swapped arguments compile and act on the wrong pair.
        /// </summary>
        public void AddSKUToDiscountCoupon(int skuId, int discountId)
        {
            DiscountCouponInfoProvider.AddSKUToDiscountCoupon(skuId, discountId);
        }

        public void RemoveSKUToDiscountCoupon(int skuId, int discountId)
        {
            DiscountCouponInfoProvider.RemoveSKUToDiscountCoupon(skuId, discountId);
        }

        public bool IsSKURelatedToDiscountCoupon(int skuId, int discountId)
        {
            return DiscountCouponInfoProvider.IsSKURelatedToDiscountCoupon(skuId, discountId);
        }

        /// <summary>
        /// The related and assigned checks both forward the same pair unchanged. How their answers
        /// differ is decided by the built-in provider.
        /// </summary>
        public bool IsSKUAssignedToDiscountCoupon(int skuId, int discountId)
        {
            return DiscountCouponInfoProvider.IsSKUAssignedToDiscountCoupon(skuId, discountId);
        }

        public DataSet GetDiscountCoupons()
        {
            return DiscountCouponInfoProvider.GetDiscountCoupons();
        }

        public DataSet GetDiscountCoupons(string where, string orderBy)
        {
            return DiscountCouponInfoProvider.GetDiscountCoupons(where, orderBy);
        }

        public DataSet GetDiscountCoupons(string where, string orderBy, string columns)
        {
            return DiscountCouponInfoProvider.GetDiscountCoupons(where, orderBy, columns);
        }

        /// <summary>
        /// The topN and columns values reach the built-in method exactly as given.
        /// </summary>
        public DataSet GetDiscountCoupons(string where, string orderBy, int topN, string columns)
        {
            return DiscountCouponInfoProvider.GetDiscountCoupons(where, orderBy, topN, columns);
        }

        public int GetDiscountCouponCount()
        {
            return DiscountCouponInfoProvider.GetDiscountCouponCount();
        }
        #endregion
    }
}
