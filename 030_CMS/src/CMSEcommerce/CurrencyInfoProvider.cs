using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

using CMS.SettingsProvider;
using CMS.Ecommerce;
using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.SiteProvider;
using CMS.CMSHelper;
using CMS.IDataConnectionLibrary;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing CurrencyInfo management.
    /// </summary>
    public static class CurrencyInfoProvider
    {
        #region "Variables"

        private static CurrencyInfo mMainCurrency = null;
        private static bool mMainCurrencyLoaded = false;
        private static ProviderIntDictionary currencyById = null;
        private static ProviderStringDictionary currencyByName = null;
        private static object tableLock = new object();

        #endregion


        #region "Private methods"

        /// <summary>
        /// Loads the currencies.
        /// </summary>
        private static void LoadCurrencies()
        {
            // Cannot find the table in hashtable - refresh the needed hashtable
            if (SettingsHelper.LoadTables(currencyById, currencyByName))
            {
                // Lock the table for loading
                lock (tableLock)
                {
                    // Refresh the hashtable 
                    if (SettingsHelper.LoadTables(currencyById, currencyByName))
                    {
                        // New dictionaries are filled off to the side and only assigned to the
                        // static fields at the end, so readers never see a half-filled table while
                        // loading runs.
                        ProviderIntDictionary tmpCurrencyId = new ProviderIntDictionary("ecommerce.currency", "CurrencyID");
                        ProviderStringDictionary tmpCurrencyName = new ProviderStringDictionary("ecommerce.currency", "CurrencyName");

                        // Load dependencies
                        if (SettingsHelper.LoadHashTables("ecommerce.currency", LoadHashtableEnum.dependencies) != LoadHashtableEnum.nothing)
                        {
                            // Get all data
                            DataSet ds = GetAllCurrencies();

                            // Fill the tables
                            if (!DataHelper.DataSourceIsEmpty(ds))
                            {
                                // When dependencies are not to be loaded, the empty dictionaries
                                // are still published, so lookups then fall through to the
                                // database one item at a time.
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    CurrencyInfo curr = new CurrencyInfo(dr);

                                    // A duplicate ID or name in the result set keeps the last row
                                    // read.
                                    tmpCurrencyId[curr.CurrencyID] = curr;
                                    tmpCurrencyName[curr.CurrencyName] = curr;
                                }
                            }
                        }

                        // Save to objects
                        currencyById = tmpCurrencyId;
                        currencyByName = tmpCurrencyName;
                    }
                }
            }
        }

        #endregion


        #region "Public methods - Basic"

        /// <summary>
        /// Returns the CurrencyInfo structure for the specified CurrencyInfo.
        /// </summary>
        /// <param name="currencyId">Object ID</param>
        public static CurrencyInfo GetCurrencyInfo(int currencyId)
        {
            if (currencyId <= 0)
            {
                return null;
            }

            // The dictionaries are only built inside LoadCurrencies, so it must run before
            // currencyById is touched.
            LoadCurrencies();

            CurrencyInfo result = null;

            IInfoObject tmpResult;

            // test if the object is already in hashtable...
            if (currencyById.Contains(currencyId, out tmpResult))
            {
                result = (CurrencyInfo)tmpResult;
            }
            // ...if not found
            else
            {
                // A miss is stored even when the database returns null, so later lookups of an
                // unknown ID skip the query and return null from the cache.
                result = GetCurrencyInfoFromDB(currencyId);

                // reflect NULL value as well
                currencyById[currencyId] = result;
            }

            return result;
        }


        /// <summary>
        /// Returns the CurrencyInfo structure for the specified CurrencyInfo.
        /// </summary>
        /// <param name="currencyName">CurrencyInfo name</param>
        public static CurrencyInfo GetCurrencyInfo(string currencyName)
        {
            // Only null is rejected; an empty name still goes through the cache and the database
            // lookup.
            if (currencyName == null)
            {
                return null;
            }

            LoadCurrencies();

            CurrencyInfo result = null;

            IInfoObject tmpResult;

            // test if the object is already in hashtable...
            if (currencyByName.Contains(currencyName, out tmpResult))
            {
                result = (CurrencyInfo)tmpResult; ;
            }
            // ...if not found
            else
            {
                // The null result of a failed lookup is cached under the name, as in the ID
                // overload.
                result = GetCurrencyInfoFromDB(currencyName);

                // reflect NULL value as well
                currencyByName[currencyName] = result;
            }

            return result;
        }


        /// <summary>
        /// Gets currency from database
        /// </summary>
        /// <param name="currencyId">Currency ID</param>
        private static CurrencyInfo GetCurrencyInfoFromDB(int currencyId)
        {
            // prepare parameters 
            GeneralConnection connection = ConnectionHelper.GetConnection();
            CurrencyInfo result = null;
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = currencyId;

            DataSet ds = connection.ExecuteQuery("ecommerce.currency.select", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new CurrencyInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Gets currency from database
        /// </summary>
        /// <param name="currencyName">Currency name</param>
        private static CurrencyInfo GetCurrencyInfoFromDB(string currencyName)
        {
            // Prepare parameters 
            GeneralConnection connection = ConnectionHelper.GetConnection();
            CurrencyInfo result = null;
            object[,] whereParams = new object[1, 3];
            whereParams[0, 0] = "@CurrencyName";
            whereParams[0, 1] = currencyName;

            DataSet ds = connection.ExecuteQuery("ecommerce.currency.SelectByCurrencyName", whereParams);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new CurrencyInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Sets (updates or inserts) specified currency.
        /// </summary>
        /// <param name="currency">CurrencyInfo to be set</param>
        public static void SetCurrencyInfo(CurrencyInfo currency)
        {
            if (currency != null)
            {
                // Loading happens before Update or Insert so the dictionaries exist for the cache
                // update below.
                LoadCurrencies();

                if (currency.CurrencyID > 0)
                {
                    currency.Update();
                }
                else
                {
                    currency.Insert();
                }

                // if currency is main
                if (currency.CurrencyIsMain)
                {
                    // Only a currency saved as main replaces the cached main currency; saving the
                    // previous main currency with the flag cleared does not reset this field.
                    mMainCurrency = currency;
                }

                // reflect the changes in the DB
                currencyById.Update(currency.CurrencyID, currency);
                // Update runs after Insert so a new currency is cached under the ID assigned by
                // the insert.
                currencyByName.Update(currency.CurrencyName, currency);

                return;
            }
            throw new Exception("[CurrencyInfoProvider.SetCurrencyInfo]: No CurrencyInfo object set.");
        }


        /// <summary>
        /// Deletes specified currency.
        /// </summary>
        /// <param name="currencyObj">CurrencyInfo to be deleted</param>
        public static void DeleteCurrencyInfo(CurrencyInfo currencyObj)
        {
            if (currencyObj != null)
            {
                // Dependent records are removed in the database before the currency row itself is
                // deleted.
                object[,] parameters = new object[1, 3];
                parameters[0, 0] = "@Id";
                parameters[0, 1] = currencyObj.CurrencyID;

                GeneralConnection connection = ConnectionHelper.GetConnection();
                connection.ExecuteQuery("ecommerce.currency.RemoveDependencies", parameters);

                LoadCurrencies();

                currencyObj.Delete();

                // refelect the changes in DB
                currencyById.Delete(currencyObj.CurrencyID);
                currencyByName.Delete(currencyObj.CurrencyName);
            }
        }


        /// <summary>
        /// Deletes specified currency.
        /// </summary>
        /// <param name="currencyId">CurrencyInfo ID</param>
        public static void DeleteCurrencyInfo(int currencyId)
        {
            // IDs of zero or less are ignored without a lookup.
            if (currencyId <= 0)
            {
                return;
            }

            CurrencyInfo currencyObj = CMS.CMSEcommerce.CurrencyInfoProvider.GetCurrencyInfo(currencyId);
            DeleteCurrencyInfo(currencyObj);
        }


        /// <summary>
        /// Returns list of all currencies
        /// </summary>
        public static DataSet GetAllCurrencies()
        {
            // Prepare parameters 
            GeneralConnection connection = ConnectionHelper.GetConnection();

            return connection.ExecuteQuery("ecommerce.currency.selectall", null);
        }


        /// <summary>
        /// Returns DataSet with all currencies
        /// according to the specified parameters
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by expression</param>
        public static DataSet GetCurrencies(string where, string orderBy)
        {
            return GetCurrencies(where, orderBy, 0, null);
        }


        /// <summary>
        /// Returns DataSet with all currencies 
        /// according to the specified parameters
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by expression</param>
        /// <param name="topN">Select only top N results if number higher than 0</param>
        /// <param name="columns">List of columns to be selected</param>
        public static DataSet GetCurrencies(string where, string orderBy, int topN, string columns)
        {
            // Prepare parameters 
            GeneralConnection connection = ConnectionHelper.GetConnection();

            return connection.ExecuteQuery("ecommerce.currency.selectall", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Gets dataset of currencies with related computed exchange rate for current date, returns null if no exchange table exists
        /// </summary>
        public static DataSet GetCurrenciesWithExchangeRate()
        {
            ExchangeTableInfo eti = ExchangeTableInfoProvider.GetLastValidExchangeTableInfo();
            if (eti != null)
            {
                // prepare parameters
                object[,] parameters = new object[1, 3];
                parameters[0, 0] = "@tableId";
                parameters[0, 1] = eti.ExchangeTableID;

                GeneralConnection connection = ConnectionHelper.GetConnection();

                return connection.ExecuteQuery("ecommerce.currency.selectallWithExchangeRate", parameters);
            }

            return null;
        }


        /// <summary>
        /// Returns true when the dependency query returns any row for the currency; the rows
        /// themselves are not examined.
        /// </summary>
        public static bool CheckDependencies(int currencyId)
        {
            bool result = false;

            // Prepare parameters 
            GeneralConnection connection = ConnectionHelper.GetConnection();
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = currencyId;

            // get dependent objects
            DataSet ds = connection.ExecuteQuery("ecommerce.currency.CheckDependencies", parameters);

            // if currency has some dependencies
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }

            return result;
        }


        /// <summary>
        /// Gets main currency
        /// </summary>
        public static CurrencyInfo GetMainCurrency()
        {
            // The flag is set even when no main currency exists, so a null result is cached too
            // and later calls skip the query until Clear resets it.
            if (!mMainCurrencyLoaded)
            {
                // get connection
                GeneralConnection connection = ConnectionHelper.GetConnection();

                // get main currency
                DataSet ds = connection.ExecuteQuery("ecommerce.currency.SelectMainCurrency", null);

                // test if a ds returned some data
                if (!DataHelper.DataSourceIsEmpty(ds))
                {
                    // there can be only one main currency
                    mMainCurrency = new CurrencyInfo(ds.Tables[0].Rows[0]);
                }

                mMainCurrencyLoaded = true;
            }

            return mMainCurrency;
        }

        #endregion


        #region "Public methods - shortcuts to display rounded and formated price according to the current settings"

        /// <summary>
        /// Returns price rounded according to the currency settings,
        /// if currency not available, returns the price unchanged
        /// </summary>
        /// <param name="price">Price to round</param>
        /// <param name="currencyId">CurrencyInfo id to take settings from</param>
        public static double RoundTo(double price, int currencyId)
        {
            double result = price;

            // Get desired currency info
            CurrencyInfo ciObj = CMS.CMSEcommerce.CurrencyInfoProvider.GetCurrencyInfo(currencyId);

            // Test if set successfully
            if (ciObj != null)
            {
                // AwayFromZero rounds midpoints up in magnitude, for example 2.345 at 2 decimals
                // gives 2.35 and -2.345 gives -2.35, instead of the banker's rounding Math.Round
                // uses by default.
                result = Math.Round(result, ciObj.CurrencyRoundTo, MidpointRounding.AwayFromZero);
            }

            return result;
        }


        /// <summary>
        /// Returns price rounded according to the currency settings,
        /// if currency not available, returns the price unchanged
        /// </summary>
        /// <param name="price">Price to round</param>
        /// <param name="ciObj">CurrencyInfo object to take settings from</param>
        public static double RoundTo(double price, CurrencyInfo ciObj)
        {
            double result = price;

            // Test if set successfully
            if (ciObj != null)
            {
                result = Math.Round(result, ciObj.CurrencyRoundTo, MidpointRounding.AwayFromZero);
            }
            return result;
        }


        /// <summary>
        /// Returns price formated according to the currency settings,
        /// if currency not available, uses simple formatting
        /// </summary>
        /// <param name="price">Price to format with regional settings, used for displaing after customer</param>
        /// <param name="ciObj">Currency info to be used to format</param>
        public static string GetUserFormattedPrice(double price, CurrencyInfo ciObj)
        {
            // Test if set successfully
            if (ciObj != null)
            {
                // The format string is applied with the current culture; unlike GetFormatedPrice,
                // an empty format string is not replaced with the plain conversion here.
                return string.Format(ciObj.CurrencyFormatString, price);
            }
            return Convert.ToString(price);
        }


        /// <summary>
        /// Formats price according to regional settings, ignores custom customer format
        /// </summary>
        /// <param name="price">Price to format with regional settings</param>
        /// <param name="ciObj">Currency info to use</param>
        public static string GetFormatedPrice(double price, CurrencyInfo ciObj)
        {
            // Test if set successfully
            if ((ciObj != null) && (!String.IsNullOrEmpty(ciObj.CurrencyFormatString)))
            {
                return string.Format(ciObj.CurrencyFormatString, price);
            }
            return Convert.ToString(price);
        }


        /// <summary>
        /// Formats price to basic numeric format "0.00"
        /// </summary>
        /// <param name="price">Price to format</param>
        public static string GetFormatedValue(double price, CurrencyInfo ciObj)
        {
            // Test if set successfully
            if (ciObj != null)
            {
                // A set currency only decides whether the fixed two-decimal format is used; its
                // own settings are not read. For example 3.5 becomes "3.50".
                string format = "{0:0.00}";
                return string.Format(format, price);
            }
            return Convert.ToString(price);
        }

        #endregion


        #region "Public methods - exchange rates"

        /// <summary>
        /// Gets last valid rate of the defined currency
        /// </summary>
        /// <param name="currencyId">Currency id</param>
        public static double GetLastValidExchangeRate(int currencyId)
        {
            // Rate 1 is the fallback when no valid or invalid rate row is found, or the stored
            // value cannot be read as a number.
            double result = 1;

            GeneralConnection connection = ConnectionHelper.GetConnection();
            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@CurrencyID";
            parameters[0, 1] = currencyId;
            parameters[1, 0] = "@CurrentDate";
            parameters[1, 1] = DateTime.Now;

            DataSet ds = connection.ExecuteQuery("ecommerce.currency.selectlastvalidrate", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = ValidationHelper.GetDouble(ds.Tables[0].Rows[0]["ExchangeRateValue"], 1);
            }
            else
            {
                // The same parameter array is passed on, so the invalid-rate query receives the
                // same currency ID and current date.
                result = GetLastInvalidExchangeRate(parameters);
            }
            return result;
        }


        /// <summary>
        /// Gets most close valid to currentDate, incorrect XR
        /// </summary>
        /// <param name="parameters">Data provider parameters</param>
        private static double GetLastInvalidExchangeRate(object[,] parameters)
        {
            double result = 1;

            GeneralConnection connection = ConnectionHelper.GetConnection();

            DataSet ds = connection.ExecuteQuery("ecommerce.currency.selectlastinvalidrate", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = ValidationHelper.GetDouble(ds.Tables[0].Rows[0]["ExchangeRateValue"], 1);
            }

            return result;
        }


        /// <summary>
        /// Gets current exhange rate of the defined current
        /// </summary>
        /// <param name="currencyId">Currency id</param>
        public static double GetCurrentValidExchangeRate(int currencyId)
        {
            return CMS.CMSEcommerce.CurrencyInfoProvider.GetExchangeRate(currencyId, DateTime.Now);
        }
        

        /// <summary>
        /// Gets exchange rate for current time
        /// </summary>
        /// <param name="currencyId">Currency id</param>
        /// <param name="time">DateTime for which exchange rate should be retrieved</param>
        public static double GetExchangeRate(int currencyId, DateTime time)
        {
            // Prepare parameters
            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = currencyId;
            parameters[1, 0] = "@Date";
            parameters[1, 1] = time;

            double result = 1;

            // for given time
            GeneralConnection connection = ConnectionHelper.GetConnection();
            DataSet ds = connection.ExecuteQuery("ecommerce.currency.selectactualvalidrate", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Here an unreadable value yields 0, while a missing row still yields 1, which
                // differs from the fallback of 1 used by the last-valid lookup.
                result = ValidationHelper.GetDouble(ds.Tables[0].Rows[0]["ExchangeRateValue"], 0);
            }

            return result;
        }

        #endregion


        #region "Other public methods"

        /// <summary>
        /// Remove main currency from each currency
        /// </summary>
        public static void RemoveMainCurrency()
        {
            // The cached main currency is first cleared through SetCurrencyInfo so its dictionary
            // entries reflect the change, then the query clears the flag on every currency in the
            // database.
            CurrencyInfo curr = GetMainCurrency();
            if (curr != null)
            {
                curr.CurrencyIsMain = false;
                SetCurrencyInfo(curr);
            }

            GeneralConnection connection = ConnectionHelper.GetConnection();
            connection.ExecuteQuery("ecommerce.currency.removemaincurrency", null);
        }

        /// <summary>
        /// Removes the data with specified identificator from cache.
        /// </summary>
        /// <param name="dataText">Text that identifies the cached item.</param>
        public static void RemoveFromHash(string dataText)
        {
            // get the key - ID
            if (currencyById != null)
            {
                // A name that is not numeric maps to key 0, and the same text is also tried as a
                // name, so one call covers both dictionaries.
                currencyById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }

            // get the key - name
            if (currencyByName != null)
            {
                currencyByName.Remove(dataText);
            }
        }

        /// <summary>
        /// Clears hashtables.
        /// </summary>
        public static void Clear(bool logTasks)
        {
            // Lock the table for loading
            lock (tableLock)
            {
                if (currencyById != null)
                {
                    currencyById.Clear(logTasks);
                }

                if (currencyByName != null)
                {
                    currencyByName.Clear(logTasks);
                }

                // Resetting the loaded flag makes the next GetMainCurrency query the database
                // again.
                mMainCurrency = null;
                mMainCurrencyLoaded = false;
            }
        }

        /// <summary>
        /// Recalculates all prices in the cms system.
        /// </summary>
        /// <param name="rate">Recalculation rate.</param>
        /// <param name="round">Number of decimal numbers to round.</param>
        /// <param name="updExchangeRates">If true, also updates exhange rates for current currency.</param>
        /// <param name="updSKUs">If true, also updates SKUs.</param>
        /// <param name="updTaxes">If true, also updates taxes.</param>
        /// <param name="updDiscountCoupons">If true, also updates discount coupons.</param>
        /// <param name="updVolumeDiscounts">If true, also updates volume discounts.</param>
        /// <param name="updCredit">If true, also updates temprorary credits of all customers.</param>
        /// <param name="updShippingOptions">If true, also updates shipping options.</param>
        /// <param name="updDocuments">If true, also updates product prices in web pages.</param>
        /// <param name="updFreeShipping">If true, also updates free shipping info.</param>
        public static void RecalculateValues(double rate, int round, bool updExchangeRates, bool updSKUs, bool updTaxes, bool updDiscountCoupons, bool updVolumeDiscounts, bool updCredit, bool updShippingOptions, bool updDocuments, bool updFreeShipping)
        {
            string par;

            // A rate of exactly 1 changes no stored value, so only the caches are cleared and an
            // all-false cleanup task is sent to the farm.
            if (rate != 1)
            {
                // Every flag is passed to one stored query, which performs the selected
                // recalculations; page columns are handled separately below.
                object[,] parameters = new object[10, 3];
                parameters[0, 0] = "@rate";
                parameters[0, 1] = rate;
                parameters[1, 0] = "@updateCurrencyExchangeRate";
                parameters[1, 1] = updExchangeRates;
                parameters[2, 0] = "@updateSKU";
                parameters[2, 1] = updSKUs;
                parameters[3, 0] = "@updateTaxClass";
                parameters[3, 1] = updTaxes;
                parameters[4, 0] = "@updateDiscountCoupon";
                parameters[4, 1] = updDiscountCoupons;
                parameters[5, 0] = "@updateVolumeDiscount";
                parameters[5, 1] = updVolumeDiscounts;
                parameters[6, 0] = "@updateCustomerCreditHistory";
                parameters[6, 1] = updCredit;
                parameters[7, 0] = "@updateShippingOption";
                parameters[7, 1] = updShippingOptions;
                parameters[8, 0] = "@updateFreeShipping";
                parameters[8, 1] = updFreeShipping;
                parameters[9, 0] = "@round";
                parameters[9, 1] = round;
                GeneralConnection connection = ConnectionHelper.GetConnection();
                connection.ExecuteQuery("ecommerce.currency.recalculatevalues", parameters);

                if (updDocuments)
                {
                    // Update products in web pages
                    char[] spliters = { ',', ';' };
                    DataSet dsSKU = DataClassInfoProvider.GetAllDataClass();

                    // If there are any classes
                    if (!DataHelper.DataSourceIsEmpty(dsSKU))
                    {
                        // Go through the DC's
                        foreach (DataRow drSKU in dsSKU.Tables[0].Rows)
                        {
                            String colName = "";

                            // Get product fields
                            String[] fields = drSKU["ClassSKUMappings"].ToString().Split(spliters);

                            // Try to get column name
                            for (int i = 0; i < fields.Length; i++)
                            {
                                // ClassSKUMappings is split on ',' and ';' and the entry just
                                // before "skuprice" is taken as the page column, for example
                                // "DocPrice;SKUPrice" gives DocPrice. A match at the first
                                // position is skipped because nothing precedes it.
                                if (fields[i].ToLower() == "skuprice")
                                {
                                    if (i > 0)
                                    {
                                        colName = fields[i - 1];
                                        break;
                                    }
                                }
                            }

                            // If column found
                            if (colName != "")
                            {
                                // Closing brackets are doubled so the column name stays inside one
                                // bracketed SQL identifier.
                                string safeColName = "[" + colName.Replace("]", "]]") + "]";
                                // The invariant culture keeps a dot as the decimal separator, for
                                // example 0.5 stays "0.5" and not "0,5", so the SQL text parses on
                                // any server culture.
                                string query = "UPDATE " + drSKU["ClassTableName"] + " SET " + safeColName + " = " + safeColName + " * " + rate.ToString(CultureInfo.InvariantCulture);
                                connection.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery, false);
                            }
                        }
                    }
                }

                // Clear hashtables
                RecalculateValuesCleanup(updExchangeRates, updSKUs, updTaxes, updDiscountCoupons, updVolumeDiscounts, updShippingOptions, updFreeShipping);

                // The flag order here must match the parameter order of RecalculateValuesCleanup,
                // because the task string is read back by position on other servers.
                par = CreateParameters(updExchangeRates, updSKUs, updTaxes, updDiscountCoupons, updVolumeDiscounts, updShippingOptions, updFreeShipping);

                // Clear hashtables
                WebSyncHelperClass.CreateTask(WebFarmTaskTypeEnum.Reload, "RecalculateValuesCleanup", par, null);
            }
            else
            {
                Clear(true);

                par = "F;F;F;F;F;F;F";

                // Clear hashtables
                WebSyncHelperClass.CreateTask(WebFarmTaskTypeEnum.Reload, "RecalculateValuesCleanup", par, null);
            }
        }


        /// <summary>
        /// Creates string list from booleans for settings creation.
        /// </summary>
        /// <param name="list">Boolean values</param>
        private static string CreateParameters(params bool[] list)
        {
            string result = "";
            foreach (bool par in list)
            {
                // Each flag becomes "T" or "F", joined by ';'. For example true, false, true gives
                // "T;F;T".
                result += ";" + (par == false ? "F" : "T");
            }
            if (result != "")
            {
                result = result.Substring(1);
            }

            return result;
        }


        /// <summary>
        /// Clears the hashtables affected by the values recalculation.
        /// </summary>
        /// <param name="updExchangeRates">If true, clears exchange rates</param>
        /// <param name="updSKUs">If true, clears SKUs</param>
        /// <param name="updTaxes">If true, clears taxes</param>
        /// <param name="updDiscountCoupons">If true, clears discount coupons</param>
        /// <param name="updVolumeDiscounts">If true, clears volume discounts</param>
        /// <param name="updShippingOptions">If true, clears shipping options</param>
        /// <param name="updFreeShipping">If true, clears sites</param>
        public static void RecalculateValuesCleanup(bool updExchangeRates, bool updSKUs, bool updTaxes, bool updDiscountCoupons, bool updVolumeDiscounts, bool updShippingOptions, bool updFreeShipping)
        {
            // The currency caches are always cleared, because recalculated exchange rates and
            // values are held in cached currency objects.
            Clear(true);
            if (updFreeShipping)
            {
                // The free-shipping flag clears the site cache, since the recalculated
                // free-shipping values are stored on sites.
                SiteInfoProvider.Clear(true);
            }
            if (updExchangeRates)
            {
                ExchangeRateInfoProvider.Clear(true);
            }
            if (updSKUs)
            {
                SKUInfoProvider.Clear(true);
            }
            if (updTaxes)
            {
                TaxClassInfoProvider.Clear(true);
            }
            if (updDiscountCoupons)
            {
                DiscountCouponInfoProvider.Clear(true);
            }
            if (updShippingOptions)
            {
                ShippingOptionInfoProvider.Clear(true);
            }
            if (updVolumeDiscounts)
            {
                VolumeDiscountInfoProvider.Clear(true);
            }
        }

        #endregion
    }
}
