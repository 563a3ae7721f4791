using System;

using CMS.DataEngine;
using CMS.SiteProvider;
using CMS.SettingsProvider;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Object manager class for CMS.DiscountLevel.
    /// </summary>
    public class DiscountLevelInfoProvider : AbstractInfoProvider<DiscountLevelInfo, DiscountLevelInfoProvider>
    {
        #region "Constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public DiscountLevelInfoProvider()
            : base(true, true, false, LoadHashtableEnum.All)
        {
        }

        #endregion


        #region "Public static methods"

        /// <summary>
        /// Returns a query for all the CMS.DiscountLevel data.
        /// </summary>
        public static InfoDataSet<DiscountLevelInfo> GetDiscountLevels(string where, string orderBy, int topN, string columns)
        {
            // Lists from here are not limited to one site; use the overload that takes siteId to
            // filter by site.
            return ProviderObject.GetDiscountLevelsInternal(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns a query for all the CMS.DiscountLevel data.
        /// </summary>
        public static InfoDataSet<DiscountLevelInfo> GetDiscountLevels(string where, string orderBy)
        {
            // Passing -1 for topN returns all rows, and null for columns returns all columns.
            return ProviderObject.GetDiscountLevelsInternal(where, orderBy, -1, null);
        }


        /// <summary>
        /// Returns the CMS.DiscountLevel data of the specified ID.
        /// </summary>
        /// <param name="levelId">DiscountLevel ID</param>
        public static DiscountLevelInfo GetDiscountLevelInfo(int levelId)
        {
            return ProviderObject.GetDiscountLevelInfoInternal(levelId);
        }


        /// <summary>
        /// Returns the CMS.DiscountLevel data of the specified object name.
        /// </summary>
        /// <param name="levelName">DiscountLevel name</param>
        public static DiscountLevelInfo GetDiscountLevelInfo(string levelName, string siteName)
        {
            return ProviderObject.GetDiscountLevelInfoInternal(levelName, siteName);
        }


        /// <summary>
        /// Sets the specified CMS.DiscountLevel data.
        /// </summary>
        /// <param name="levelObj">DiscountLevel data to set</param>
        public static void SetDiscountLevelInfo(DiscountLevelInfo levelObj)
        {
            ProviderObject.SetDiscountLevelInfoInternal(levelObj);
        }


        /// <summary>
        /// Deletes the specified CMS.DiscountLevel data.
        /// </summary>
        /// <param name="levelObj">DiscountLevel to delete</param>
        public static void DeleteDiscountLevelInfo(DiscountLevelInfo levelObj)
        {
            ProviderObject.DeleteDiscountLevelInfoInternal(levelObj);
        }


        /// <summary>
        /// Deletes the CMS.DiscountLevel data with the specified ID.
        /// </summary>
        /// <param name="levelId">DiscountLevel ID</param>
        public static void DeleteDiscountLevelInfo(int levelId)
        {
            // If no level has this ID, levelObj is null and is still passed on to DeleteInfo.
            DiscountLevelInfo levelObj = GetDiscountLevelInfo(levelId);
            DeleteDiscountLevelInfo(levelObj);
        }


        /// <summary>
        /// Clears the hashtables.
        /// </summary>
        /// <param name="logTasks">If true, clearing of hashtables is logged into the staging tasks</param>
        public static void Clear(bool logTasks)
        {
            // Only when logTasks is true is the cache clear logged as a staging task.
            ProviderObject.ClearHashtables(logTasks);
        }


        /// <summary>
        /// Returns a query for all the CMS.DiscountLevel data.
        /// </summary>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY parameters</param>
        /// <param name="topN">Returns only TOP N items</param>
        /// <param name="columns">Columns to retrieve</param>
        /// <param name="siteId">Site ID</param>
        public static InfoDataSet<DiscountLevelInfo> GetDiscountLevels(string where, string orderBy, int topN, string columns, int siteId)
        {
            return ProviderObject.GetDiscountLevelsInternal(where, orderBy, topN, columns, siteId);
        }

        
        /// <summary>
        /// Returns a query for all the CMS.DiscountLevel data.
        /// </summary>
        /// <param name="siteId">Site ID</param>
        /// <param name="onlyEnabled">Select only enabled discount levels</param>
        public static InfoDataSet<DiscountLevelInfo> GetDiscountLevels(int siteId, bool onlyEnabled)
        {
            return ProviderObject.GetDiscountLevelsInternal(siteId, onlyEnabled);
        }


        /// <summary>
        /// Validates if discount level is valid to apply level on given item.
        /// This method doesn't test if item price is empty, item is sku etc.
        /// </summary>
        /// <param name="item">Shopping cart item</param>
        /// <param name="discount">Discount level</param>
        public static bool ValidateDiscountLevel(ShoppingCartItemInfo item, DiscountLevelInfo discount)
        {
            return ProviderObject.ValidateDiscountLevelInternal(item, discount);
        }


        /// <summary>
        /// Gets unit discount value considering given discount level object.
        /// </summary>
        /// <param name="item">Shopping cart item</param>
        /// <param name="discount">Discount level</param>
        /// <returns>Discount amount in main currency</returns>
        public static double CalculateUnitDiscount(ShoppingCartItemInfo item, DiscountLevelInfo discount)
        {
            return ProviderObject.CalculateUnitDiscountInternal(item, discount);
        }


        /// <summary>
        /// Checks whether the specified object has some usages in the database.
        /// If the object has some binding, it cannot be deleted from the database.
        /// </summary>
        /// <param name="levelId">Discount level ID</param>
        public static bool CheckDependencies(int levelId)
        {
            // Call this before deleting a level, because a level that is still bound to other data
            // cannot be deleted.
            return ProviderObject.CheckObjectDependencies(levelId);
        }

        #endregion


        #region "Security"

        /// <summary>
        /// Returns true if user is authorized to modify given discount level.
        /// </summary>
        /// <param name="level">Discount level</param>
        /// <param name="siteName">Site name</param>
        /// <param name="user">User info. If null, current user is used</param>
        public static bool IsUserAuthorizedToModifyDiscountLevel(DiscountLevelInfo level, string siteName, UserInfo user)
        {
            // A null level is never authorized. Otherwise the check depends only on whether the
            // level is global or belongs to a site.
            return (level != null) && IsUserAuthorizedToModifyDiscountLevel(level.IsGlobal, siteName, user);
        }


        /// <summary>
        /// Returns true if user is authorized to modify given discount level.
        /// </summary>
        /// <param name="global">True if global discount</param>
        /// <param name="siteName">Site name</param>
        /// <param name="user">User info. If null, current user is used</param>
        public static bool IsUserAuthorizedToModifyDiscountLevel(bool global, string siteName, UserInfo user)
        {
            // Global levels are shared across sites, so editing them needs the wider global-modify
            // permission rather than the site's ModifyDiscounts permission.
            if (global)
            {
                return ECommerceHelper.IsUserAuthorizedForPermission("EcommerceGlobalModify", siteName, user);
            }

            return ECommerceHelper.IsUserAuthorizedForPermission("ModifyDiscounts", siteName, user);
        }

        #endregion


        #region "Internal methods"

        /// <summary>
        /// Internal implementation of GetDiscountLevels.
        /// </summary>
        protected virtual InfoDataSet<DiscountLevelInfo> GetDiscountLevelsInternal(string where, string orderBy, int topN, string columns)
        {
            return GetData(null, where, orderBy, topN, columns, true);
        }


        /// <summary>
        /// Internal implementation of GetDiscountLevelInfo by discount level ID.
        /// </summary>
        /// <param name="levelId">DiscountLevel ID</param>
        protected virtual DiscountLevelInfo GetDiscountLevelInfoInternal(int levelId)
        {
            return GetInfoById(levelId, true);
        }


        /// <summary>
        /// Internal implementation of GetDiscountLevelInfo by discount level name.
        /// </summary>
        /// <param name="levelName">DiscountLevel name</param>
        protected virtual DiscountLevelInfo GetDiscountLevelInfoInternal(string levelName, string siteName)
        {
            var globalAllowed = ECommerceSettings.AllowGlobalDiscountLevels(siteName);
            // The name is looked up under the site's ID. A global level with the same name is
            // found only when the site allows global discount levels.
            return GetInfoByCodeName(levelName, SiteInfoProvider.GetSiteID(siteName), true, globalAllowed);
        }


        /// <summary>
        /// Internal implementation of SetDiscountLevelInfo.
        /// </summary>
        /// <param name="levelObj">DiscountLevel data to set</param>
        protected virtual void SetDiscountLevelInfoInternal(DiscountLevelInfo levelObj)
        {
            SetInfo(levelObj);
        }


        /// <summary>
        /// Internal implementation of DeleteDiscountLevelInfo.
        /// </summary>
        /// <param name="levelObj">DiscountLevel to delete</param>
        protected virtual void DeleteDiscountLevelInfoInternal(DiscountLevelInfo levelObj)
        {
            DeleteInfo(levelObj);
        }


        /// <summary>
        /// Internal implementation of GetDiscountLevels.
        /// </summary>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY parameters</param>
        /// <param name="topN">Returns only TOP N items</param>
        /// <param name="columns">Columns to retrieve</param>
        /// <param name="siteId">Site ID</param>
        protected virtual InfoDataSet<DiscountLevelInfo> GetDiscountLevelsInternal(string @where, string orderBy, int topN, string columns, int siteId)
        {
            where = AddSiteWhereCondition(@where, siteId, "CMSStoreAllowGlobalDiscountLevels", true);
            // Global levels are added to the site's own levels only when the
            // CMSStoreAllowGlobalDiscountLevels setting allows them for the site.
            return GetData(null, @where, orderBy, topN, columns, true);
        }


        /// <summary>
        /// Internal implementation of GetDiscountLevels.
        /// </summary>
        /// <param name="siteId">Site ID</param>
        /// <param name="onlyEnabled">Select only enabled discount levels</param>
        protected virtual InfoDataSet<DiscountLevelInfo> GetDiscountLevelsInternal(int siteId, bool onlyEnabled)
        {
            // When onlyEnabled is false, this returns every level for the site ordered by
            // display name. Disabled levels are still filtered out later by
            // ValidateDiscountLevelInternal when discounts are calculated.
            string where = onlyEnabled ? "DiscountLevelEnabled = 1" : null;
            return GetDiscountLevelsInternal(where, "DiscountLevelDisplayName", -1, null, siteId);
        }


        /// <summary>
        /// Internal implementation of ValidateDiscountLevel.
        /// </summary>
        /// <param name="item">Shopping cart item</param>
        /// <param name="discount">Discount level</param>
        protected virtual bool ValidateDiscountLevelInternal(ShoppingCartItemInfo item, DiscountLevelInfo discount)
        {
            // A level applies only when all of these hold: the item belongs to a cart, the level
            // is enabled and valid, and its value is above zero. A zero or negative value is
            // rejected here, so CalculateUnitDiscountInternal never sees one.
            if ((item == null) || (item.ShoppingCart == null) || (discount == null) || (discount.DiscountLevelValue <= 0) || !discount.IsValid || !discount.DiscountLevelEnabled)
            {
                return false;
            }

            // An item with no SKU is never in a department, so no discount level can apply to it.
            bool inDepartment = (item.SKU != null) && discount.IsInDepartment(item.SKU.SKUDepartmentID);
            if (!inDepartment)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Internal implementation of CalculateUnitDiscount.
        /// </summary>
        /// <param name="item">Shopping cart item</param>
        /// <param name="discount">Discount level</param>
        /// <returns>Discount amount in main currency</returns>
        protected virtual double CalculateUnitDiscountInternal(ShoppingCartItemInfo item, DiscountLevelInfo discount)
        {
            // A level that fails validation yields a discount of 0, not an error. This means null
            // items, null levels and levels outside the SKU's department all add no discount.
            if (!ValidateDiscountLevelInternal(item, discount))
            {
                return 0;
            }

            // Unit price with catalog disount and options.
            double unitPrice = item.UnitPriceAfterDiscountInMainCurrency;

            // Gets unit discount value from the current level.
            double levelDiscount = ECommerceHelper.GetDiscountValue(unitPrice, discount.DiscountLevelValue, false);

            // If item is on sale level can return higher discount than item unit price.
            if (Math.Abs(levelDiscount) > Math.Abs(unitPrice))
            {
                // Returning unitPrice caps the discount at the full unit price, so the discounted
                // price bottoms out at zero and never goes negative. Math.Abs keeps the cap
                // working for negative values too. For example, a unit price of 10 with a level
                // discount of 12 returns 10.
                return unitPrice;
            }

            // The value is in the main currency, because unitPrice is the item's unit price after
            // the catalog discount in the main currency. For a 15 % level on a unit price of 40,
            // this is the 6 that GetDiscountValue gives back.
            return levelDiscount;
        }

        #endregion


        /// <summary>
        /// Clears the hashtables, and those of the DiscountLevel provider of CMS.CMSEcommerce, which keeps the same discount levels.
        /// </summary>
        public override void ClearHashtables(bool logTasks)
        {
            ClearOwnHashtables(logTasks);
            CMS.CMSEcommerce.DiscountLevelInfoProvider.Clear(logTasks);
        }


        /// <summary>
        /// Clears only this provider's hashtables (CMS.CMSEcommerce's DiscountLevelInfoProvider.Clear calls it).
        /// </summary>
        internal static void ClearCachedLevels(bool logTasks)
        {
            ProviderObject.ClearOwnHashtables(logTasks);
        }


        private void ClearOwnHashtables(bool logTasks)
        {
            base.ClearHashtables(logTasks);
        }
    }
}
