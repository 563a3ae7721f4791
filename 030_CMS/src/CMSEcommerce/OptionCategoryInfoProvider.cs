using System;
using System.Data;
using CMS.Ecommerce;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.DataEngine;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing OptionCategoryInfo management.
    /// </summary>
    public static class OptionCategoryInfoProvider
    {
        #region "Variables"
        
        /// <summary>
        /// Hashtable for option categories, key is category ID
        /// </summary>
        static ProviderIntDictionary categoriesById = null;

        
        /// <summary>
        /// Hashtable for option categories, key is category code name
        /// </summary>
        static ProviderStringDictionary categoriesByName = null;

        
        /// <summary>
        /// Object used for locking at table level
        /// </summary>
        static Object tableLock = new Object();
        #endregion
        

        #region "Public methods"

        /// <summary>
        /// Returns the OptionCategoryInfo structure for the specified optionCategory.
        /// </summary>
        /// <param name="optionCategoryId">OptionCategory ID</param>        
        public static OptionCategoryInfo GetOptionCategoryInfo(int optionCategoryId)
        {
            if (optionCategoryId <= 0)
            {
                return null;
            }

            // Ensures both caches exist before either dictionary is read, so a cleared or
            // never-loaded cache is rebuilt first instead of being dereferenced as null.
            LoadCategories();

            IInfoObject result = null;

            // A cached null counts as a hit, so an ID already looked up and not found returns null
            // without querying the database again.
            if (categoriesById.Contains(optionCategoryId, out result))
            {
                return (OptionCategoryInfo)result;
            }

            OptionCategoryInfo info = GetOptionCategoryInfoFromDB(optionCategoryId);
            // Stores the database result even when it is null, which records a miss for later
            // calls; an update or reload replaces it.
            categoriesById[optionCategoryId] = info;

            return info;
        }


        /// <summary>
        /// Returns the OptionCategoryInfo structure for the specified optionCategory.
        /// </summary>
        /// <param name="categoryName">OptionCategory code name</param>        
        public static OptionCategoryInfo GetOptionCategoryInfo(string categoryName)
        {
            if (categoryName == null)
            {
                return null;
            }

            LoadCategories();

            OptionCategoryInfo info = null;

            IInfoObject result = null;

            // The name cache gains entries through this lookup and on save, because the bulk load
            // fills the ID dictionary alone.
            if (categoriesByName.Contains(categoryName, out result))
            {
                info = (OptionCategoryInfo)result;
            }
            else
            {
                info = GetOptionCategoryInfoFromDB(categoryName);
                // Caches misses as null just like the ID lookup. Save and delete update this
                // entry as well, and clearing or rebuilding the tables drops it.
                categoriesByName[categoryName] = info;
            }

            return info;
        }


        /// <summary>
        /// Sets (updates or inserts) specified optionCategory.
        /// </summary>
        /// <param name="optionCategory">OptionCategory to set</param>
        public static void SetOptionCategoryInfo(OptionCategoryInfo optionCategory)
        {
            if (optionCategory != null)
            {
                LoadCategories();

                // A positive ID means the record already exists. Zero or a negative ID means it is
                // new, and Insert is expected to assign the ID that the cache update below uses.
                if (optionCategory.CategoryID > 0)
                {
                    optionCategory.Update();
                }
                else
                {
                    optionCategory.Insert();
                }
                // Runs after Update or Insert so the ID key is the one held after saving. The name
                // dictionary is updated under the saved code name.
                categoriesById.Update(optionCategory.CategoryID, optionCategory);
                categoriesByName.Update(optionCategory.CategoryName, optionCategory);
            }
            else
            {
                // Passing null is an error for save, whereas delete treats null as nothing to do.
                throw new Exception("[OptionCategoryInfoProvider.SetOptionCategoryInfo]: No OptionCategoryInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified optionCategory.
        /// </summary>
        /// <param name="optionCategoryObj">OptionCategory object</param>
        public static void DeleteOptionCategoryInfo(OptionCategoryInfo optionCategoryObj)
        {
            if (optionCategoryObj != null)
            {
                // Loads the caches so the ID dictionary is not null when it is used below.
                LoadCategories();

                // Remove dependencies of the category
                RemoveDependencies(optionCategoryObj.CategoryID);
             
                // Dependent rows are removed first so the category delete is not blocked by
                // references to it. If Delete throws, those rows stay removed and the cache still
                // holds the category.
                optionCategoryObj.Delete();
                categoriesById.Delete(optionCategoryObj.CategoryID);
                categoriesByName.Delete(optionCategoryObj.CategoryName);
            }
        }


        /// <summary>
        /// Deletes specified optionCategory.
        /// </summary>
        /// <param name="optionCategoryId">OptionCategory ID</param>
        public static void DeleteOptionCategoryInfo(int optionCategoryId)
        {
            OptionCategoryInfo optionCategoryObj = GetOptionCategoryInfo(optionCategoryId);
            // A nonexistent or non-positive ID yields null, and the object overload then does
            // nothing.
            DeleteOptionCategoryInfo(optionCategoryObj);
        }


        /// <summary>
        /// Gets the data about sku's option categories
        /// </summary>
        /// <param name="skuId">Specifies the sku we want to get the option categories</param>
        /// <param name="where">Where condition</param>
        public static DataSet GetSKUOptionCategories(int skuId, string where)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Fill parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@SKUID";
            parameters[0, 1] = skuId;

            return cn.ExecuteQuery("ecommerce.optioncategory.selectforsku", parameters, where);
        }


        /// <summary>
        /// Gets number of sku's option categories and option categories that applies to all skus
        /// </summary>
        /// <param name="skuId">Specifies the sku we want to get the option categories</param>
        public static int GetSKUOptionsCount(int skuId)
        {
            // Fill parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@SKUID";
            parameters[0, 1] = skuId;

            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();
            DataSet ds = cn.ExecuteQuery("ecommerce.optioncategory.selectskuoptionscount", parameters);

            // Reads the first cell of the first row. The query is expected to return one row; zero
            // is used when that value is not an integer.
            return ValidationHelper.GetInteger(ds.Tables[0].Rows[0][0], 0);
        }
        

        /// <summary>
        /// Adds the option category to the sku
        /// </summary>
        /// <param name="categoryId">Category id we want to add the sku to</param>
        /// <param name="skuId">Sku we want to add to the category</param>
        public static void AddOptionCategoryToSKU(int categoryId, int skuId)
        {
            SKUOptionCategoryInfoProvider.AddOptionCategoryToSKU(categoryId, skuId);
        }


        /// <summary>
        /// Removes option category from the sku
        /// </summary>
        /// <param name="categoryId">Category id we want to remove from the sku</param>
        /// <param name="skuId">Sku we want to remove from the category</param>
        public static void RemoveOptionCategoryFromSKU(int categoryId, int skuId)
        {
            SKUOptionCategoryInfoProvider.RemoveOptionCategoryFromSKU(categoryId, skuId);
        }


        /// <summary>
        /// Returns all rows from OptionCategory table
        /// </summary>
        public static DataSet GetOptionCategories()
        {
            // Null where and order by return every row in the order the query gives.
            return GetOptionCategories(null, null);
        }


        /// <summary>
        /// Get option categories
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by condition</param>        
        public static DataSet GetOptionCategories(string where, string orderBy)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();
 
            // Get the data
            return cn.ExecuteQuery("ecommerce.optioncategory.selectall", null, where, orderBy);
        }


        /// <summary>
        /// Gets option categories sorted by the specified column
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by condition</param>
        /// <param name="columns">Columns</param>        
        public static DataSet GetOptionCategories(string where, string orderBy, string columns)
        {
            // A topN of 0 is passed on; the call that takes no topN argument is given the same
            // where and order by.
            return GetOptionCategories(where, orderBy, 0, columns);
        }


        /// <summary>
        /// Gets the top N option categories sorted by the specified order
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by condition</param>
        /// <param name="topN">Number of objects to get</param>
        /// <param name="columns">Columns</param>      
        public static DataSet GetOptionCategories(string where, string orderBy, int topN, string columns)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            return cn.ExecuteQuery("ecommerce.optioncategory.selectall", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Removes category dependency
        /// </summary>
        private static void RemoveDependencies(int categoryId)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Fill parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@CategoryID";
            parameters[0, 1] = categoryId;

            // Only the delete path calls this, and it runs before the category row itself is
            // deleted.
            cn.ExecuteQuery("ecommerce.optioncategory.removedependencies", parameters);
        }


        /// <summary>
        /// Checks if category has dependencies on other objects
        /// </summary>
        /// <param name="categoryId">Category id</param>
        public static bool CheckDependencies(int categoryId)
        {
           // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();
            
            // Fill parameters
           object[,] parameters = new object[1, 3];
           parameters[0, 0] = "@ID";
           parameters[0, 1] = categoryId;

           DataSet ds = cn.ExecuteQuery("ecommerce.optioncategory.CheckDependencies", parameters);
           
           // True when the query returns any row, meaning other objects still refer to the
           // category and it should not be deleted.
           return !DataHelper.DataSourceIsEmpty(ds);
        }


        /// <summary>
        /// Sorts product options of specified category alphabetically
        /// </summary>
        /// <param name="categoryId">Id of the product option Category</param>        
        public static void SortProductOptionsAlphabetically(int categoryId)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Fill parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@CategoryID";
            parameters[0, 1] = categoryId;
            
            cn.ExecuteQuery("ecommerce.optioncategory.sortalphabetically", parameters);
        }

        #endregion


        #region "Hash table methods"

        /// <summary>
        /// Removes the given item from the ID hashtable
        /// </summary>
        /// <param name="dataText">ID of the item to remove as string</param>
        public static void RemoveFromHash(string dataText)
        {
            // Try to remove by ID
            if (categoriesById != null)
            {
                // A text that is not a number becomes 0. Lookups never store 0, because they
                // return early for IDs that are not positive.
                categoriesById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }
        }

        /// <summary>
        /// Clears all hashtables (set then to null) and logs the clear task.
        /// </summary>
        public static void Clear()
        {
            Clear(true);
        }

        /// <summary>
        /// Clears all hashtables (set then to null).
        /// </summary>
        /// <param name="logTasks">Log the clear task</param>
        public static void Clear(bool logTasks)
        {
            // Clears both dictionaries under the shared lock. The next lookup then rebuilds them
            // through LoadCategories.
            SettingsHelper.ClearTables(tableLock, logTasks, categoriesById, categoriesByName);
        }

        #endregion


        #region "Private methods"
        
        /// <summary>
        /// Loads categories to hashtable
        /// </summary>
        private static void LoadCategories()
        {
            // Try to load valid hashtables
            if (SettingsHelper.LoadTables(categoriesById, categoriesByName))
            {
                // Checked once without the lock and again inside it, so threads racing here build
                // the tables only once. The second check discards work when another thread has
                // already loaded them.
                lock (tableLock)
                {
                    if (SettingsHelper.LoadTables(categoriesById, categoriesByName))
                    {
                        ProviderIntDictionary loadIDCategories = new ProviderIntDictionary("ecommerce.optioncategory", "CategoryID");
                        ProviderStringDictionary loadNameCategories = new ProviderStringDictionary("ecommerce.optioncategory", "CategoryName");

                        // Load data when needed
                        if (SettingsHelper.LoadHashTables("ecommerce.optioncategory", LoadHashtableEnum.Nothing) > LoadHashtableEnum.Nothing)
                        {
                            DataSet ds = GetOptionCategories();
                            if (!DataHelper.DataSourceIsEmpty(ds))
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    OptionCategoryInfo info = new OptionCategoryInfo(dr);
                                    loadIDCategories[info.CategoryID] = info;
                                }
                            }
                        }
                        // The new dictionaries are assigned only once they are complete, so
                        // readers never see a half-filled cache.
                        categoriesById = loadIDCategories;
                        categoriesByName = loadNameCategories;
                    }
                }
            }
        }


        /// <summary>
        /// Returns the OptionCategoryInfo structure for the specified optionCategory. Uses direct access to DB.
        /// </summary>
        /// <param name="optionCategoryId">OptionCategoryId</param>
        private static OptionCategoryInfo GetOptionCategoryInfoFromDB(int optionCategoryId)
        {
            OptionCategoryInfo optionCategoryObj = null;

            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Fill parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = optionCategoryId;

            DataSet ds = cn.ExecuteQuery("ecommerce.optioncategory.select", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Only the first row is used; more than one match is not expected for an ID.
                optionCategoryObj = new OptionCategoryInfo(ds.Tables[0].Rows[0]);
            }

            return optionCategoryObj;
        }


        /// <summary>
        /// Returns the OptionCategoryInfo structure for the specified optionCategory. Uses direct access to DB.
        /// </summary>
        /// <param name="categoryName">Category code name</param>
        private static OptionCategoryInfo GetOptionCategoryInfoFromDB(string categoryName)
        {
            OptionCategoryInfo optionCategoryObj = null;

            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Fill parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@CategoryName";
            parameters[0, 1] = categoryName;

            DataSet ds = cn.ExecuteQuery("ecommerce.optioncategory.selectbyname", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Only the first row is used if several categories share the code name.
                optionCategoryObj = new OptionCategoryInfo(ds.Tables[0].Rows[0]);
            }

            return optionCategoryObj;
        }

        #endregion
    }
}
