using System;
using System.Collections.Generic;
using System.Data;
using CMS.Ecommerce;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.SiteProvider;
using CMS.SettingsProvider;
using CMS.LicenseProvider;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing ShippingOptionInfo management.
    /// </summary>
    public static class ShippingOptionInfoProvider
    {
        #region "Private fields"

        private static ProviderIntDictionary shippingOptionById = null;
        private static ProviderStringDictionary shippingOptionByIdSiteName = null;

        /// <summary>
        /// Object used to lock the cached tables.
        /// </summary>
        private static object tableLock = new object();

        #endregion


        #region "Basic methods"

        /// <summary>
        /// Fills both caches once per process, using double-checked locking: the unlocked test
        /// skips the lock on the common path, and the test inside the lock keeps two threads from
        /// both building the tables.
        /// </summary>
        private static void LoadShippingOption()
        {
            // Check if the shippings by id are loaded by process
            if (SettingsHelper.LoadTables(shippingOptionById, shippingOptionByIdSiteName))
            {
                lock (tableLock)
                {                
                    // Test again if the shippings by id are loaded by process 
                    // because the fist check is not thread safe
                    if (SettingsHelper.LoadTables(shippingOptionById, shippingOptionByIdSiteName))
                    {
                        // Get new dictionary
                        ProviderIntDictionary dictId = new ProviderIntDictionary("ecommerce.shippingoption", "ShippingOptionID");
                        // Keys combine site and name, so two sites may each have an option with
                        // the same name.
                        ProviderStringDictionary dictSiteName = new ProviderStringDictionary("ecommerce.shippingoption", "ShippingOptionSiteID;ShippingOptionName");

                        // If the hashtables are not set, pull shipping tables to memory cache
                        if (SettingsHelper.LoadHashTables("ecommerce.shippingoption", LoadHashtableEnum.All) != LoadHashtableEnum.None)
                        {
                            // Loads every shipping option for every site, so the first call after
                            // a clear costs a full table read.
                            DataSet ds = GetShippingOptions();
                            if (!DataHelper.DataSourceIsEmpty(ds))
                            {
                                // Process all data rows
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    ShippingOptionInfo shippingInfo = new ShippingOptionInfo(dr);

                                    // Every option is cached by ID even if its site no longer
                                    // exists.
                                    dictId[shippingInfo.ShippingOptionID] = shippingInfo;

                                    // Get corresponding site
                                    SiteInfo si = SiteInfoProvider.GetSiteInfo(shippingInfo.ShippingOptionSiteID);
                                    // An option whose site is missing gets no name key, so a
                                    // lookup by name falls through to the database.
                                    if (si != null)
                                    {
                                        dictSiteName[GetShippingOptionFullCodeName(si.SiteName, shippingInfo.ShippingOptionName)] = shippingInfo;
                                    }
                                }
                            }
                        }

                        // Initialize memory cache
                        shippingOptionById = dictId;
                        // Both fields are assigned only after the dictionaries are filled, so
                        // other threads never see a partly built cache.
                        shippingOptionByIdSiteName = dictSiteName;
                    }
                }

            }
        }
        
        /// <summary>
        /// Returns shipping option with specified id.
        /// </summary>
        /// <param name="shippingOptionId">Shipping option id</param>
        public static ShippingOptionInfo GetShippingOptionInfo(int shippingOptionId)
        {
            // Do not process empty ID
            if (shippingOptionId <= 0)
            {
                // IDs of zero or below never reach the cache or the database.
                return null;
            }
            LoadShippingOption();
            ShippingOptionInfo result = null;
            IInfoObject so = null;
             // Try to get data from cache
            if (shippingOptionById.Contains(shippingOptionId, out so))
            {
                result = (ShippingOptionInfo)so;
            }
            else
            {
                // Get from DB, save null value if no data
                result = GetShippingOptionInfoFromDB(shippingOptionId);
                // A null result is stored too, so repeated lookups of a missing ID do not hit the
                // database each time.
                shippingOptionById[shippingOptionId] = result;
            }
            return result;
        }



        /// <summary>
        /// Returns shipping option with specified id.
        /// </summary>
        /// <param name="shippingOptionId">Shipping option id</param>
        private static ShippingOptionInfo GetShippingOptionInfoFromDB(int shippingOptionId)
        {
            var connection = ConnectionHelper.GetConnection();
            
            ShippingOptionInfo infoObj = null;

            // Get the data
            var parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = shippingOptionId;
            var ds = connection.ExecuteQuery("Ecommerce.ShippingOption.select", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                infoObj = new ShippingOptionInfo(ds.Tables[0].Rows[0]);
            }

            return infoObj;
        }

        /// <summary>
        /// Returns shipping option with specified shipping option name and site name.
        /// </summary>
        /// <param name="shippingOptionName">Shipping option name</param>
        /// <param name="siteName">Site name</param>
        public static ShippingOptionInfo GetShippingOptionInfo(string shippingOptionName, string siteName)
        {
            if ((shippingOptionName == null) || (siteName == null))
            {
                // A null name or site returns null; an empty string still goes to the cache and
                // the database.
                return null;
            }

            LoadShippingOption();
            // The key is lower-cased, so the lookup ignores case; for example "MySite" and
            // "Express" give "mysite.express".
            string cachename = GetShippingOptionFullCodeName(siteName, shippingOptionName);
            ShippingOptionInfo result = null;
            IInfoObject so = null;
            // Try to get data from cache
            if (shippingOptionByIdSiteName.Contains(cachename, out so))
            {
                result = (ShippingOptionInfo)so;
            }
            else
            {
                // Get from DB, save null value if no data
                result = GetShippingOptionInfoFromDB(shippingOptionName, siteName);
                // Caches a null miss as well; a later set under this name replaces this entry.
                shippingOptionByIdSiteName[cachename] = result;
            }
            return result;
        }


        /// <summary>
        /// Returns shipping option with specified shipping option name and site name.
        /// </summary>
        /// <param name="shippingOptionName">Shipping option name</param>
        /// <param name="siteName">Site name</param>
        private static ShippingOptionInfo GetShippingOptionInfoFromDB(string shippingOptionName, string siteName)
        {
            var connection = ConnectionHelper.GetConnection();

            ShippingOptionInfo infoObj = null;
            // Get the data
            var parameters = new object[2, 3];
            parameters[0, 0] = "@ShippingOptionName";
            parameters[0, 1] = shippingOptionName;

            SiteInfo si = SiteInfoProvider.GetSiteInfo(siteName);

            if (si == null)
            {
                // An unknown site name throws here rather than returning null, even though the
                // public lookup returns null for null arguments.
                throw new Exception("[ShippingOptionInfoProvider.GetShippingOptionInfo]: Site with sitename '" + siteName + "' doesn't exist.");
            }

            parameters[1, 0] = "@SiteID";
            parameters[1, 1] = si.SiteID;

            var ds = connection.ExecuteQuery("Ecommerce.ShippingOption.SelectByShippingOptionName", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                infoObj = new ShippingOptionInfo(ds.Tables[0].Rows[0]);
            }

            return infoObj;
        }


        /// <summary>
        /// Sets (updates or inserts) specified shipping option.
        /// </summary>
        /// <param name="shippingOption">Shipping option to set</param>
        public static void SetShippingOptionInfo(ShippingOptionInfo shippingOption)
        {
            if (shippingOption != null)
            {
                // The cache must exist before Update below, or the dictionary field could still be
                // null.
                LoadShippingOption();
                // Drop the name key of the cached copy, which may hold an earlier name.
                IInfoObject so = null;
                if (shippingOptionById.Contains(shippingOption.ShippingOptionID, out so) && (so != null))
                {
                    SiteInfo oldSite = SiteInfoProvider.GetSiteInfo(((ShippingOptionInfo)so).ShippingOptionSiteID);
                    if (oldSite != null)
                    {
                        shippingOptionByIdSiteName.Delete(GetShippingOptionFullCodeName(oldSite.SiteName, ((ShippingOptionInfo)so).ShippingOptionName));
                    }
                }
                // Update existing shipping option
                if (shippingOption.ShippingOptionID > 0)
                {
                    shippingOption.Update();
                }
                else
                {
                    // Create new shipping option
                    shippingOption.Insert();
                }
                // Runs after Insert so a new option is stored under the ID it has just been given.
                // The name cache is refreshed below as well.
                shippingOptionById.Update(shippingOption.ShippingOptionID, shippingOption);
                SiteInfo si = SiteInfoProvider.GetSiteInfo(shippingOption.ShippingOptionSiteID);
                if (si != null)
                {
                    shippingOptionByIdSiteName.Update(GetShippingOptionFullCodeName(si.SiteName, shippingOption.ShippingOptionName), shippingOption);
                }
            }
            else
            {
                throw new Exception("[ShippingOptionInfoProvider.SetShippingOptionInfo]: No ShippingOptionInfo object set.");
            }
        }


        /// <summary>
        /// Deletes shipping option.
        /// </summary>
        /// <param name="shippingOptionObj">Shipping option object</param>
        public static void DeleteShippingOptionInfo(ShippingOptionInfo shippingOptionObj)
        {
            if (shippingOptionObj != null)
            {
                // Ensures the dictionaries exist before the cache entries are removed below.
                LoadShippingOption();
                var connection = ConnectionHelper.GetConnection();

                // Get the parameters
                var parameters = new object[1, 3];
                parameters[0, 0] = "@ShippingOptionId";
                parameters[0, 1] = shippingOptionObj.ShippingOptionID;

                // Remove the dependencies
                connection.ExecuteQuery("ecommerce.shippingoption.removedependencies", parameters);

                // When all dependencies are removed the object can be deleted
                shippingOptionObj.Delete();

                // Remove from cache
                string codename = null;
                IInfoObject so = null;
                // The name key is rebuilt from the cached copy, so a rename made since caching
                // still removes the old key.
                if (shippingOptionById.Contains(shippingOptionObj.ShippingOptionID, out so))
                {
                    // Cached value can be null if the shipping option was not found
                    if (so != null)
                    {
                        // Get corresponding site
                        SiteInfo si = SiteInfoProvider.GetSiteInfo(((ShippingOptionInfo)so).ShippingOptionSiteID);
                        // Throws a NullReferenceException if the option's site has been removed.
                        string siteName = si.SiteName;
                        
                        codename = GetShippingOptionFullCodeName(siteName, ((ShippingOptionInfo)so).ShippingOptionName);
                        shippingOptionByIdSiteName.Delete(codename);
                    }

                    shippingOptionById.Delete(shippingOptionObj.ShippingOptionID);
                }
            }
        }

        /// <summary>
        /// Deletes shipping option with specified ID.
        /// </summary>
        /// <param name="shippingOptionId">Shipping option ID</param>
        public static void DeleteShippingOptionInfo(int shippingOptionId)
        {
            // A missing ID yields null, and the delete call below then does nothing.
            ShippingOptionInfo shippingOptionObj = CMS.CMSEcommerce.ShippingOptionInfoProvider.GetShippingOptionInfo(shippingOptionId);
            DeleteShippingOptionInfo(shippingOptionObj);
        }


        /// <summary>
        /// Checks if passed shipping option has any dependencies.
        /// </summary>
        /// <param name="shippingOptionID">Shipping option id to check</param>
        public static bool CheckDependencies(int shippingOptionID)
        {
            bool result = false;

            var connection = ConnectionHelper.GetConnection();

            // Get dependencies
            var parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = shippingOptionID;
            var ds = connection.ExecuteQuery("ecommerce.ShippingOption.CheckDependencies", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Any returned row counts as a dependency; an empty result means the option can be
                // deleted.
                result = true;
            }

            return result;
        }

        #endregion


        #region "Additional methods"

        /// <summary>
        /// Returns the query for all shipping options. Can contain own where condition parameter or own orderby parameter.
        /// </summary>
        public static DataSet GetShippingOptions()
        {
            return CMS.CMSEcommerce.ShippingOptionInfoProvider.GetShippingOptions(null, null);
        }


        /// <summary>
        /// Returns the query for all shipping options. Can contain own where condition parameter or own orderby parameter.
        /// </summary>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY clause</param>
        public static DataSet GetShippingOptions(string where, string orderBy)
        {
            return GetShippingOptions(where, orderBy, 0, null);
        }


        /// <summary>
        /// Returns the query for all shipping options. Can contain own where,orderby condition parameters.
        /// </summary>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY condition</param>
        /// <param name="topN">Number of records</param>
        /// <param name="columns">Selected columns</param>
        public static DataSet GetShippingOptions(string where, string orderBy, int topN, string columns)
        {
            var connection = ConnectionHelper.GetConnection();
            // The where, orderBy and columns strings are passed through unchanged into the query;
            // a topN of 0 means no row limit is applied.
            return connection.ExecuteQuery("ecommerce.shippingoption.selectall", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns all shipping methods for a specific site.
        /// </summary>
        /// <param name="siteId">Id of the site</param>
        /// <param name="status">Status</param>
        public static DataSet GetAllShippingsForSite(int siteId, StatusEnum status)
        {
            // siteId is an int, so concatenating it cannot change the SQL structure.
            string shippingWhere = "ShippingOptionSiteID = " + siteId;

            // Any status other than Enabled or Disabled adds no filter, so both enabled and
            // disabled options are returned.
            switch (status)
            {
                case StatusEnum.Enabled:
                    shippingWhere += " AND ShippingOptionEnabled = 1";
                    break;

                case StatusEnum.Disabled:
                    shippingWhere += " AND ShippingOptionEnabled = 0";
                    break;
            }

            return CMS.CMSEcommerce.ShippingOptionInfoProvider.GetShippingOptions(shippingWhere, "ShippingOptionDisplayName");
        }


        /// <summary>
        /// Returns all shipping options for a specific site according to the cart site.
        /// </summary>
        /// <param name="cart">Cart</param>
        /// <param name="status">Status</param>
        public static DataSet GetShippingOptions(ShoppingCartInfo cart, StatusEnum status)
        {
            // A null cart throws NullReferenceException.
            return CMS.CMSEcommerce.ShippingOptionInfoProvider.GetAllShippingsForSite(cart.ShoppingCartSiteID, status);
        }

        /// <summary>
        /// Returns 0 if the total price reaches the free shipping limit, otherwise returns the shipping price.
        /// </summary>
        /// <param name="shipping">Shipping price</param>
        /// <param name="totalPrice">Total item costs</param>
        /// <param name="siteStoreFreeLimit">Store free limit</param>
        public static double ApplyShippingFreeLimit(double shipping, double totalPrice, double siteStoreFreeLimit)
        {
            // A negative limit turns the free-shipping rule off. A limit of 0 makes every order
            // ship free. Example: with a limit of 100, a total of 100 pays 0, while 99.99 pays the
            // full charge.
            if ((siteStoreFreeLimit >= 0) && (totalPrice >= siteStoreFreeLimit))
            {
                return 0;
            }
            return shipping;
        }


        /// <summary>
        /// Calculate shipping price according to the shipping option and store preferences for last added product in shopping cart.
        /// </summary>
        /// <param name="cartObj">Shopping cart object</param>
        /// <param name="siteName">Pass siteName in order to return site specific setting</param>
        public static double CalculateShipping(ShoppingCartInfo cartObj, string siteName)
        {
            // Get the site
            SiteInfo siteObj = SiteInfoProvider.GetSiteInfo(siteName);

            // Throw the exceprion in case site specified by its name does not exist
            if (siteObj == null)
            {
                // The site is resolved first, so an unknown site throws even when the cart has no
                // shipping option.
                throw new Exception("[ShippingInfoProvider.CalculateShipping]: Site name '" + siteName + "' not found.");
            }

            // Shipping object
            ShippingOptionInfo shippingObj = CMS.CMSEcommerce.ShippingOptionInfoProvider.GetShippingOptionInfo(cartObj.ShoppingCartShippingOptionID);

            if (shippingObj != null)
            {
                // Shipping charge
                return CMS.CMSEcommerce.ShippingOptionInfoProvider.ApplyShippingFreeLimit(shippingObj.ShippingOptionCharge, cartObj.TotalItemsPriceDefaultCurrency, siteObj.SiteStoreShippingFreeLimit);
            }

            // A cart without a valid shipping option is charged nothing.
            return 0;
        }


        /// <summary>
        /// Returns unique cachename.
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="shippingOptionName">Shipping option name</param>
        private static string GetShippingOptionFullCodeName(string siteName, string shippingOptionName)
        {
            // Lower-cases both parts so cache keys ignore case; both arguments must be non-null.
            return siteName.ToLower() + "." + shippingOptionName.ToLower();
        }


        /// <summary>
        /// Removes object from hashtables.
        /// </summary>
        /// <param name="dataText">Object data text</param>
        public static void RemoveFromHash(string dataText)
        {
            // Each cache is touched only if it has been loaded. The same text is used both as an
            // ID and as a name key; text that is not a number gives ID 0.
            if (shippingOptionById != null)
            {
                // Remove from ID
                shippingOptionById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }
            if (shippingOptionByIdSiteName != null)
            {
                // Remove from site name + attr
                shippingOptionByIdSiteName.Remove(dataText);
            }
        }


        /// <summary>
        /// Clears the cached shipping options.
        /// </summary>
        /// <param name="logTasks">If true, web farm tasks are logged</param>
        public static void Clear(bool logTasks)
        {
            // Locks on the same object as the loader, so a clear cannot interleave with a rebuild.
            SettingsHelper.ClearTables(tableLock, logTasks, shippingOptionById, shippingOptionByIdSiteName);
        }

        #endregion
    }
}
