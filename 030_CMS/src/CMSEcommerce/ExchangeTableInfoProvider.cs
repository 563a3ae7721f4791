using System;
using System.Data;

using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.SettingsProvider;
using CMS.Ecommerce;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing ExchangeTableInfo management.
    /// </summary>
    public static class ExchangeTableInfoProvider
    {
        /// <summary>
        /// Table with all ExchangeTableInfo object containing the ExchangeTableInfo.
        /// </summary>
        private static ProviderIntDictionary extablesById = null;
        /// <summary>
        /// Second cache over the same exchange table objects, keyed by display name. It is replaced
        /// together with the ID table.
        /// </summary>
        private static ProviderStringDictionary extablesByName = null;
        private static object tableLock = new Object();


        /// <summary>
        /// Loads the ExchangeTables tables.
        /// </summary>
        private static void LoadExtables()
        {
            // Ensure the data
            if (SettingsHelper.LoadTables(extablesById, extablesByName))
            {
                // Double-checked load, as for manufacturers. The check is repeated under the lock
                // so that only one thread builds the tables.
                lock (tableLock)
                {
                    if (SettingsHelper.LoadTables(extablesById, extablesByName))
                    {
                        // The new tables are built locally and published only after they are
                        // complete, so readers never see a partly filled cache.
                        var tempById = new ProviderIntDictionary("ecommerce.exchangetable", "ExchangeTableID");
                        var tempByName = new ProviderStringDictionary("ecommerce.exchangetable", "ExchangeTableDisplayName");

                        // The default passed here is LoadHashtableEnum.None, while manufacturers
                        // pass All. Unless settings say otherwise, nothing is preloaded, and the
                        // empty tables are filled one entry at a time by later lookups.
                        if (SettingsHelper.LoadHashTables("ecommerce.exchangetable", LoadHashtableEnum.None) != LoadHashtableEnum.None)
                        {
                            // Store the info objects                        
                            DataSet ds = GetExchangeTables();
                            if (!DataHelper.DataSourceIsEmpty(ds))
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // Create new object info
                                    ExchangeTableInfo info = new ExchangeTableInfo(dr);
                                    // Update hashtables
                                    tempById[info.ExchangeTableID] = info;
                                    // Later rows overwrite earlier ones that have the same display
                                    // name.
                                    tempByName[info.ExchangeTableDisplayName] = info;
                                }
                            }
                        }

                        // The ID table is published before the name table. Both happen inside the
                        // lock.
                        extablesById = tempById;
                        extablesByName = tempByName;
                    }
                }
            }
        }


        /// <summary>
        /// Returns the ExchangeTable info for the given ExchangeTable ID.
        /// </summary>
        /// <param name="exchangeTableId">ExchangeTable ID</param>
        public static ExchangeTableInfo GetExchangeTableInfo(int exchangeTableId)
        {
            // Zero and negative IDs return null without using the cache or the database.
            if (exchangeTableId <= 0)
            {
                return null;
            }

            // Ensure loaded data   
            LoadExtables();

            ExchangeTableInfo info = null;
            IInfoObject obj = null;
            if (extablesById.Contains(exchangeTableId, out obj))
            {
                info = (ExchangeTableInfo)obj;
            }
            else
            {
                // A null result for an ID that does not exist is cached as well.
                info = GetExchangeTableInfoFromDB(exchangeTableId);

                // Save to the hashtable                                    
                extablesById[exchangeTableId] = info;
                
            }
            return info;
        }


        /// <summary>
        /// Returns the ExchangeTable info with specified name.
        /// </summary>
        /// <param name="tableName">Exchange table name</param>
        public static ExchangeTableInfo GetExchangeTableInfo(string tableName)
        {
            // Only null is rejected here. An empty name is still looked up.
            if (tableName == null)
            {
                return null;
            }

            // Ensure loaded data   
            LoadExtables();

            ExchangeTableInfo info = null;

            IInfoObject obj = null;
            if (extablesByName.Contains(tableName, out obj))
            {
                info = (ExchangeTableInfo)obj;
            }
            else
            {
                // The lookup runs by name, and a missing table is cached as null under that name.
                info = GetExchangeTableInfoFromDB(tableName);

                // Save to the hashtable                                    
                extablesByName[tableName] = info;                
            }
            return info;
        }


        /// <summary>
        /// Returns the ExchangeTableInfo object filled with the values from database.
        /// </summary>
        /// <param name="exchangeTableId">Exchange table ID</param>
        private static ExchangeTableInfo GetExchangeTableInfoFromDB(int exchangeTableId)
        {
            ExchangeTableInfo info = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = exchangeTableId;

            GeneralConnection cn = ConnectionHelper.GetConnection();

            DataSet ds = cn.ExecuteQuery("ecommerce.exchangetable.select", parameters);

            // Fill info members from dataset
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Only the first row of the result is used.
                info = new ExchangeTableInfo(ds.Tables[0].Rows[0]);
            }
            return info;
        }


        /// <summary>
        /// Returns the ExchangeTable with specified name.
        /// </summary>
        /// <param name="tableName">ExchangeTable name</param>
        private static ExchangeTableInfo GetExchangeTableInfoFromDB(string tableName)
        {
            ExchangeTableInfo info = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@TableName";
            parameters[0, 1] = tableName;

            GeneralConnection cn = ConnectionHelper.GetConnection();

            DataSet ds = cn.ExecuteQuery("ecommerce.exchangetable.selectByName", parameters);

            // Fill info members from dataset

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                info = new ExchangeTableInfo(ds.Tables[0].Rows[0]);
            }
            return info;
        }


        /// <summary>
        /// Sets specified exchangeTable info.
        /// </summary>
        /// <param name="exchangeTable">ExchangeTable info to set</param>
        public static void SetExchangeTableInfo(ExchangeTableInfo exchangeTable)
        {
            // Set exchangeTable
            if (exchangeTable != null)
            {
                // Ensure loaded data   
                LoadExtables();

                // Update or insert
                if (exchangeTable.ExchangeTableID > 0)
                {
                    // A positive ID means the record already exists. Zero or less means a new
                    // record is inserted.
                    exchangeTable.Update();
                }
                else
                {
                    exchangeTable.Insert();
                }
                                
                // Update hashtables
                extablesById.Update(exchangeTable.ExchangeTableID, exchangeTable);              

                // Update hash 
                extablesByName.Update(exchangeTable.ExchangeTableDisplayName, exchangeTable);
            }
            else
            {
                // A null argument throws here, while DeleteExchangeTableInfo ignores null.
                throw new Exception("[ExchangeTableInfoProvider.SetExchangeTableInfo]: No ExchangeTableInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified exchangeTable info.
        /// </summary>
        /// <param name="exchangeTableObj">ExchangeTable info object to delete</param>
        public static void DeleteExchangeTableInfo(ExchangeTableInfo exchangeTableObj)
        {
            if (exchangeTableObj != null)
            {
                // Ensure loaded data   
                LoadExtables();

                // Dependent rows are deleted before the table itself. If the table delete then
                // fails, those dependent rows are already gone.
                object[,] parameters = new object[1, 3];
                parameters[0, 0] = "@Id";
                parameters[0, 1] = exchangeTableObj.ExchangeTableID;
                GeneralConnection cn = ConnectionHelper.GetConnection();                
                cn.ExecuteQuery("ecommerce.exchangetable.DeleteDependencies", parameters);

                // Delete exchangeTable
                exchangeTableObj.Delete();

                // Update hashtables
                extablesById.Delete(exchangeTableObj.ExchangeTableID);                

                // Update hashtables                
                extablesByName.Delete(exchangeTableObj.ExchangeTableDisplayName);                
            }
        }


        /// <summary>
        /// Deletes specified exchangeTable info.
        /// </summary>
        /// <param name="exchangeTableId">ExchangeTable info object ID</param>
        public static void DeleteExchangeTableInfo(int exchangeTableId)
        {
            if (exchangeTableId <= 0)
            {
                return;
            }

            // Resolved through the CMS.Ecommerce provider. A missing table gives null, which the
            // overload above ignores.
            ExchangeTableInfo infoObj = CMS.CMSEcommerce.ExchangeTableInfoProvider.GetExchangeTableInfo(exchangeTableId);
            DeleteExchangeTableInfo(infoObj);
        }


        /// <summary>
        /// Get rates by Exchange Table
        /// </summary>        
        /// <param name="tableId">Exchange Table ID</param>
        public static DataSet GetRatesByTableID(int tableId)
        {
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = tableId;
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // The rates for the given table ID are returned without any change.
            return cn.ExecuteQuery("ecommerce.exchangetable.selectRates", parameters);
        }


        /// <summary>
        /// Sets the exchange rate.
        /// </summary>
        /// <param name="rateId">Exchange Rate Id</param>
        /// <param name="CurrencyId">Currency Id</param>
        /// <param name="rateValue">Rate Value</param>
        /// <param name="tableId">Exchange Table Id</param>
        public static void SetRateByRateId(int rateId, int CurrencyId, double rateValue, int tableId)
        {
            ExchangeRateInfo er = new ExchangeRateInfo();
            // An ID of 0 or less is expected to cause an insert in SetExchangeRateInfo. A positive
            // ID updates that rate.
            er.ExchagneRateID = rateId;
            er.ExchangeRateToCurrencyID = CurrencyId;
            er.ExchangeRateValue = rateValue;
            er.ExchangeTableID = tableId;

            ExchangeRateInfoProvider.SetExchangeRateInfo(er);
        }


        /// <summary>
        /// Deletes the Exchange Rate
        /// </summary>
        /// <param name="currencyId">Currency Id</param>
        /// <param name="tableId">Exchange Table Id</param>
        public static void DeleteRateByRateId(int currencyId, int tableId)
        {
            // Two parameter rows are used: the table ID and the currency ID. Rates are removed by
            // table and currency, not by rate ID.
            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@TableId";
            parameters[0, 1] = tableId;
            parameters[1, 0] = "@CurrId";
            parameters[1, 1] = currencyId;

            GeneralConnection cn = ConnectionHelper.GetConnection();

            cn.ExecuteQuery("ecommerce.exchangetable.DeleteRates", parameters);
        }


        /// <summary>
        /// Gets the ExchangeTableInfo that is valid for the current date and closest to the current date. If there is none, the last invalid one is returned.
        /// </summary>
        public static ExchangeTableInfo GetLastValidExchangeTableInfo()
        {
            ExchangeTableInfo tableInfo = null;

            // Prepare the parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@CurrentDate";
            // Local server time is used, not UTC.
            parameters[0, 1] = DateTime.Now;

            // Get the Connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            DataSet ds = cn.ExecuteQuery("ecommerce.exchangetable.SelectLastValid", parameters);

            // Get the table rates
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                tableInfo = new ExchangeTableInfo(ds.Tables[0].Rows[0]);
            }
            else
            {
                // The same parameter array, with the same @CurrentDate, is reused for the fallback
                // query.
                tableInfo = GetLastInvalidExchangeTableInfo(parameters);
            }

            return tableInfo;
        }


        /// <summary>
        /// Gets the ExchangeTableInfo that is closest to the current date. If there is more ExchangeTables with same date, the first is returned.
        /// </summary>
        /// <param name="parameters">Query parameters</param>
        private static ExchangeTableInfo GetLastInvalidExchangeTableInfo(object[,] parameters)
        {
            ExchangeTableInfo tableInfo = null;

            // Get the Connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            DataSet ds = cn.ExecuteQuery("ecommerce.exchangetable.SelectLastInvalid", parameters);

            // Get the table rates
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // If several tables share the closest date, the first row is the one returned.
                // Null means no exchange table exists at all.
                tableInfo = new ExchangeTableInfo(ds.Tables[0].Rows[0]);
            }

            // Return the Table Info or NULL
            return tableInfo;
        }


        /// <summary>
        /// Computes the value divided by the exchange rate
        /// </summary>
        /// <param name="value">Value to compute</param>
        /// <param name="exchangeRate">Exchange rate</param>
        public static Double ApplyExchangeRate(Double value, Double exchangeRate)
        {
            // A zero or negative rate would give a division by zero or a sign flip. Such a rate
            // leaves the value unchanged, so for example value 100 with rate 0 returns 100.
            if (exchangeRate <= 0)
            {
                return value;
            }

            // The value is divided by the rate, not multiplied. For example, 100 with rate 4 gives
            // 25.
            return (value / exchangeRate);
        }


        /// <summary>
        /// Returns the ExchangeTable list.
        /// </summary>
        public static DataSet GetExchangeTables()
        {
            return CMS.CMSEcommerce.ExchangeTableInfoProvider.GetExchangeTables(null, null);
        }


        /// <summary>
        /// Returns Exchange data records. 
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by</param>
        public static DataSet GetExchangeTables(string where, string orderBy)
        {
            // A topN of 0 and null columns are passed on to the query.
            return GetExchangeTables(where, orderBy, 0, null);
        }


        /// <summary>
        /// Returns the set of exchangeTables with given where condition.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by clause</param>
        /// <param name="topN">Select top N</param>
        /// <param name="columns">Columns</param>
        public static DataSet GetExchangeTables(string where, string orderBy, int topN, string columns)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.exchangetable.selectall", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Remove the ExchangeTable from the hashtable for specified text ( by id / name ). 
        /// </summary>
        /// <param name="dataText">Data text (ExchangeTable id / name)</param>
        public static void RemoveFromHash(string dataText)
        {
            // Remove ExchangeTable by id
            if (extablesById != null)
            {
                // Text that is not numeric maps to ID 0, and no exchange table has that ID.
                extablesById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }

            // Remove ExchangeTable by name
            if (extablesByName != null)
            {
                // The name entry is removed, so the next lookup by name goes to the database.
                extablesByName.Remove(dataText);
            }
        }


        /// <summary>
        /// Removes all data from the current table stored in memory
        /// </summary>
        public static void Clear(bool logTasks)
        {
            // Clearing shares the loading lock. The tables are rebuilt on the next access.
            SettingsHelper.ClearTables(tableLock, logTasks, extablesById, extablesByName);
        }
    }
}
