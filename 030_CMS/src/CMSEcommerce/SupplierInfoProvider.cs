using System;
using System.Data;

using CMS.GlobalHelper;
using CMS.Ecommerce;
using CMS.SettingsProvider;
using CMS.DataEngine;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing SupplierInfo management.
    /// </summary>
    public class SupplierInfoProvider
    {
        #region "Variables"

        /// <summary>
        /// Suppliers dictionaries (by ID and by display name).
        /// </summary>
        private static ProviderIntDictionary suppliersById = null;
        /// <summary>
        /// The name dictionary is keyed by SupplierDisplayName, so two suppliers sharing a display
        /// name leave only the last one loaded under that key.
        /// </summary>
        private static ProviderStringDictionary suppliersByName = null;


        /// <summary>
        /// Lock object for the suppliers dictionaries.
        /// </summary>
        private static object tableLock = new object();

        #endregion


        #region "Private methods"

        private static void LoadSuppliers()
        {
            if (SettingsHelper.LoadTables(suppliersById, suppliersByName))
            {
                lock (tableLock)
                {
                    // The second LoadTables check, made under the lock, keeps two threads that
                    // both passed the first check from building the tables twice.
                    if (SettingsHelper.LoadTables(suppliersById, suppliersByName))
                    {
                        ProviderIntDictionary byId = new ProviderIntDictionary("ecommerce.supplier", "SupplierID");
                        ProviderStringDictionary byName = new ProviderStringDictionary("ecommerce.supplier", "SupplierDisplayName");

                        // The tables are created even when preloading is off; they then start
                        // empty and are filled one lookup at a time.
                        if (SettingsHelper.LoadHashTables("ecommerce.supplier", LoadHashtableEnum.GetAndSet) != LoadHashtableEnum.None)
                        {
                            DataSet ds = GetAllSuppliers(StatusEnum.Both);
                            if (!DataHelper.DataSourceIsEmpty(ds))
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    SupplierInfo supplier = new SupplierInfo(dr);

                                    byId[supplier.SupplierID] = supplier;
                                    byName[supplier.SupplierDisplayName] = supplier;
                                }
                            }
                        }

                        // Both dictionaries are filled into locals and only published here, so a
                        // reader never sees a half-built table; any thread that skips the lock
                        // either sees the old tables or the complete new ones.
                        suppliersByName = byName;
                        suppliersById = byId;
                    }
                }
            }
        }


        /// <summary>
        /// Returns the SupplierInfo structure for the specified supplierId.
        /// </summary>
        /// <param name="supplierId">SupplierId</param>
        
        public static SupplierInfo GetSupplierInfo(int supplierId)
        {
            // Zero and negative IDs never reach the cache or the database; callers get null for
            // them.
            if (supplierId <= 0)
            {
                return null;
            }

            // Get from DB
            LoadSuppliers();

            SupplierInfo si = null;
            IInfoObject io = null;

            if (suppliersById.Contains(supplierId, out io))
            {
                si = (SupplierInfo)io;
            }
            else
            {
                // A miss, including an ID with no row, is stored here, so a null result is cached
                // too and later calls for that ID skip the database.
                si = GetSupplierInfoFromDB(supplierId);

                // Add object to hash table
                suppliersById[supplierId] = si;                
            }

            return si;
        }


        [Obsolete("This method is obsolete.")]
        public static SupplierInfo GetSupplierInfo(string supplierName)
        {
            // Only null is rejected; an empty name still goes through the cache and the query.
            if (supplierName == null)
            {
                return null;
            }

            // Get from DB
            LoadSuppliers();

            SupplierInfo si = null;
            IInfoObject io = null;

            if (suppliersByName.Contains(supplierName, out io))
            {
                si = (SupplierInfo)io;
            }
            else
            {
                // The name lookup uses the selectBySupplierName query, while the cache it writes
                // to is keyed by display name when preloaded; both are filled under the same
                // dictionary.
                si = GetSupplierInfoFromDB(supplierName);

                // Add object to hash table
                suppliersByName[supplierName] = si;                
            }

            return si;
        }


        /// <summary>
        /// Returns the SupplierInfo structure for the specified supplierId.
        /// </summary>
        /// <param name="supplierId">SupplierId</param>
        private static SupplierInfo GetSupplierInfoFromDB(int supplierId)
        {
            GeneralConnection conn = ConnectionHelper.GetConnection();
            SupplierInfo result = null;

            // Prepare the parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = supplierId;

            DataSet ds = conn.ExecuteQuery("ecommerce.supplier.select", parameters);

            // Get the data
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Only the first row is used if the query returns more than one.
                result = new SupplierInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Returns the SupplierInfo structure for the specified supplierName.
        /// </summary>
        /// <param name="supplierName">Supplier name</param>
        private static SupplierInfo GetSupplierInfoFromDB(string supplierName)
        {
            GeneralConnection conn = ConnectionHelper.GetConnection();
            SupplierInfo result = null;

            // Prepare the parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@SupplierName";
            parameters[0, 1] = supplierName;

            DataSet ds = conn.ExecuteQuery("ecommerce.supplier.selectBySupplierName", parameters);

            // Get the data
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new SupplierInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }

        #endregion


        #region "Public methods"
        /// <summary>
        /// Returns SupplierInfo objects. 
        /// </summary>
        /// <param name="where">Custom condition</param>
        /// <param name="orderBy">Custom 'order by'. You can enter null to use the default sorting.</param>
        
        public static DataSet GetSupplierInfos(string where, string orderBy)
        {
            GeneralConnection conn = ConnectionHelper.GetConnection();
            return conn.ExecuteQuery("ecommerce.supplier.selectall", null, where, orderBy);
        }


        /// <summary>
        /// Sets (updates or inserts) specified supplier.
        /// </summary>
        /// <param name="supplier">Supplier to set</param>        
        public static void SetSupplierInfo(SupplierInfo supplier)
        {
            if (supplier != null)
            {
                LoadSuppliers();
                
                // Update supplier
                if (supplier.SupplierID > 0)
                {
                    supplier.Update();
                }
                // Insert supplier
                else
                {
                    supplier.Insert();
                }

                // Update hashtables
                suppliersById.Update(supplier.SupplierID, supplier);
                // If the display name was changed, the entry under the old name is not removed
                // here and stays cached until the table is cleared or reloaded.
                suppliersByName.Update(supplier.SupplierDisplayName, supplier);
            }
            else
            {
                throw new Exception("[SupplierInfoProvider.SetSupplierInfo]: No SupplierInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified supplier.
        /// </summary>
        /// <param name="supplierObj">Supplier to delete</param>        
        public static void DeleteSupplierInfo(SupplierInfo supplierObj)
        {
            if (supplierObj != null)
            {
                LoadSuppliers();

                // Delete supplier
                supplierObj.Delete();

                // Update hashtables
                suppliersById.Delete(supplierObj.SupplierID);
                // Cache entries are removed after the database delete, so if Delete throws, the
                // cached copy is kept.
                suppliersByName.Delete(supplierObj.SupplierDisplayName);
            }
        }


        /// <summary>
        /// Deletes specified supplier.
        /// </summary>
        /// <param name="supplierId">Supplier ID</param>        
        public static void DeleteSupplierInfo(int supplierId)
        {
            // IDs of zero or below are ignored without error.
            if (supplierId > 0)
            {
                // This goes through the Ecommerce-namespace provider's lookup, not the cached
                // lookup in this class.
                SupplierInfo supplierInfo = CMS.CMSEcommerce.SupplierInfoProvider.GetSupplierInfo(supplierId);
                DeleteSupplierInfo(supplierInfo);
            }
        }


        /// <summary>
        /// Gets all suppliers from DB.
        /// </summary>
        /// <param name="status">Supplier status to filter.</param>
        public static DataSet GetAllSuppliers(StatusEnum status)
        {
            GeneralConnection conn = ConnectionHelper.GetConnection();
            string where = null;

            switch (status)
            {
                // StatusEnum.Both, and any other value, leaves the condition null so every
                // supplier is returned.
                case StatusEnum.Enabled:
                    where = "SupplierEnabled = 1";
                    break;

                case StatusEnum.Disabled:
                    where = "SupplierEnabled = 0";
                    break;
            }

            // Results are always sorted by display name here.
            return conn.ExecuteQuery("ecommerce.supplier.selectall", null, where, "SupplierDisplayName");
        }


        /// <summary>
        /// Returns dataset with suppliers based on specified WHERE condition.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by expression</param>
        /// <param name="columns">Columns to select.</param>
        
        public static DataSet GetSuppliers(string where, string orderBy, string columns)
        {
            // A topN of 0 is passed on; it is the value this overload uses for no explicit row
            // limit.
            return GetSuppliers(where, orderBy, 0, columns);
        }
        
        
        /// <summary>
        /// Returns dataset with suppliers based on specified WHERE condition.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by expression</param>
        /// <param name="topN">Number of top items</param>
        /// <param name="columns">Columns to select.</param>
        
        public static DataSet GetSuppliers(string where, string orderBy, int topN, string columns)
        {
            GeneralConnection conn = ConnectionHelper.GetConnection();
            return conn.ExecuteQuery("ecommerce.supplier.selectall", null, where, orderBy, topN, columns);
        }

        /// <summary>
        /// Returns TRUE, if there are other objects using specified supplier
        /// </summary>
        /// <param name="supplierId">Supplier ID</param>
        public static bool CheckDependencies(int supplierId)
        {
            bool result = false;
            GeneralConnection conn = ConnectionHelper.GetConnection();

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = supplierId;

            DataSet ds = conn.ExecuteQuery("ecommerce.supplier.CheckDependencies", parameters);
            // Any returned row at all counts as a dependency; the row contents are not inspected.
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }

            return result;
        }


        /// <summary>
        /// Removes the object from hashtable and forces reload next time.
        /// </summary>
        /// <param name="dataText">Supplier name</param>
        public static void RemoveFromHash(string dataText)
        {
            // Either table may still be null if nothing has loaded them yet.
            if (suppliersById != null)
            {
                // The same text is tried as an ID and as a name; text that is not a number becomes
                // 0, which no loaded supplier has, so only the name removal has an effect then.
                suppliersById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }
            if (suppliersByName != null)
            {
                suppliersByName.Remove(dataText);
            }
        }

        #endregion

        
        #region "Methods handling site deletion"

        /// <summary>
        /// Clears the hashtables.
        /// </summary>
        public static void Clear(bool logTasks)
        {
            // The lock and both tables are passed together so clearing uses the same lock as
            // loading; logTasks is handed on unchanged.
            SettingsHelper.ClearTables(tableLock, logTasks, suppliersById, suppliersByName);
        }
        #endregion
    }
}
