using System;

using CMS;
using CMS.Base;
using CMS.Helpers;
using CMS.EventLog;
using CMS.Globalization;
using CMS.SiteProvider;
using CMS.DataEngine;
using CMS.WebAnalytics;
using CMS.Activities;
using CMS.EmailEngine;
using CMS.ContactManagement;
using CMS.Membership;


namespace CMS.Ecommerce
{
    /// <summary>
    /// Class providing DiscountCouponInfo management.
    /// </summary>
    public class DiscountCouponInfoProvider : AbstractInfoProvider<DiscountCouponInfo, DiscountCouponInfoProvider>
    {
        #region "Constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public DiscountCouponInfoProvider()
            : base(DiscountCouponInfo.TYPEINFO, new HashtableSettings
            {
                ID = true,
                Name = true
            })
        {
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Returns a query for all the DiscountCouponInfo objects.
        /// </summary>
        public static ObjectQuery<DiscountCouponInfo> GetDiscountCoupons()
        {
            // Each call returns a new query over coupons of all sites.
            return ProviderObject.GetObjectQuery();
        }


        /// <summary>
        /// Returns the DiscountCouponInfo structure for the specified discountCoupon.
        /// </summary>
        /// <param name="couponId">Discount coupon ID</param>
        public static DiscountCouponInfo GetDiscountCouponInfo(int couponId)
        {
            return ProviderObject.GetDiscountCouponInfoInternal(couponId);
        }


        /// <summary>
        /// Returns the DiscountCouponInfo structure for the specified discountCoupon.
        /// </summary>
        /// <param name="couponCode">Discount coupon code name</param>
        /// <param name="siteName">Site name</param>
        public static DiscountCouponInfo GetDiscountCouponInfo(string couponCode, string siteName)
        {
            return ProviderObject.GetDiscountCouponInfoInternal(couponCode, siteName);
        }


        /// <summary>
        /// Sets (updates or inserts) specified discountCoupon.
        /// </summary>
        /// <param name="couponObj">DiscountCoupon to set</param>
        public static void SetDiscountCouponInfo(DiscountCouponInfo couponObj)
        {
            ProviderObject.SetDiscountCouponInfoInternal(couponObj);
        }


        /// <summary>
        /// Deletes specified discountCoupon.
        /// </summary>
        /// <param name="couponObj">DiscountCoupon object</param>
        public static void DeleteDiscountCouponInfo(DiscountCouponInfo couponObj)
        {
            ProviderObject.DeleteDiscountCouponInfoInternal(couponObj);
        }


        /// <summary>
        /// Deletes specified discountCoupon.
        /// </summary>
        /// <param name="couponId">DiscountCoupon id</param>
        public static void DeleteDiscountCouponInfo(int couponId)
        {
            // The lookup returns null for an unknown ID, so null can reach the delete call.
            DiscountCouponInfo infoObj = GetDiscountCouponInfo(couponId);
            DeleteDiscountCouponInfo(infoObj);
        }


        /// <summary>
        /// Removes cached and drops dependencies. Also logs synchronization task.
        /// </summary>
        /// <param name="logTasks">If true and class has logging allowed logs synchronization task</param>
        [Obsolete("Use method AbtractProvider.ClearHashtables(string, bool) instead.")]
        public static void Clear(bool logTasks)
        {
            // Only forwards to the base method that clears the cached coupons.
            ProviderObject.ClearHashtables(logTasks);
        }


        /// <summary>
        /// Returns all the DiscountCouponInfo objects of the specified site and its global objects.
        /// </summary>
        /// <param name="siteId">Site ID. If 0 global disocunt coupons are returned.</param>    
        public static ObjectQuery<DiscountCouponInfo> GetDiscountCoupons(int siteId)
        {
            // Whether global coupons are included depends on the site's settings.
            return ProviderObject.GetDiscountCouponsInternal(siteId);
        }


        /// <summary>
        /// Returns true if the discount coupon can be applied in the given shopping cart item.
        /// </summary>
        /// <param name="item">Shopping cart item</param>
        /// <param name="discount">Discount coupon</param>
        public static bool ValidateDiscountCoupon(ShoppingCartItemInfo item, DiscountCouponInfo discount)
        {
            return ProviderObject.ValidateDiscountCouponInternal(item, discount);
        }


        /// <summary>
        /// Calculates the unit discount of the specified item using the passed discount coupon.
        /// </summary>
        /// <param name="item">Item to calculate the discount of. This item does not have to be in the DB yet, only the SKU, UnitPrice, and Quality properties should be initialized in the item object.</param>
        /// <param name="discount">Discount coupon to apply to the item</param>
        /// <param name="basePrice">Base item price used to calculate discount. Unit price in the main currency is used if the parameter is not passed or initialized to zero.</param>      
        public static double CalculateUnitDiscount(ShoppingCartItemInfo item, DiscountCouponInfo discount, double basePrice = 0)
        {
            // A basePrice of 0 means the item's unit price is used instead.
            return ProviderObject.CalculateUnitDiscountInternal(item, discount, basePrice);
        }


        /// <summary>
        /// Determines whether the user has permissions to modify the discount coupon.
        /// </summary>
        /// <param name="coupon">Discount coupon object</param>
        /// <param name="siteName">Name of the site</param>
        /// <param name="user">User to check</param>
        public static bool IsUserAuthorizedToModifyDiscountCoupon(DiscountCouponInfo coupon, string siteName, IUserInfo user)
        {
            // A missing coupon is never modifiable.
            if(coupon == null)
            {
                return false;
            }
            return IsUserAuthorizedToModifyDiscountCoupon(coupon.IsGlobal, siteName, user);
        }


        /// <summary>
        /// Determines whether the user has permissions to modify the discount coupon.
        /// </summary>
        /// <param name="global">Indicates if the discount coupon is global</param>
        /// <param name="siteName">Name of the site</param>
        /// <param name="user">User to check</param>
        public static bool IsUserAuthorizedToModifyDiscountCoupon(bool global, string siteName, IUserInfo user)
        {
            // Authorize global discount coupons
            if (global)
            {
                // Global coupons need global modify rights whatever site is named.
                return ECommerceHelper.IsUserAuthorizedForPermission("EcommerceGlobalModify", siteName, user);
            }

            return ECommerceHelper.IsUserAuthorizedForPermission("ModifyDiscounts", siteName, user);
        }

        #endregion


        #region "Internal methods"

        /// <summary>
        /// Returns the DiscountCouponInfo structure for the specified discountCoupon.
        /// </summary>
        /// <param name="couponId">Discount coupon ID</param>
        protected virtual DiscountCouponInfo GetDiscountCouponInfoInternal(int couponId)
        {
            // Cached by ID, as the hashtable settings in the constructor enable.
            return GetInfoById(couponId);
        }


        /// <summary>
        /// Returns the DiscountCouponInfo structure for the specified discountCoupon.
        /// </summary>
        /// <param name="couponCode">Discount coupon code name</param>
        /// <param name="siteName">Site name</param>
        protected virtual DiscountCouponInfo GetDiscountCouponInfoInternal(string couponCode, string siteName)
        {
            // Global coupons are matched by code only when the site allows them.
            bool allowGlobal = ECommerceSettings.AllowGlobalDiscountCoupons(siteName);
            // The site coupon is looked up first; a global coupon is found only when allowGlobal
            // is true.
            return GetInfoByCodeName(couponCode, SiteInfoProvider.GetSiteID(siteName), true, allowGlobal);
        }


        /// <summary>
        /// Sets (updates or inserts) specified discountCoupon.
        /// </summary>
        /// <param name="couponObj">DiscountCoupon to set</param>
        protected virtual void SetDiscountCouponInfoInternal(DiscountCouponInfo couponObj)
        {
            SetInfo(couponObj);
        }


        /// <summary>
        /// Deletes specified discountCoupon.
        /// </summary>
        /// <param name="couponObj">DiscountCoupon object</param>
        protected virtual void DeleteDiscountCouponInfoInternal(DiscountCouponInfo couponObj)
        {
            DeleteInfo(couponObj);
        }


        /// <summary>
        /// Returns all the DiscountCouponInfo objects of the specified site and its global objects.
        /// </summary>
        /// <param name="siteId">Site ID. If 0 global disocunt coupons are returned.</param>    
        protected virtual ObjectQuery<DiscountCouponInfo> GetDiscountCouponsInternal(int siteId)
        {
            // With siteId 0 this reads the global setting, and the query returns global coupons.
            bool allowGlobal = ECommerceSettings.AllowGlobalDiscountCoupons(siteId);
            var result = GetDiscountCoupons().OnSite(siteId, allowGlobal);
            return result;
        }


        /// <summary>
        /// Returns true if the discount coupon can be applied in the given shopping cart item.
        /// </summary>
        /// <param name="item">Shopping cart item</param>
        /// <param name="discount">Discount coupon</param>
        protected virtual bool ValidateDiscountCouponInternal(ShoppingCartItemInfo item, DiscountCouponInfo discount)
        {
            // Product options, coupons with a value of zero or less, items without a cart, and
            // coupons outside their dates never get a discount. The excluded flag is not checked
            // here.
            if ((item == null) || (item.IsProductOption) || (discount == null) || (discount.DiscountCouponValue <= 0) || (item.ShoppingCart == null) || !discount.IsValid)
            {
                return false;
            }

            // The item's SKU must also be assigned to the coupon.
            return SKUDiscountCouponInfoProvider.IsSKUAssignedToDiscountCoupon(item.SKU, discount);
        }


        /// <summary>
        /// Calculates the unit discount of the specified item using the passed discount coupon.
        /// </summary>
        /// <param name="item">Item to calculate the discount of. This item does not have to be in the DB yet, only the SKU, UnitPrice, and Quality properties should be initialized in the item object.</param>
        /// <param name="discount">Discount coupon to apply to the item</param>
        /// <param name="basePrice">Base item price used to calculate discount. Unit price in the main currency is used if the parameter is not passed or initialized to zero.</param>      
        protected virtual double CalculateUnitDiscountInternal(ShoppingCartItemInfo item, DiscountCouponInfo discount, double basePrice = 0)
        {
            // An invalid coupon gives a discount of 0 instead of an error.
            if (!ValidateDiscountCouponInternal(item, discount))
            {
                return 0;
            }

            // A basePrice of exactly 0 selects the discounted unit price in the main currency.
            double unitPriceBase = (basePrice != 0) ? basePrice : item.UnitPriceAfterDiscountInMainCurrency;

            // The percent or flat rule and the exchange rate choice are applied inside the helper.
            double value = ECommerceHelper.GetDiscountValue(unitPriceBase, discount, item.ApplyExchangeRateFromGlobalMainCurrency);
            // Capping at the base price keeps the unit price from going negative. Example: a flat
            // discount of 15 on a base of 10 returns 10.
            if (Math.Abs(value) > Math.Abs(unitPriceBase))
            {
                // Do not allow greater value
                return unitPriceBase;
            }
            return value;
        }

        #endregion


        /// <summary>
        /// Clears the hashtables, and those of the DiscountCoupon provider of CMS.CMSEcommerce, which keeps the same coupons.
        /// </summary>
        public override void ClearHashtables(bool logTasks)
        {
            ClearOwnHashtables(logTasks);
            CMS.CMSEcommerce.DiscountCouponInfoProvider.Clear(logTasks);
        }


        /// <summary>
        /// Clears only this provider's hashtables (CMS.CMSEcommerce's DiscountCouponInfoProvider.Clear calls it).
        /// </summary>
        internal static void ClearCachedCoupons(bool logTasks)
        {
            ProviderObject.ClearOwnHashtables(logTasks);
        }


        private void ClearOwnHashtables(bool logTasks)
        {
            base.ClearHashtables(logTasks);
        }
    }
}
