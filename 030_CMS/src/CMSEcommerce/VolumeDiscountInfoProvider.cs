using System;
using System.Data;

using CMS.SettingsProvider;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

namespace CMS.CMSEcommerce
{    
    /// <summary>
    /// Provides data about volume discounts.
    /// </summary>
    public static class VolumeDiscountInfoProvider
    {
        #region "Variables"

        /// <summary>
        /// Object containing volume discounts.
        /// </summary>
        private static ProviderIntDictionary volumeDiscById = null;

        /// <summary>
        /// Serializes rebuilding of the discount cache and is passed to ClearTables so clearing and
        /// loading cannot overlap.
        /// </summary>
        private static object tableLock = new object();

        #endregion


        #region "Private methods"


        /// <summary>
        /// Gets the volume discounts data.
        /// </summary>
        private static void LoadVolumeDiscounts()
        {
            // Try to preload data, in depency of object type - use own settings
            if (SettingsHelper.LoadTables(volumeDiscById))
            {
                // Double-checked load: the outer test keeps the lock off the normal read path, and
                // the inner test stops a second thread from reloading after the first one has
                // finished.
                lock (tableLock)
                {
                    // Preload record, without lock there can dirty read incosistency when DB is buzy
                    if (SettingsHelper.LoadTables(volumeDiscById))
                    {
                        // The cache is filled in a local and assigned only at the end, so readers
                        // never see it half filled.
                        ProviderIntDictionary mVolumeDiscById = new ProviderIntDictionary("ecommerce.volumediscount", "VolumeDiscountID");

                        LoadHashtableEnum result = SettingsHelper.LoadHashTables("ecommerce.volumediscount");
                        if (result != LoadHashtableEnum.Nothing)
                        {
                            // Get all volume discounts
                            DataSet ds = GetAllVolumeDiscounts();
                            // GetAllVolumeDiscounts returns null when there are no rows, which
                            // DataSourceIsEmpty treats as empty.
                            if (!DataHelper.DataSourceIsEmpty(ds))
                            {
                                // Add all objects to local hashtables
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    VolumeDiscountInfo info = new VolumeDiscountInfo(dr);
                                    mVolumeDiscById[info.VolumeDiscountID] = info;
                                }
                            }
                        }
                        // Assigned even if nothing was loaded, so after this the field is never
                        // null and GetVolumeDiscountInfo can use it.
                        volumeDiscById = mVolumeDiscById;
                    }
                }
            }
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Returns volume discount with specified ID.
        /// </summary>
        /// <param name="volumeDiscountId">Volume discount id</param>
        public static VolumeDiscountInfo GetVolumeDiscountInfo(int volumeDiscountId)
        {
            // Ids of zero or below give null without loading the cache or querying the database.
            if (volumeDiscountId <= 0)
            {
                return null;
            }

            LoadVolumeDiscounts();

            VolumeDiscountInfo infoObj = null;
            IInfoObject objectValue = null;
            if (volumeDiscById.Contains(volumeDiscountId, out objectValue))
            {
                infoObj = (VolumeDiscountInfo)objectValue;
            }
            else
            {
                // Get from database
                infoObj = GetVolumeDiscountInfoFromDB(volumeDiscountId);
                // Misses are cached, including a null result, so an id that does not exist is not
                // queried again until Clear.
                volumeDiscById[volumeDiscountId] = infoObj;
            }

            return infoObj;
        }
        

        /// <summary>
        /// Returns volume discount with specified ID from the database.
        /// </summary>
        /// <param name="volumeDiscountId">Volume discount id</param>
        private static VolumeDiscountInfo GetVolumeDiscountInfoFromDB(int volumeDiscountId)
        {
             // Execute query
            GeneralConnection cn = ConnectionHelper.GetConnection();
            VolumeDiscountInfo infoObj = null;
            // Prepare the parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = volumeDiscountId;

            // Execute query by id
            DataSet ds = cn.ExecuteQuery("ecommerce.volumediscount.select", parameters);

            // Copy the data
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                infoObj = new VolumeDiscountInfo(ds.Tables[0].Rows[0]);
            }

            return infoObj;
        }


        /// <summary>
        /// Sets (updates or inserts) specified volume discount.
        /// </summary>
        /// <param name="volumeDiscount">Volume discount to be set</param>
        public static void SetVolumeDiscountInfo(VolumeDiscountInfo volumeDiscount)
        {
            if (volumeDiscount != null)
            {
                LoadVolumeDiscounts();

                // Update
                if (volumeDiscount.VolumeDiscountID > 0)
                {
                    volumeDiscount.Update();
                }
                else
                {
                    volumeDiscount.Insert();
                }

                // Runs after Insert so a new discount is cached under its assigned id.
                volumeDiscById.Update(volumeDiscount.VolumeDiscountID, volumeDiscount);
            }
            else
            {
                throw new Exception("[VolumeDiscountInfoProvider.SetVolumeDiscountInfo]: No VolumeDiscountInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified volume discount.
        /// </summary>
        /// <param name="volumeDiscountObj">Volume discount to be deleted</param>
        public static void DeleteVolumeDiscountInfo(VolumeDiscountInfo volumeDiscountObj)
        {
            if (volumeDiscountObj != null)
            {
                LoadVolumeDiscounts();

                // The row is deleted first and the cache entry removed only afterwards, so a
                // failed delete leaves the cache unchanged.
                volumeDiscountObj.Delete();
                volumeDiscById.Delete(volumeDiscountObj.VolumeDiscountID);
            }
        }


        /// <summary>
        /// Deletes specified volume discount.
        /// </summary>
        /// <param name="volumeDiscountId">Volume discount to be deleted</param>
        public static void DeleteVolumeDiscountInfo(int volumeDiscountId)
        {
            if (volumeDiscountId > 0)
            {
                // Get the volume discount volumeDiscountObj
                VolumeDiscountInfo volumeDiscountObj = CMS.CMSEcommerce.VolumeDiscountInfoProvider.GetVolumeDiscountInfo(volumeDiscountId);

                DeleteVolumeDiscountInfo(volumeDiscountObj);
            }
        }


        /// <summary>
        /// Gets all volume discounts - for selected SKU ID.
        /// </summary>
        /// <param name="SKUId">SKU ID to filter discounts (0 for all)</param>
        /// <returns>Dataset with volume discounts</returns>
        public static DataSet GetVolumeDiscounts(int SKUId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Prepare the parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@SKUId";
            parameters[0, 1] = SKUId;

            return cn.ExecuteQuery("ecommerce.volumediscount.selectforsku", parameters);
        }


        /// <summary>
        /// Gets all volume discounts - where condition and ordered by.
        /// </summary>
        /// <param name="where">Condition string</param>        
        /// <param name="orderBy">Order by string</param>
        public static DataSet GetVolumeDiscounts(string where, string orderBy)
        {
            return GetVolumeDiscounts(where, orderBy, 0, null);
        }


        /// <summary>
        /// Gets all volume discounts - where condition and ordered by.
        /// </summary>
        /// <param name="where">Condition string</param>        
        /// <param name="orderBy">Order by string</param>
        /// <param name="topN">Selects N records from result</param>
        /// <param name="columns">Columns specification (null to get all columns)</param>
        public static DataSet GetVolumeDiscounts(string where, string orderBy, int topN, string columns)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.volumediscount.selectall", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Deletes all volume discounts - for selected SKU ID.
        /// </summary>
        /// <param name="SKUId">SKU ID to filter discounts (0 for all)</param>
        public static void DeleteVolumeDiscounts(int SKUId)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Prepare the parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@SKUId";
            parameters[0, 1] = SKUId;

            DataSet ds = GetVolumeDiscounts(SKUId);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                VolumeDiscountInfo volumeDiscountObj = null;
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Each row is rebuilt as an object and deleted on its own, so the cache entry
                    // for every discount is removed too.
                    volumeDiscountObj = new VolumeDiscountInfo(dr);
                    DeleteVolumeDiscountInfo(volumeDiscountObj);
                }
            }
        }


        /// <summary>
        /// Returns volume discount info object for given sku id and number of units.
        /// </summary>
        /// <param name="SKUId">SKU ID to filter discounts (0 for all)</param>
        /// <param name="units">Unit count</param>
        public static VolumeDiscountInfo GetVolumeDiscountInfo(int SKUId, int units)
        {
            // This lookup always goes to the database and bypasses the cache; the query decides
            // which discount fits the unit count, and only its first row is used.
            GeneralConnection cn = ConnectionHelper.GetConnection();
            VolumeDiscountInfo infoObj = null;

            // Prepare the parameters
            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@VolumeDiscountSKUID";
            parameters[0, 1] = SKUId;
            parameters[1, 0] = "@Units";
            parameters[1, 1] = units;

            // Execute query by SKU and units
            DataSet ds = cn.ExecuteQuery("ecommerce.volumediscount.SelectForSKUUnits", parameters);

            // Copy the data
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                infoObj = new VolumeDiscountInfo(ds.Tables[0].Rows[0]);
            }

            return infoObj;
        }


        /// <summary>
        /// Returns a dataset of all available volume discounts items.
        /// </summary>
        public static DataSet GetAllVolumeDiscounts()
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            DataSet ds = cn.ExecuteQuery("ecommerce.volumediscount.selectall", null);
            // Returns null instead of an empty DataSet, so callers have to handle null.
            if (DataHelper.DataSourceIsEmpty(ds))
            {
                return null;
            }

            return ds;
        }


        /// <summary>
        /// Removes Volume Discount from the hashtable.
        /// </summary>
        /// <param name="dataText">Volume discount id to remove from the hashtable.</param>
        public static void RemoveFromHash(string dataText)
        {
            if (volumeDiscById != null)
            {
                // Text that is not a number parses to 0, which removes nothing that is a real
                // discount id.
                volumeDiscById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }
        }

        
        /// <summary>
        /// Clears the hashtable.
        /// </summary>
        /// <param name="logTasks">If true, log synchronization task</param>
        public static void Clear(bool logTasks)
        {
            SettingsHelper.ClearTables(tableLock, logTasks, volumeDiscById);
        }

        #endregion
    }
}
