using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web.Caching;

using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.DataEngine;
using CMS.SiteProvider;
using CMS.TreeEngine;
using CMS.CMSHelper;
using CMS.Ecommerce;
using CMS.DocumentEngine;

using UrlHelper = CMS.GlobalHelper.URLHelper;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Sku management
    /// </summary>		
    public static class SKUInfoProvider
    {
        #region "Variables"

        /// <summary>
        /// Lookup cache of products by SKUID; it stays null until LoadSKUs first builds it, so
        /// every reader calls LoadSKUs before touching it.
        /// </summary>
        private static ProviderIntDictionary skuById = null;
        /// <summary>
        /// Lookup cache of products by SKUGUID, built and replaced together with skuById so both
        /// always come from the same load.
        /// </summary>
        private static ProviderGuidDictionary skuByGUID = null;

        /// <summary>
        /// Serializes rebuilding of both product caches; Clear passes it to
        /// SettingsHelper.ClearTables so clearing and reloading do not interleave.
        /// </summary>
        private static object tableLock = new object();

        /// <summary>
        /// Indicates management of meta files should be used.
        /// </summary>
        /// <remarks>
        /// If false, binary columns are used. If true, MetaFileInfo table is used to save files.
        /// </remarks>
        public static bool UseMetaFileForProductImage
        {
            get
            {
                // A missing or unparsable app setting counts as true, so product images go to meta
                // files unless the setting is explicitly false.
                return ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSUseMetaFileForProductImage"], true);
            }
        }

        #endregion


        #region "Private methods"

        /// <summary>
        /// Load SKU into hashtable
        /// </summary>
        private static void LoadSKUs()
        {
            // Try to preload record, in depency of object type - use own settings
            if (SettingsHelper.LoadTables(skuById, skuByGUID))
            {
                // Double-checked load: the first LoadTables test avoids taking the lock on every
                // read, and the test is repeated inside because another thread may have finished
                // the load while this one waited.
                lock (tableLock)
                {
                    // Preload record, without lock there can dirty read incosistency when DB is buzy
                    if (SettingsHelper.LoadTables(skuById, skuByGUID))
                    {
                        // The new caches are filled in locals and only published at the end, so
                        // readers never see a half-filled cache.
                        ProviderIntDictionary mSKUById = new ProviderIntDictionary("ecommerce.sku", "SKUID");
                        ProviderGuidDictionary mSKUByGUID = new ProviderGuidDictionary("ecommerce.sku", "SKUGUID");

                        LoadHashtableEnum result = SettingsHelper.LoadHashTables("ecommerce.sku");
                        // When LoadHashTables reports Nothing the caches are still replaced, only
                        // empty; entries then get filled one at a time by the Get methods.
                        if (result != LoadHashtableEnum.Nothing)
                        {
                            DataSet ds = GetSKUs();
                            if (!DataHelper.DataSourceIsEmpty(ds))
                            {
                                // Add all objects to local hashtables
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    SKUInfo info = new SKUInfo(dr);
                                    mSKUById[info.SKUID] = info;
                                    mSKUByGUID[info.SKUGUID] = info;
                                }
                            }
                        }
                        // Both fields are assigned only after filling is complete; readers that
                        // got past LoadSKUs on the old dictionaries keep using them safely.
                        skuByGUID = mSKUByGUID;
                        skuById = mSKUById;
                    }
                }
            }
        }

        #endregion


        #region "Static methods"

        /// <summary>
        /// Returns sku with specified ID.
        /// </summary>
        /// <param name="skuId">Sku id</param>
        public static SKUInfo GetSKUInfo(int skuId)
        {
            // Ids of zero or below are never looked up or cached, so they always give null without
            // touching the database.
            if (skuId <= 0)
            {
                return null;
            }

            LoadSKUs();

            SKUInfo infoObj = null;
            IInfoObject objectValue = null;
            if (skuById.Contains(skuId, out objectValue))
            {
                infoObj = (SKUInfo)objectValue;
            }
            else
            {
                // Get from database
                infoObj = GetSKUInfoFromDB(skuId);
                // A miss is stored even when the database returned null, so a missing id is not
                // queried again until the cache is cleared.
                skuById[skuId] = infoObj;
            }

            return infoObj;
        }


        /// <summary>
        /// Returns sku with specified guid.
        /// </summary>
        /// <param name="skuGuid">Sku guid</param>
        public static SKUInfo GetSKUInfo(Guid skuGuid)
        {
            // There is no guard for Guid.Empty here; it goes through the cache and the database
            // like any other value.
            LoadSKUs();

            SKUInfo infoObj = null;
            IInfoObject objectValue = null;
            if (skuByGUID.Contains(skuGuid, out objectValue))
            {
                infoObj = (SKUInfo)objectValue;
            }
            else
            {
                // Get from database
                infoObj = GetSKUInfoFromDB(skuGuid);
                // Only the GUID cache is filled on this path; the same product looked up by id is
                // loaded and cached separately.
                skuByGUID[skuGuid] = infoObj;
            }

            return infoObj;
        }


        /// <summary>
        /// Returns sku with specified ID from the database.
        /// </summary>
        /// <param name="skuId">Sku id</param>
        private static SKUInfo GetSKUInfoFromDB(int skuId)
        {
            if (skuId <= 0)
            {
                return null;
            }

            // Prepare the parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = skuId;

            // Execute query by id
            GeneralConnection cn = ConnectionHelper.GetConnection();
            DataSet ds = cn.ExecuteQuery("ecommerce.SKU.select", parameters);

            SKUInfo infoObj = null;
            // Copy the data
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                infoObj = new SKUInfo(ds.Tables[0].Rows[0]);
            }

            return infoObj;
        }

        /// <summary>
        /// Returns sku with specified GUID from the database.
        /// </summary>
        /// <param name="skuGuid">Sku GUID</param>
        private static SKUInfo GetSKUInfoFromDB(Guid skuGuid)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            SKUInfo infoObj = null;
            // Prepare the parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@SKUGuid";
            parameters[0, 1] = skuGuid;

            // Execute query by GUID
            DataSet ds = cn.ExecuteQuery("ecommerce.SKU.SelectBySKUGuid", parameters);

            // Copy the data
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                infoObj = new SKUInfo(ds.Tables[0].Rows[0]);
            }

            return infoObj;
        }


        /// <summary>
        /// Sets (updates or inserts) specified sku.
        /// </summary>
        /// <param name="sku">Sku to be set</param>
        public static void SetSKUInfo(SKUInfo sku)
        {
            if (sku != null)
            {
                LoadSKUs();

                // SKUCustomData is written back to its column before saving; Value is used when
                // set, otherwise the data is serialized with GetData.
                if (sku.SKUCustomData.Value != null)
                {
                    sku.SetValue("SKUCustomData", sku.SKUCustomData.Value);
                }
                else
                {
                    sku.SetValue("SKUCustomData", sku.SKUCustomData.GetData());
                }

                // Update
                if (sku.SKUID > 0)
                {
                    sku.Update();
                }
                else
                {
                    sku.SetValue("SKUCreated", DateTime.Now);
                    // Insert has to run first because the tax class links below need the SKUID it
                    // assigns.
                    sku.Insert();
                    
                    // Update department tax class relation
                    DepartmentInfo departmentObj = DepartmentInfoProvider.GetDepartmentInfo(sku.SKUDepartmentID);
                    // A product with no department, or with a department that cannot be found, is
                    // saved without tax classes.
                    if (departmentObj != null)
                    {
                        // Get all department's tax classes
                        DataSet taxClasses = TaxClassInfoProvider.GetDepartmentTaxClasses(departmentObj.DepartmentID);
                        
                        // Set department's tax classes for product
                        if (!DataHelper.DataSourceIsEmpty(taxClasses))
                        {
                            foreach (DataRow taxClass in taxClasses.Tables[0].Rows)
                            {
                                TaxClassInfoProvider.AddTaxClassToSKU(Convert.ToInt32(taxClass["TaxClassID"]), sku.SKUID);
                            }
                        }
                    }
                }

                // Both caches are refreshed after the save so later reads return this object with
                // its final SKUID.
                skuById.Update(sku.SKUID, sku);
                skuByGUID.Update(sku.SKUGUID, sku);

                // Create search index task if search is enabled
                if (SearchIndexInfoProvider.SearchEnabled)
                {
                    // Create new search task for documents
                    TreeProvider tree = new TreeProvider(null, sku.Connection);
                    // SKUID is an int, so joining it into the condition text yields a plain
                    // number, for example "(SKUID=15)".
                    string where = "(SKUID=" + sku.SKUID + ")";
                    DataSet dsNodes = tree.SelectNodes(TreeProvider.ALL_SITES, "/%", TreeProvider.ALL_CULTURES, false, null, where, null, -1, false);

                    // Get the documents
                    if (!DataHelper.DataSourceIsEmpty(dsNodes))
                    {
                        List<string> data = new List<string>();
                        foreach (DataRow dr in dsNodes.Tables[0].Rows)
                        {
                            TreeNode node = new TreeNode(dr, dr["ClassName"].ToString());
                            // Only documents with a published version are queued; a product used
                            // only by unpublished documents creates an empty Update task list.
                            if ((node != null) && node.PublishedVersionExists)
                            {
                                data.Add(node.GetSearchID());
                            }
                        }

                        // An Update task is queued for every document bound to the product, so
                        // search results show the new product data.
                        SearchTaskInfoProvider.CreateMultiTask(SearchTaskTypeEnum.Update, "cms.document", "_id", data, true);
                    }
                }
            }
            else
            {
                // Passing null is treated as a caller error; the Delete methods, by contrast,
                // ignore null.
                throw new Exception("[SKUInfoProvider.SetSKUInfo]: No SKUInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified sku.
        /// </summary>
        /// <param name="skuObj">Sku to be deleted</param>
        public static void DeleteSKUInfo(SKUInfo skuObj)
        {
            if ((skuObj != null))
            {
                // LoadSKUs makes sure the caches exist before the Delete calls below use them.
                LoadSKUs();

                // Delete metafiles
                MetaFileInfoProvider.DeleteFiles(skuObj.SKUID, PredefinedObjectType.SKU, null);

                // Prepare the parameters
                object[,] parameters = new object[1, 3];
                // The parameter is named "@ID" here while the selects use "@Id"; each name must
                // match its own query.
                parameters[0, 0] = "@ID";
                parameters[0, 1] = skuObj.SKUID;

                GeneralConnection cn = ConnectionHelper.GetConnection();

                // Remove join with document from the other site(s)
                cn.ExecuteQuery("ecommerce.SKU.removedependences", parameters);

                skuObj.Delete();

                // Remove item from hash list
                Guid skuGUID = skuObj.SKUGUID;
                skuById.Delete(skuObj.SKUID);
                skuByGUID.Delete(skuGUID);

                // Update search index if search is enabled
                if (SearchIndexInfoProvider.SearchEnabled)
                {
                    // Create new search task for documents
                    TreeProvider tree = new TreeProvider(null, skuObj.Connection);
                    string where = "(SKUID=" + skuObj.SKUID + ")";
                    // The query runs after the SKU row is already deleted, so it relies on
                    // documents still carrying this SKUID for the index update.
                    DataSet dsNodes = tree.SelectNodes(TreeProvider.ALL_SITES, "/%", TreeProvider.ALL_CULTURES, true, null, where);

                    // Get the documents
                    if (!DataHelper.DataSourceIsEmpty(dsNodes))
                    {
                        List<string> data = new List<string>();
                        TreeNode node = null;
                        foreach (DataRow dr in dsNodes.Tables[0].Rows)
                        {
                            node = new TreeNode(dr, dr["ClassName"].ToString());
                            if ((node != null) && node.PublishedVersionExists)
                            {
                                data.Add(node.GetSearchID());
                            }
                        }

                        SearchTaskInfoProvider.CreateMultiTask(SearchTaskTypeEnum.Update, "cms.document", "_id", data, true);
                    }
                }
            }
        }


        /// <summary>
        /// Deletes specified sku.
        /// </summary>
        /// <param name="skuId">Sku to be deleted</param>
        public static void DeleteSKUInfo(int skuId)
        {
            // Ids of zero or below do nothing; an unknown id produces a null object, which the
            // overload ignores.
            if (skuId > 0)
            {
                // Get the sku object
                SKUInfo skuObj = GetSKUInfo(skuId);
                DeleteSKUInfo(skuObj);
            }
        }


        /// <summary>
        /// Checks dependencies of a product.
        /// </summary>
        /// <param name="skuId">Sku id</param>        
        public static bool CheckDependencies(int skuId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Prepare the parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = skuId;

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.SKU.CheckDependencies", parameters);
            // Returns true when the dependency query returns any row, meaning the product is still
            // referenced.
            return !DataHelper.DataSourceIsEmpty(ds);
        }


        /// <summary>
        /// Returns a dataset of all available sku items.
        /// </summary>
        public static DataSet GetSKUs()
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.SKU.selectall", null);
        }


        /// <summary>
        /// Returns a dataset of sku items specified by given where condition and ordered by given parameter.
        /// </summary>
        /// <param name="where">Condition string</param>
        /// <param name="orderBy">Order by string</param>
        public static DataSet GetSKUs(string where, string orderBy)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.SKU.selectall", null, where, orderBy);
        }


        /// <summary>
        /// Returns a dataset of sku items specified by given where condition and ordered by given parameter.
        /// </summary>
        /// <param name="where">Condition string</param>
        /// <param name="orderBy">Order by string</param>
        /// <param name="topN">Selects N records from result</param>
        /// <param name="columns">Columns specification (null to get all columns)</param>        
        public static DataSet GetSKUs(string where, string orderBy, int topN, string columns)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.SKU.selectall", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns a dataset of sku items and product options specified by given where condition and ordered by given parameter.        
        /// </summary>
        /// <param name="products">Indicates if product should be returned</param>
        /// <param name="productOptins">Indicates if product options should be returned</param>
        /// <param name="where">Condition string</param>
        /// <param name="orderBy">Order by string</param>
        public static DataSet GetSKUs(bool products, bool productOptins, string where, string orderBy)
        {
            where = ValidationHelper.GetString(where, "");
            // The caller's condition is wrapped in parentheses so an OR inside it cannot bind
            // across the AND filters added below.
            if (where != "")
            {
                where = "(" + where + ")";
            }

            if (!productOptins)
            {
                if (where != "")
                {
                    where += " AND ";
                }

                where += "(SKUOptionCategoryID IS NULL)";
            }

            // With both flags false, both filters are added together and no row can match.
            if (!products)
            {
                if (where != "")
                {
                    where += " AND ";
                }

                where += "(SKUOptionCategoryID IS NOT NULL)";
            }
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.SKU.selectall", null, where, orderBy);
        }


        /// <summary>
        /// Returns a dataset of sku items specified by given where condition and ordered by given parameter.
        /// </summary>
        /// <param name="where">Condition string</param>
        /// <param name="orderBy">Order by string</param>        
        public static DataSet GetSKUList(string where, string orderBy)
        {
            return GetSKUList(where, orderBy, null, -1);
        }


        /// <summary>
        /// Returns a dataset of sku items specified by given where condition and ordered by given parameter.
        /// </summary>
        /// <param name="where">Condition string</param>
        /// <param name="orderBy">Order by string</param>
        /// <param name="columns">Columns specification (null to get all columns)</param>
        public static DataSet GetSKUList(string where, string orderBy, string columns)
        {
            return GetSKUList(where, orderBy, columns, -1);
        }


        /// <summary>
        /// Returns a dataset of sku items specified by given where condition and ordered by given parameter.
        /// </summary>
        /// <param name="where">Condition string</param>
        /// <param name="orderBy">Order by string</param>
        /// <param name="columns">Columns specification (null to get all columns)</param>
        /// <param name="topN">Selects N records from result</param>
        public static DataSet GetSKUList(string where, string orderBy, string columns, int topN)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.SKU.selectlist", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Adds sku to the user's wishlist of no site (site stored as NULL).
        /// </summary>
        public static void AddSKUToWishlist(int userId, int skuId)
        {
            AddSKUToWishlist(userId, skuId, 0);
        }


        /// <summary>
        /// Removes sku from the user's wishlist of no site.
        /// </summary>
        public static void RemoveSKUFromWishlist(int userId, int skuId)
        {
            RemoveSKUFromWishlist(userId, skuId, 0);
        }


        /// <summary>
        /// Indicates if sku is in the user's wishlist of no site.
        /// </summary>
        public static bool IsSKUInWishlist(int userId, int skuId)
        {
            return IsSKUInWishlist(userId, skuId, 0);
        }


        /// <summary>
        /// Returns products in the user's wishlist of no site.
        /// </summary>
        public static DataSet GetWishlist(int userId)
        {
            return GetWishlist(userId, 0);
        }


        /// <summary>
        /// Adds sku to specified wishlist
        /// </summary>
        /// <param name="userId">Id of user the product is added for</param>
        /// <param name="skuId">SKU id</param>
        /// <param name="siteId">Site, the product is being added to the wishlist from</param>
        public static void AddSKUToWishlist(int userId, int skuId, int siteId)
        {
            // Check if sku is already in the wishlist
            if (!CMS.CMSEcommerce.SKUInfoProvider.IsSKUInWishlist(userId, skuId, siteId))
            {
                GeneralConnection cn = ConnectionHelper.GetConnection();
                // Prepare the parameters
                object[,] parameters = new object[3, 3];
                parameters[0, 0] = "@UserID";
                parameters[0, 1] = userId;
                parameters[1, 0] = "@SKUID";
                parameters[1, 1] = skuId;
                parameters[2, 0] = "@SiteID";
                // A siteId of zero or below is stored as a database null, so the wishlist entry is
                // not tied to any site.
                parameters[2, 1] = siteId > 0 ? siteId : (object)DBNull.Value;

                cn.ExecuteQuery("ecommerce.sku.addskutowishlist", parameters);
            }
        }


        /// <summary>
        /// Removes sku from the wishlist
        /// </summary>
        /// <param name="userId">Id of user the product is added for</param>
        /// <param name="skuId">SKU id</param>        
        /// <param name="siteId">Site, the product is being added to the wishlist from</param>
        public static void RemoveSKUFromWishlist(int userId, int skuId, int siteId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            // Prepare the parameters
            object[,] parameters = new object[3, 3];
            parameters[0, 0] = "@UserID";
            parameters[0, 1] = userId;
            parameters[1, 0] = "@SKUID";
            parameters[1, 1] = skuId;
            parameters[2, 0] = "@SiteID";
            // Unlike the add method, siteId goes to the query as given, with no change of zero to
            // null.
            parameters[2, 1] = siteId;

            cn.ExecuteQuery("ecommerce.sku.removeskufromwishlist", parameters);
        }


        /// <summary>
        /// Indicates if sku is in wishlist or not
        /// </summary>
        /// <param name="userId">Id of user the product is added for</param>
        /// <param name="skuId">SKU id</param>        
        /// <param name="siteId">Site, the product is being added to the wishlist from</param>
        public static bool IsSKUInWishlist(int userId, int skuId, int siteId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            // Prepare the parameters
            object[,] parameters = new object[3, 3];
            parameters[0, 0] = "@UserID";
            parameters[0, 1] = userId;
            parameters[1, 0] = "@SKUID";
            parameters[1, 1] = skuId;
            parameters[2, 0] = "@SiteID";
            parameters[2, 1] = siteId;

            DataSet ds = cn.ExecuteQuery("ecommerce.sku.IsInUserWishlist", parameters);

            // Return 'true' if sku is in the wishlist                
            return !DataHelper.DataSourceIsEmpty(ds);
        }


        /// <summary>
        /// Returns products in wishlist for specified user and site.
        /// </summary>
        /// <param name="userId">User id</param>
        /// <param name="siteId">Site id</param>
        public static DataSet GetWishlist(int userId, int siteId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            // Prepare the parameters
            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@UserID";
            parameters[0, 1] = userId;
            parameters[1, 0] = "@SiteID";
            parameters[1, 1] = siteId;

            return cn.ExecuteQuery("ecommerce.sku.selectwishlistforuser", parameters);
        }


        /// <summary>
        /// Removes SKU and SKU GUID from the hashtable.
        /// </summary>
        /// <param name="dataText">SKU id or SKU guid to remove from the hashtable.</param>
        public static void RemoveFromHash(string dataText)
        {
            if (skuById != null)
            {
                // The text is parsed both as an id and as a GUID; the form that does not parse
                // falls back to 0 or Guid.Empty, which does not remove a real product.
                skuById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }
            if (skuByGUID != null)
            {
                skuByGUID.Remove(ValidationHelper.GetGuid(dataText, Guid.Empty));
            }
        }


        /// <summary>
        /// Clears the hashtable.
        /// </summary>
        /// <param name="logTasks">If true, log synchronization task</param>
        public static void Clear(bool logTasks)
        {
            SettingsHelper.ClearTables(tableLock, logTasks, skuById, skuByGUID);         
        }


        /// <summary>
        /// Returns dataset of products frequently bought with specific product
        /// </summary>
        /// <param name="skuID">Product id</param>
        /// <param name="siteId">Site id</param>
        public static DataSet GetRelatedProductsByBuy(int skuID, int siteId)
        {
            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@SKUID";
            parameters[0, 1] = skuID;
            parameters[1, 0] = "@SiteID";
            parameters[1, 1] = siteId;

            GeneralConnection cn = ConnectionHelper.GetConnection();

            DataSet ds = cn.ExecuteQuery("ecommerce.sku.selectrelatedproductsbybuy", parameters);
            if (DataHelper.DataSourceIsEmpty(ds))
            {
                // An empty result is returned as null rather than as an empty DataSet, so callers
                // have to check for null.
                return null;
            }

            return ds;
        }


        /// <summary>
        /// Returns a dataset of the top [N] most sold products.
        /// </summary>
        /// <param name="topN">Maximal count of the returned value</param>
        /// <param name="siteId">ID of the site of which should be product from</param>
        /// <param name="where">Where condition to filter products</param>
        public static DataSet GetTopNProductsBySales(int topN, int siteId, string where)
        {
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@SiteID";
            parameters[0, 1] = siteId;

            GeneralConnection cn = ConnectionHelper.GetConnection();

            // The caller's where text is added to the query as it is, with no wrapping or
            // escaping.
            DataSet ds = cn.ExecuteQuery("ecommerce.sku.SelectTopNProductsBySales", parameters, where, null, topN);
            if (DataHelper.DataSourceIsEmpty(ds))
            {
                return null;
            }

            return ds;
        }


        /// <summary>
        /// Returns a dataset of sku items specified by given where condition and ordered by given parameter.
        /// </summary>
        /// <param name="categoryId">Option category ID</param>        
        /// <param name="where">Condition string</param>
        /// <param name="orderBy">Order by string</param>
        /// <param name="topN">Selects N records from result</param>
        /// <param name="columns">Columns specification (null to get all columns)</param>
        public static DataSet GetOptionCategorySKUs(int categoryId, string where, string orderBy, int topN, string columns)
        {
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@OptionCategoryID";
            parameters[0, 1] = categoryId;

            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.sku.selectbyoptioncategoryid", parameters, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns a dataset of option items specified by given where condition and ordered by SKUOrder.
        /// </summary>
        /// <param name="categoryId">Option category ID</param>
        /// <param name="where">Condition string</param>        
        public static DataSet GetOptionCategorySKUs(int categoryId, string where)
        {
            // A topN of 0 and null columns are passed, which the other overloads treat as all rows
            // and all columns.
            return GetOptionCategorySKUs(categoryId, where, "SKUOrder", 0, null);
        }


        /// <summary>
        /// Moves product option up by one.
        /// </summary>       
        /// <param name="skuId">Option SKU ID</param>
        public static void MoveSKUOptionUp(int skuId)
        {
            if (skuId > 0)
            {
                object[,] parameters = new object[2, 3];
                parameters[0, 0] = "@SkuID";
                parameters[0, 1] = skuId;

                SKUInfo skuObj = GetSKUInfo(skuId);
                if (skuObj != null)
                {
                    // Add category ID
                    parameters[1, 0] = "@OptionCategoryID";
                    // If the product is not found the category parameter slot stays empty while
                    // the move queries still run with it.
                    parameters[1, 1] = skuObj.SKUOptionCategoryID;
                }

                // Get the connection
                GeneralConnection cn = ConnectionHelper.GetConnection();

                // Move
                cn.ExecuteQuery("ecommerce.sku.InitProductOptionOrders", parameters);
                cn.ExecuteQuery("ecommerce.sku.MoveProductOptionUp", parameters);

                // The move changes SKUOrder directly in the database, so the caches are cleared to
                // stop them handing out old order values.
                Clear(true);
            }
        }


        /// <summary>
        /// Moves product option down by one.
        /// </summary>        
        /// <param name="skuId">Option SKU ID</param>
        public static void MoveSKUOptionDown(int skuId)
        {
            if (skuId > 0)
            {
                SKUInfo skuObj = GetSKUInfo(skuId);

                // Unlike MoveSKUOptionUp, nothing is run when the product cannot be found.
                if (skuObj != null)
                {
                    object[,] parameters = new object[2, 3];
                    parameters[0, 0] = "@SkuID";
                    parameters[0, 1] = skuId;

                    parameters[1, 0] = "@OptionCategoryID";
                    parameters[1, 1] = skuObj.SKUOptionCategoryID;

                    // Get the database connection
                    GeneralConnection cn = ConnectionHelper.GetConnection();

                    // Move
                    cn.ExecuteQuery("ecommerce.sku.InitProductOptionOrders", parameters);
                    cn.ExecuteQuery("ecommerce.sku.MoveProductOptionDown", parameters);

                    // Update
                    Clear(true);
                }
            }
        }


        /// <summary>
        /// Returns SKU URL (friendly URL) built based on specified parameters.
        /// </summary>
        /// <param name="skuGuid">Value of SKU GUID</param>
        /// <param name="skuName">Value of SKU name</param>
        public static string GetSKUUrl(Guid skuGuid, string skuName)
        {
            return GetSKUUrl(skuGuid, skuName, null);
        }


        /// <summary>
        /// Returns SKU URL (friendly URL) built based on specified parameters.
        /// </summary>
        /// <param name="skuGuid">Value of SKU GUID</param>
        /// <param name="skuName">Value of SKU name</param>
        /// <param name="siteName">Site name of the site where URL should point</param>
        public static string GetSKUUrl(Guid skuGuid, string skuName, string siteName)
        {
            if (string.IsNullOrEmpty(siteName))
            {
                // With no site name given, the current site decides the URL-safe form of the name
                // and the extension.
                siteName = CMSContext.CurrentSiteName;
            }

            string skuNameUrl = UrlHelper.GetSafeUrlPart(skuName, siteName);
            string extension = UrlHelper.GetFriendlyExtension(siteName);
            if (extension != "")
            {
                // The extension is normalised to exactly one leading dot, so "aspx" and ".aspx"
                // both end up as ".aspx".
                extension = "." + extension.TrimStart('.');
            }

            // Result shape: "~/getproduct/{guid}/{safe-name}{extension}"; the GUID is written in
            // the default "D" format with hyphens.
            return "~/getproduct/" + Convert.ToString(skuGuid) + "/" + skuNameUrl + extension;
        }

        #endregion
    }
}
