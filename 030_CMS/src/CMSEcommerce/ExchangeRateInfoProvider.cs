using System;
using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.Ecommerce;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class for handling ExchangeRate management.
    /// </summary>
    public static class ExchangeRateInfoProvider
    {
        #region "Private variables"

        /// <summary>
        /// A cache of exchange rates keyed by ID. It is null until the first load, and there is no
        /// lookup by name.
        /// </summary>
        private static ProviderIntDictionary exratesById = null;

        /// <summary>
        /// Locker for ExchangeRate.
        /// </summary>
        private static object tableLock = new object();

        #endregion

        #region "Table usage"

        /// <summary>
        /// Loads the table.
        /// </summary>
        private static void LoadExrates()
        {
            // Load provider objects dictionary
            if (SettingsHelper.LoadTables(exratesById))
            {
                // Double check
                lock (tableLock)
                {
                    // Checked a second time under the lock so that only one thread builds the
                    // table.
                    if (SettingsHelper.LoadTables(exratesById))
                    {
                        // The key column is spelled "ExchagneRateID", which matches the property
                        // used below.
                        ProviderIntDictionary newExratesById = new ProviderIntDictionary("ecommerce.exchangerate", "ExchagneRateID");

                        // With preloading off, an empty table is published and later filled on
                        // misses.
                        if (SettingsHelper.LoadHashTables("ecommerce.exchangerate", LoadHashtableEnum.None) != LoadHashtableEnum.None)
                        {
                            // Get the data
                            GeneralConnection cn = ConnectionHelper.GetConnection();
                            DataSet ds = cn.ExecuteQuery("ecommerce.exchangerate.selectall", null, null);

                            if (!DataHelper.DataSourceIsEmpty(ds))
                            {
                                // Add objects to lookup tables
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    ExchangeRateInfo exchange = new ExchangeRateInfo(dr);
                                    // Rows are keyed by ID, so a duplicate ID overwrites the
                                    // earlier entry.
                                    newExratesById[exchange.ExchagneRateID] = exchange;
                                }
                            }
                        }
                        // Save lookup tables to memory
                        exratesById = newExratesById;
                    }
                }
            }
        }


        /// <summary>
        /// Returns ExchangeRateInfo structure for specified exchange rate.
        /// </summary>
        /// <param name="exchangeRateId">Exchange rate ID</param>
        public static ExchangeRateInfo GetExchangeRateInfo(int exchangeRateId)
        {
            // Do not process
            if (exchangeRateId <= 0)
            {
                // IDs of zero or below return null without touching the cache.
                return null;
            }

            // Load hash if neccessary
            LoadExrates();

            ExchangeRateInfo er = null;
            IInfoObject nObj = null;

            // Try to get data from cache, otherwise load from DB
            if (exratesById.Contains(exchangeRateId, out nObj))
            {
                er = (ExchangeRateInfo)nObj;
            }
            else
            {
                // A miss stores null too, so an ID that is missing is remembered as missing.
                er = GetExchangeRateInfoFromDB(exchangeRateId);

                // Save to cache
                exratesById[exchangeRateId] = er;
            }

            return er;
        }


        /// <summary>
        /// Returns ExchangeRateInfo structure for specified exchange rate.
        /// </summary>
        /// <param name="exchangeRateId">Exchange rate ID</param>
        private static ExchangeRateInfo GetExchangeRateInfoFromDB(int exchangeRateId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            ExchangeRateInfo exchange = null;
            object[,] param = new object[1, 3];
            param[0, 0] = "@Id";
            param[0, 1] = exchangeRateId;

            // Get data from DB
            DataSet ds = cn.ExecuteQuery("ecommerce.exchangerate.select", param);

            // Fill the data structure
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                exchange = new ExchangeRateInfo(ds.Tables[0].Rows[0]);
            }

            return exchange;
        }


        ///<summary>
        /// Returns ExchangeRateInfo structure for specified exchange rate.
        /// </summary>
        /// <param name="currencyId">Currency ID</param>
        /// <param name="exchangeTableId">Exchange table ID</param>
        public static ExchangeRateInfo GetExchangeRateInfo(int currencyId, int exchangeTableId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            ExchangeRateInfo exchange = null;
            // This lookup bypasses the cache and reads the database on every call. The integer IDs
            // are joined into the condition, and if several rates match, the first row is used.
            DataSet ds = cn.ExecuteQuery("ecommerce.exchangerate.selectall", null, "ExchangeRateToCurrencyID=" + currencyId + " AND ExchangeTableID=" + exchangeTableId);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                exchange = new ExchangeRateInfo(ds.Tables[0].Rows[0]);
            }

            return exchange;
        }


        /// <summary>
        /// Sets (updates or inserts) specified exchange rate.
        /// </summary>
        /// <param name="exchangeRate">Exchange rate to set</param>
        public static void SetExchangeRateInfo(ExchangeRateInfo exchangeRate)
        {
            if (exchangeRate != null)
            {
                // Ensure hash
                LoadExrates();

                // Update existing
                if (exchangeRate.ExchagneRateID > 0)
                {
                    // Whether to update or insert is decided by the sign of the ID, as for tax
                    // classes.
                    exchangeRate.Update();
                }
                // Add new record
                else
                {
                    exchangeRate.Insert();
                }

                // Update the hashtable
                exratesById.Update(exchangeRate.ExchagneRateID, exchangeRate);
            }
            else
            {
                throw new Exception("[ExchangeRateInfoProvider.SetExchangeRateInfo]: No ExchangeRateInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified exchange rate.
        /// </summary>
        /// <param name="exchangeRateObj">Exchange rate object</param>
        public static void DeleteExchangeRateInfo(ExchangeRateInfo exchangeRateObj)
        {
            if (exchangeRateObj != null)
            {
                // The table is loaded first so that the entry can be removed from it after the
                // delete.
                LoadExrates();

                // Delete from database
                exchangeRateObj.Delete();

                // Update hashtable
                exratesById.Delete(exchangeRateObj.ExchagneRateID);
            }
        }


        /// <summary>
        /// Deletes specified exchange rate.
        /// </summary>
        /// <param name="exchangeRateId">Exchange rate ID</param>
        public static void DeleteExchangeRateInfo(int exchangeRateId)
        {
            // An ID of zero or below gives null, which the overload then ignores, so nothing is
            // deleted.
            ExchangeRateInfo er = CMS.CMSEcommerce.ExchangeRateInfoProvider.GetExchangeRateInfo(exchangeRateId);
            DeleteExchangeRateInfo(er);
        }

        #endregion


        /// <summary>
        /// Removes the specified data from the hashtable.
        /// </summary>
        /// <param name="dataText">Data - ID, name or code to remove</param>
        public static void RemoveFromHash(string dataText)
        {
            if (exratesById != null)
            {
                // Text that is not a number turns into 0 and removes nothing useful.
                exratesById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }
        }


        /// <summary>
        /// Clears the hashtable.
        /// </summary>
        /// <param name="logTasks">If true, the clear action is logged as staging task for staging</param>
        public static void Clear(bool logTasks)
        {
            // The table is cleared under the same lock that is used when loading.
            SettingsHelper.ClearTables(tableLock, logTasks, exratesById);
        }
    }
}
