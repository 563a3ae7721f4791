/*
 * Implements IDiscountCouponInfoProvider by delegating each member to the static
 * DiscountCouponInfoProvider. Coupons are fetched by id or by code. The coupon-to-SKU links are
 * handled by the Add, Remove and two Is methods, which take the SKU id first and the coupon id
 * second. Only SetDiscountCouponInfo casts, to CMS.Ecommerce.DiscountCouponInfo.
 */
using System.Data;

using CMS.IECommerce;
using CMS.CMSEcommerce;

namespace CMS.CustomECommerceProvider
{
    public class CustomDiscountCouponInfoProvider : IDiscountCouponInfoProvider
    {
        public object GetDiscountCouponInfo(int discountCouponId)
        {
            return DiscountCouponInfoProvider.GetDiscountCouponInfo(discountCouponId);
        }

        /// <summary>
        /// Looks the coupon up by its code string rather than its numeric id.
        /// </summary>
        public object GetDiscountCouponInfo(string discountCouponCode)
        {
            return DiscountCouponInfoProvider.GetDiscountCouponInfo(discountCouponCode);
        }

        public void SetDiscountCouponInfo(object discountCoupon)
        {
            DiscountCouponInfoProvider.SetDiscountCouponInfo((CMS.Ecommerce.DiscountCouponInfo)discountCoupon);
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

        /// <summary>
        /// Passes the where and orderBy strings through together with the coupon id; the
        /// one-argument overload above calls a separate DiscountCouponInfoProvider overload rather
        /// than this one.
        /// </summary>
        public DataSet GetCouponProducts(int couponId, string where, string orderBy)
        {
            return DiscountCouponInfoProvider.GetCouponProducts(couponId, where, orderBy);
        }

        public void AddSKUToDiscountCoupon(int skuId, int discountId)
        {
            DiscountCouponInfoProvider.AddSKUToDiscountCoupon(skuId, discountId);
        }

        public void RemoveSKUToDiscountCoupon(int skuId, int discountId)
        {
            DiscountCouponInfoProvider.RemoveSKUToDiscountCoupon(skuId, discountId);
        }

        /// <summary>
        /// IsSKURelatedToDiscountCoupon and IsSKUAssignedToDiscountCoupon are separate calls on
        /// DiscountCouponInfoProvider. This class passes both straight through, so any difference
        /// between them lies there.
        /// </summary>
        public bool IsSKURelatedToDiscountCoupon(int skuId, int discountId)
        {
            return DiscountCouponInfoProvider.IsSKURelatedToDiscountCoupon(skuId, discountId);
        }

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
    }
}
