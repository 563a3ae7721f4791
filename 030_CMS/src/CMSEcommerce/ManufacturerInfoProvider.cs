using System;
using System.Data;

using CMS.SettingsProvider;
using CMS.Ecommerce;
using CMS.GlobalHelper;
using CMS.DataEngine;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing ManufacturerInfo management.
    /// </summary>
    public static class ManufacturerInfoProvider
    {
        /// <summary>
        /// Table with all manufacturers.
        /// </summary>
        private static ProviderIntDictionary manusById = null;
        /// <summary>
        /// Second cache over the same manufacturer objects, keyed by display name. Both
        /// dictionaries are replaced together in LoadManufacturers.
        /// </summary>
        private static ProviderStringDictionary manusByName = null;
        private static object tableLock = new Object();


        /// <summary>
        /// Loads the manufacturers tables.
        /// </summary>
        private static void LoadManufacturers()
        {
            // Double-checked load. The first test skips the lock once the tables exist, and the
            // second test, made under the lock, stops a waiting thread from loading again after
            // another thread has finished.
            if (SettingsHelper.LoadTables(manusById, manusByName))
            {
                lock (tableLock)
                {
                    if (SettingsHelper.LoadTables(manusById, manusByName))
                    {
                        // Both caches are filled into new local dictionaries and published only at
                        // the end. Readers never see a half-filled table, and a query that throws
                        // leaves the old tables in place.
                        var tempById = new ProviderIntDictionary("ecommerce.manufacturer", "ManufacturerID");
                        var tempByName = new ProviderStringDictionary("ecommerce.manufacturer", "ManufacturerDisplayName");

                        // The tables are filled from the database only when the settings allow
                        // preloading. Otherwise empty dictionaries are published and each lookup
                        // fills them one entry at a time.
                        if (SettingsHelper.LoadHashTables("ecommerce.manufacturer", LoadHashtableEnum.All) != LoadHashtableEnum.None)
                        {
                            // Both enabled and disabled manufacturers are loaded, so the cache
                            // also returns disabled ones.
                            DataSet ds = GetAllManufacturers(StatusEnum.Both);
                            if (!DataHelper.DataSourceIsEmpty(ds))
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // Create new manufacturer info object
                                    ManufacturerInfo info = new ManufacturerInfo(dr);
                                    // Update hashtables
                                    tempById[info.ManufacturerID] = info;
                                    // Display names are not checked for uniqueness here. If two
                                    // rows share a name, the later row in display-name order wins
                                    // the name entry.
                                    tempByName[info.ManufacturerDisplayName] = info;
                                }
                            }
                        }

                        // The ID table is assigned before the name table. Both are assigned inside
                        // the lock, so threads that take the lock see them as a pair.
                        manusById = tempById;
                        manusByName = tempByName;
                    }
                }
            }
        }


        /// <summary>
        /// Returns the manufacturer info for the given id.
        /// </summary>
        /// <param name="manufacturerId">Manufacturer ID</param>        
        public static ManufacturerInfo GetManufacturerInfo(int manufacturerId)
        {
            // Zero and negative IDs are never looked up or cached.
            if (manufacturerId <= 0)
            {
                return null;
            }

            LoadManufacturers();
            ManufacturerInfo obj = null;
            IInfoObject info = null;

            if (manusById.Contains(manufacturerId, out info))
            {
                obj = (ManufacturerInfo)info;
            }
            else
            {
                // A null result from the database is also stored, so an ID with no matching row is
                // cached as null.
                obj = GetManufacturerInfoFromDB(manufacturerId);

                // Save to the hashtable       
                manusById[manufacturerId] = obj;                
            }

            return obj;
        }


        /// <summary>
        /// Returns the manufacturer info with specified name.
        /// </summary>
        /// <param name="manufacturerName">ManufacturerInfo name</param>        
        [Obsolete("This method is obsolete. Use GetManufacturerInfo(int manufacturerId) instead.")]
        public static ManufacturerInfo GetManufacturerInfo(string manufacturerName)
        {
            // Only null is rejected. An empty name still goes through the cache and the database
            // lookup.
            if (manufacturerName == null)
            {
                return null;
            }

            LoadManufacturers();
            ManufacturerInfo info = null;
            IInfoObject obj = null;
            if (manusByName.Contains(manufacturerName, out obj))
            {
                info = (ManufacturerInfo)obj;
            }
            else
            {
                info = GetManufacturerInfoFromDB(manufacturerName);

                // A name that is not found is cached as null, in the same way as the ID lookup.
                manusByName[manufacturerName] = info;
            }
            return info;
        }


        /// <summary>
        /// Returns the manufacturer info with specified ID.
        /// </summary>
        /// <param name="manufacturerId">Manufacturer ID</param>        
        private static ManufacturerInfo GetManufacturerInfoFromDB(int manufacturerId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            ManufacturerInfo info = null;

            // Each parameter row holds a name in column 0 and a value in column 1. Column 2 is
            // left unset.
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = manufacturerId;

            DataSet ds = cn.ExecuteQuery("ecommerce.manufacturer.select", parameters);

            // Fill info members from dataset            
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Only the first row of the result is used.
                info = new ManufacturerInfo(ds.Tables[0].Rows[0]);
            }

            return info;
        }


        /// <summary>
        /// Returns the manufacturer info with specified name.
        /// </summary>
        /// <param name="manufacturerName">Mnaufacturer name</param>
        private static ManufacturerInfo GetManufacturerInfoFromDB(string manufacturerName)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            ManufacturerInfo info = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ManufacturerName";
            parameters[0, 1] = manufacturerName;

            DataSet ds = cn.ExecuteQuery("ecommerce.manufacturer.SelectByManufacturerName", parameters);

            // Fill info members from dataset
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                info = new ManufacturerInfo(ds.Tables[0].Rows[0]);
            }

            return info;
        }


        /// <summary>
        /// Returns the set of manufacturers with given where condition.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by clause</param>
        public static DataSet GetManufacturerInfos(string where, string orderBy)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Prepare parameters
            object[,] parameters = null;

            // There are no query parameters. The where and orderBy strings are passed to the query
            // as they are.
            return cn.ExecuteQuery("ecommerce.manufacturer.selectall", parameters, where, orderBy);
        }


        /// <summary>
        /// Sets specified manufacturer info.
        /// </summary>
        /// <param name="manufacturer">Manufacturer info to set</param>
        public static void SetManufacturerInfo(ManufacturerInfo manufacturer)
        {
            // Set manufacturer
            if (manufacturer != null)
            {
                // The caches must exist before they are updated below.
                LoadManufacturers();

                // Update or insert
                if (manufacturer.ManufacturerID > 0)
                {
                    manufacturer.Update();
                }
                else
                {
                    // After Insert, the object must carry its new ID, because the cache below is
                    // keyed by ManufacturerID.
                    manufacturer.Insert();
                }
                
                // Update hashtables
                manusById.Update(manufacturer.ManufacturerID, manufacturer);
                
                // Update hash
                manusByName.Update(manufacturer.ManufacturerDisplayName, manufacturer);
            }
            else
            {
                // A null argument throws here, while DeleteManufacturerInfo quietly ignores null.
                throw new Exception("[ManufacturerInfoProvider.SetManufacturerInfo]: No ManufacturerInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified manufacturer info.
        /// </summary>
        /// <param name="manufacturerObj">Manufacturer info object to delete</param>
        public static void DeleteManufacturerInfo(ManufacturerInfo manufacturerObj)
        {
            if (manufacturerObj != null)
            {
                LoadManufacturers();

                // Delete manufacturer
                manufacturerObj.Delete();

                // Update hashtables
                manusById.Delete(manufacturerObj.ManufacturerID);                

                // Update hash
                manusByName.Delete(manufacturerObj.ManufacturerDisplayName);
            }
        }


        /// <summary>
        /// Deletes specified manufacturer info.
        /// </summary>
        /// <param name="manufacturerId">Manufacturer info object id</param>
        public static void DeleteManufacturerInfo(int manufacturerId)
        {
            if (manufacturerId <= 0)
            {
                return;
            }
            // The info is looked up through the CMS.Ecommerce provider, not the cache in this
            // class.
            ManufacturerInfo infoObj = CMS.CMSEcommerce.ManufacturerInfoProvider.GetManufacturerInfo(manufacturerId);
            // A null result, for an ID with no record, is passed on and ignored by the overload
            // above.
            DeleteManufacturerInfo(infoObj);
        }


        /// <summary>
        /// Checks wheather manufacturer with specified ID has dependencies.
        /// </summary>
        /// <param name="manufacturerId">ManufacturerInfo ID</param>
        public static bool CheckDependencies(int manufacturerId)
        {
            // The result is true when the dependency query returns any rows, and false for an
            // empty or missing result.
            bool result = false;
            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = manufacturerId;

            DataSet ds = cn.ExecuteQuery("ecommerce.manufacturer.checkDependencies", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Checks whether manufacturer with specified ID has dependencies.
        /// </summary>
        /// <param name="manufacturerId">ManufacturerInfo ID</param>
        public static bool GetAll(int manufacturerId)
        {
            bool result = false;
            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = manufacturerId;

            DataSet ds = cn.ExecuteQuery("ecommerce.manufacturer.checkDependencies", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }
            return result;
        }


        /// <summary>
        /// Gets all manufacturers ordered by display name.
        /// </summary>
        /// <param name="status">Select enabled/disabled/both</param>
        public static DataSet GetAllManufacturers(StatusEnum status)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            string where = null;
            switch (status)
            {
                case StatusEnum.Enabled:
                    where = "ManufacturerEnabled = 1";
                    break;
                case StatusEnum.Disabled:
                    where = "ManufacturerEnabled = 0";
                    break;
            }

            // StatusEnum.Both, or any other value, leaves where null, so no filter is applied.
            return cn.ExecuteQuery("ecommerce.manufacturer.selectall", null, where, "ManufacturerDisplayName");
        }


        /// <summary>
        /// Returns the set of manufacturers with given where condition.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by clause</param>
        /// <param name="columns">Columns</param>
        public static DataSet GetManufacturers(string where, string orderBy, string columns)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // The value -1 is passed as topN with the given column list.
            return cn.ExecuteQuery("ecommerce.manufacturer.selectall", null, where, orderBy, -1, columns);
        }


        /// <summary>
        /// Returns the set of manufacturers with given where condition.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by clause</param>
        /// <param name="columns">Columns</param>
        /// <param name="topN">Limit number of results</param>
        public static DataSet GetManufacturers(string where, string orderBy, string columns, int topN)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            return cn.ExecuteQuery("ecommerce.manufacturer.selectall", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Remove the manufacturer from the hashtable for specified text ( by id / name ). 
        /// </summary>
        /// <param name="dataText">Data text (manufacturer id / name)</param>
        public static void RemoveFromHash(string dataText)
        {
            // Remove manufacturer by id
            if (manusById != null)
            {
                // When dataText is not a number, it becomes ID 0, and removing that key touches no
                // real manufacturer, since IDs are always above 0.
                manusById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }

            // Remove manufacturer by name
            if (manusByName != null)
            {
                // The name table is keyed by display name, so dataText must match the display name
                // exactly.
                manusByName.Remove(dataText);
            }
        }


        /// <summary>
        /// Removes all data from the current table stored in memory
        /// </summary>
        public static void Clear(bool logTasks)
        {
            // Clearing goes through the same lock object as loading, so a clear and a load cannot
            // interleave. The next access loads the tables again.
            SettingsHelper.ClearTables(tableLock, logTasks, manusById, manusByName);
        }
    }
}
