/*
 * Caches discount coupons in two in-memory tables, keyed by coupon ID and by coupon code, and
 * reads, saves and deletes coupons through named database queries. LoadDiscounts builds the tables
 * under tableLock before each cached lookup, save or delete. A lookup that misses falls back to a
 * single-row query whose result is stored under the requested key. Saves and deletes go to the
 * database first and then update both tables. Other methods manage and test links between coupons
 * and SKUs, where a coupon flagged as excluded inverts what a link means, and Clear also clears
 * the CMS.Ecommerce provider's coupon cache.
 */
using System;
using System.Data;
using SourceSchemaInfo = CMS.SiteProvider.SourceSchemaInfoProvider;
using CMS.Ecommerce;
using CMS.DataEngine;
using CMS.SettingsProvider;
using CMS.GlobalHelper;
namespace CMS.CMSEcommerce
{
    public static class DiscountCouponInfoProvider
    {
        /// <summary>
        /// Index from DiscountCouponID; null until LoadDiscounts first runs, which is why
        /// RemoveFromHash checks it.
        /// </summary>
        private static ProviderIntDictionary discountsById = null;
        /// <summary>
        /// Keyed by DiscountCouponCode, both when loading and when saving or deleting.
        /// </summary>
        private static ProviderStringDictionary discountsByName = null;
        /// <summary>
        /// Serializes table rebuilds in LoadDiscounts and is passed to SettingsHelper.ClearTables.
        /// </summary>
        private static object tableLock = new object();
        private static void LoadDiscounts()
        {
            // The LoadTables test is repeated inside the lock so a thread that waited sees tables
            // another thread has just assigned instead of building them again.
            if (SettingsHelper.LoadTables(discountsById, discountsByName))
            {
                lock (tableLock)
                {
                    // Load the tables
                    if (SettingsHelper.LoadTables(discountsById, discountsByName))
                    {
                        // Create new hash tables
                        ProviderIntDictionary tempId = new ProviderIntDictionary("ecommerce.discountcoupon", "DiscountCouponID");
                        ProviderStringDictionary tempName = new ProviderStringDictionary("ecommerce.discountcoupon", "DiscountCouponCode");

                        // Coupons are preloaded only when LoadHashTables returns something other
                        // than None; otherwise the tables start empty and fill per key on lookup.
                        if (SettingsHelper.LoadHashTables("ecommerce.discountcoupon", LoadHashtableEnum.None) != LoadHashtableEnum.None)
                        {
                            // Get the data
                            DataSet ds = GetDiscountCoupons();

                            // Fill the hash tables
                            if (!DataHelper.DataSourceIsEmpty(ds))
                            {
                                // Loop through the individual items
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // Create object from DataRow
                                    DiscountCouponInfo discount = new DiscountCouponInfo(dr);

                                    // Store the object by all alternate keys
                                    tempId[discount.DiscountCouponID] = discount;
                                    // Each coupon is stored under its ID and its code, so both
                                    // lookups return the same object.
                                    tempName[discount.DiscountCouponCode] = discount;
                                }
                            }
                        }

                        // Both tables are assigned only after filling, so readers keep the old
                        // tables until then.
                        discountsById = tempId;
                        discountsByName = tempName;
                    }
                }
            }
        }
        /// <summary>
        /// Any ID of zero or less returns null without a query.
        /// </summary>
        public static DiscountCouponInfo GetDiscountCouponInfo(int discountCouponId)
        {
            // Do not get empty IDs
            if (discountCouponId <= 0)
            {
                return null;
            }

            LoadDiscounts();

            DiscountCouponInfo discount = null;
            IInfoObject result = null;
            
            // On a miss the database result, null when no row matches, is stored under the
            // requested ID.
            if (discountsById.Contains(discountCouponId, out result))
            {
                discount = (DiscountCouponInfo)result;
            }
            else
            {
                discount = DiscountCouponInfoProvider.GetDiscountCouponInfoFromDB(discountCouponId);
                discountsById[discountCouponId] = discount;
            }

            return discount;
        }
        /// <summary>
        /// Only a null code is rejected; any other string is looked up in the cache and then in the
        /// database.
        /// </summary>
        public static DiscountCouponInfo GetDiscountCouponInfo(string discountCouponCode)
        {
            // Do not get empty names
            if (discountCouponCode == null)
            {
                return null;
            }

            LoadDiscounts();

            DiscountCouponInfo discount = null;
            IInfoObject result = null;
            
            if (discountsByName.Contains(discountCouponCode, out result))
            {
                discount = (DiscountCouponInfo)result;
            }
            else
            {
                discount = DiscountCouponInfoProvider.GetDiscountCouponInfoFromDB(discountCouponCode);
                discountsByName[discountCouponCode] = discount;
            }

            return discount;
        }
        private static DiscountCouponInfo GetDiscountCouponInfoFromDB(int discountCouponId)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            DiscountCouponInfo result = null;
            // Prepare the  parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = discountCouponId;

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.discountcoupon.select", parameters);

            // Get the result
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new DiscountCouponInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }
        /// <summary>
        /// Looks the coupon up by code through the SelectByDiscountCouponCode query, with the code
        /// bound as a parameter; first row or null.
        /// </summary>
        private static DiscountCouponInfo GetDiscountCouponInfoFromDB(string discountCouponCode)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            DiscountCouponInfo result = null;
            // Prepare the  parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@DiscountCouponCode";
            parameters[0, 1] = discountCouponCode;

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.discountcoupon.SelectByDiscountCouponCode", parameters);

            // Get the result
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new DiscountCouponInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }
        /// <summary>
        /// A null coupon throws. A positive DiscountCouponID updates the record, otherwise Insert
        /// runs; no creation time is set here.
        /// </summary>
        public static void SetDiscountCouponInfo(DiscountCouponInfo discountCoupon)
        {
            if (discountCoupon != null)
            {
                LoadDiscounts();

                // Update or insert the discount
                if (discountCoupon.DiscountCouponID > 0)
                {
                    discountCoupon.Update();
                }
                else
                {
                    discountCoupon.Insert();
                }

                // Update the discount in hashtable
                discountsById.Update(discountCoupon.DiscountCouponID, discountCoupon);
                discountsByName.Update(discountCoupon.DiscountCouponCode, discountCoupon);
            }
            else
            {
                throw new Exception("[DiscountCouponInfoProvider.SetDiscountCouponInfo]: No DiscountCouponInfo object set.");
            }
        }

        public static void DeleteDiscountCouponInfo(DiscountCouponInfo discountCouponObj)
        {
            if (discountCouponObj != null)
            {
                // Tables are loaded before any database work so the two Delete calls below have
                // tables to act on.
                LoadDiscounts();

                // delete all dependences
                object[,] parameters = new object[1, 3];
                parameters[0, 0] = "@ID";
                parameters[0, 1] = discountCouponObj.DiscountCouponID;

                GeneralConnection cn = ConnectionHelper.GetConnection();
                // Dependent records go first through removedependences, then the coupon row
                // through Delete.
                cn.ExecuteQuery("ecommerce.discountcoupon.removedependences", parameters);

                // delete discount
                discountCouponObj.Delete();

                // The code is read after Delete and used as the key to drop from the code table.
                string discountCouponCode = discountCouponObj.DiscountCouponCode;

                // update hash tables
                discountsById.Delete(discountCouponObj.DiscountCouponID);
                discountsByName.Delete(discountCouponCode);
            }
        }

        /// <summary>
        /// The lookup goes through the CMS.Ecommerce provider of the same name, not this class's
        /// cache; its result, null when nothing is found, goes to the overload above, which ignores
        /// null. The ID is not checked here.
        /// </summary>
        public static void DeleteDiscountCouponInfo(int discountCouponId)
        {
            DiscountCouponInfo discountCouponObj = CMS.Ecommerce.DiscountCouponInfoProvider.GetDiscountCouponInfo(discountCouponId);
            DiscountCouponInfoProvider.DeleteDiscountCouponInfo(discountCouponObj);
        }
        /// <summary>
        /// True when the dependency query returns any row.
        /// </summary>
        public static bool CheckDependencies(int discountCouponId)
        {

            bool result = false;
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Prepare the  parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = discountCouponId;

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.discountcoupon.CheckDependencies", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }

            return result;
        }
        public static DataSet GetCouponProducts(int couponId)
        {
            return CMS.CMSEcommerce.DiscountCouponInfoProvider.GetCouponProducts(couponId, null, null);
        }
        public static DataSet GetCouponProducts(int couponId, string where, string orderBy)
        {
            // Get the connection
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = couponId;
            GeneralConnection cn = ConnectionHelper.GetConnection();

            return cn.ExecuteQuery("ecommerce.discountcoupon.GetAllProducts", parameters, where, orderBy);
        }
        /// <summary>
        /// Both link helpers delegate to SKUDiscountCouponInfoProvider with the SKU ID first and
        /// the coupon ID second.
        /// </summary>
        public static void AddSKUToDiscountCoupon(int skuId, int discountId)
        {
            SKUDiscountCouponInfoProvider.AddDiscountCouponToSKU(skuId, discountId);
        }
        public static void RemoveSKUToDiscountCoupon(int skuId, int discountId)
        {
            SKUDiscountCouponInfoProvider.RemoveDiscountCouponFromSKU(skuId, discountId);
        }
        /// <summary>
        /// True when a relation row links the SKU and the coupon; the coupon's excluded flag plays
        /// no part here.
        /// </summary>
        public static bool IsSKURelatedToDiscountCoupon(int skuId, int discountId)
        {
            // Get the connection
            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@SKUID";
            parameters[0, 1] = skuId;
            parameters[1, 0] = "@CouponID";
            parameters[1, 1] = discountId;

            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.discountcoupon.SelectCouponProductRelation", parameters);

            return !DataHelper.DataSourceIsEmpty(ds);
        }
        /// <summary>
        /// A coupon flagged DiscountCouponIsExcluded applies to the SKUs it is not related to, so
        /// the relation test is inverted: for an excluded coupon a SKU with a relation row gives
        /// false and one without gives true. A coupon that is not found gives false.
        /// </summary>
        public static bool IsSKUAssignedToDiscountCoupon(int skuId, int discountId)
        {
            // The coupon comes from the CMS.Ecommerce provider, while the relation test below is
            // this class's own.
            DiscountCouponInfo tdd = CMS.Ecommerce.DiscountCouponInfoProvider.GetDiscountCouponInfo(discountId);
            if (tdd != null)
            {
                if (!tdd.DiscountCouponIsExcluded)
                {
                    return CMS.CMSEcommerce.DiscountCouponInfoProvider.IsSKURelatedToDiscountCoupon(skuId, discountId);
                }
                else
                {
                    return !CMS.CMSEcommerce.DiscountCouponInfoProvider.IsSKURelatedToDiscountCoupon(skuId, discountId);
                }
            }
            return false;
        }
        public static DataSet GetDiscountCoupons()
        {
            return CMS.CMSEcommerce.DiscountCouponInfoProvider.GetDiscountCoupons(null, null);
        }
        /// <summary>
        /// Reads the first cell of the first row as an integer, 0 when the result is empty or the
        /// cell is not a number.
        /// </summary>
        public static int GetDiscountCouponCount()
        {
            int result = 0;
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.discountcoupon.getcouponcount", null);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = ValidationHelper.GetInteger(ds.Tables[0].Rows[0][0], 0);
            }

            return result;
        }
        /// <summary>
        /// The shorter overloads pass 0 as topN to the four-argument overload, with null or the
        /// given columns.
        /// </summary>
        public static DataSet GetDiscountCoupons(string where, string orderBy)
        {
            return GetDiscountCoupons(where, orderBy, 0, null);
        }
        public static DataSet GetDiscountCoupons(string where, string orderBy, string columns)
        {
            return GetDiscountCoupons(where, orderBy, 0, columns);
        }
        public static DataSet GetDiscountCoupons(string where, string orderBy, int topN, string columns)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.discountcoupon.selectall", null, where, orderBy, topN, columns);
        }
        /// <summary>
        /// The text is parsed as an integer (0 when it is not one) for the ID table and used
        /// unchanged as the key for the code table; tables not yet loaded are skipped.
        /// </summary>
        public static void RemoveFromHash(string dataText)
        {
            if (discountsById != null)
            {
                discountsById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }
            if (discountsByName != null)
            {
                discountsByName.Remove(dataText);
            }
        }
        /// <summary>
        /// Clears this class's two tables, passing tableLock, and then the coupon cache of the
        /// CMS.Ecommerce provider, with the same logTasks flag for both.
        /// </summary>
        public static void Clear(bool logTasks)
        {
            SettingsHelper.ClearTables(tableLock, logTasks, discountsById, discountsByName);
            CMS.Ecommerce.DiscountCouponInfoProvider.ClearCachedCoupons(logTasks);
        }
    }
}
