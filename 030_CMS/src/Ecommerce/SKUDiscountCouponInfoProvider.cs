using CMS.DataEngine;
using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Products of the discount coupons (table COM_SKUDiscountCoupon).
    /// </summary>
    public static class SKUDiscountCouponInfoProvider
    {
        /// <summary>
        /// Binds the discount coupon to the product (once).
        /// </summary>
        public static void AddDiscountCouponToSKU(int skuId, int discountCouponId)
        {
            SqlHelperClass.ExecuteQuery("INSERT INTO COM_SKUDiscountCoupon (SKUID, DiscountCouponID) SELECT @SKUID, @DiscountCouponID WHERE NOT EXISTS (SELECT 1 FROM COM_SKUDiscountCoupon WHERE SKUID = @SKUID AND DiscountCouponID = @DiscountCouponID)", Parameters(skuId, discountCouponId), QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Removes the binding of the discount coupon to the product.
        /// </summary>
        public static void RemoveDiscountCouponFromSKU(int skuId, int discountCouponId)
        {
            SqlHelperClass.ExecuteQuery("DELETE FROM COM_SKUDiscountCoupon WHERE SKUID = @SKUID AND DiscountCouponID = @DiscountCouponID", Parameters(skuId, discountCouponId), QueryTypeEnum.SQLQuery);
        }


        private static object[,] Parameters(int first, int second)
        {
            return new object[,] { { "@SKUID", first, null }, { "@DiscountCouponID", second, null } };
        }


        /// <summary>
        /// True when the coupon applies to the product: the product is bound to it, or (for a coupon that
        /// excludes its products, DiscountCouponIsExcluded) is not.
        /// </summary>
        public static bool IsSKUAssignedToDiscountCoupon(SKUInfo sku, DiscountCouponInfo coupon)
        {
            if ((sku == null) || (coupon == null))
            {
                return false;
            }
            bool bound = SqlHelperClass.ExecuteQuery("SELECT 1 FROM COM_SKUDiscountCoupon WHERE SKUID = @SKUID AND DiscountCouponID = @DiscountCouponID", Parameters(sku.SKUID, coupon.DiscountCouponID), QueryTypeEnum.SQLQuery).Tables[0].Rows.Count > 0;
            return bound != coupon.DiscountCouponIsExcluded;
        }
    }
}
