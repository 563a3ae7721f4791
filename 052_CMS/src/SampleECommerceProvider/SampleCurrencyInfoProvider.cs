/*
 * Reads and writes currency rows in COM_Currency, and reads exchange rates from
 * COM_CurrencyExchangeRate joined to COM_ExchangeTable, all through SqlHelperClass.ExecuteQuery.
 * Lookups build a CurrencyInfo from the first returned row, or return null when nothing matches.
 * Saving chooses UPDATE or INSERT by whether CurrencyID is positive, and writes a new identity
 * back into the object. Rounding and formatting use the currency's CurrencyRoundTo and
 * CurrencyFormatString fields; RoundTo by id loads the currency again through GetCurrencyInfo on
 * each call. Deleting by object, paged queries and value recalculation go to the built-in
 * CurrencyInfoProvider.
 */
using System;
using System.Data;

using CMS.GlobalHelper;
using CMS.CMSEcommerce;
using CMS.Ecommerce;
using CMS.IECommerce;
using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;


namespace CMS.SampleECommerceProvider
{
    /// <summary>
    /// Sample CurrencyInfoProvider class
    /// </summary>
    public class SampleCurrencyInfoProvider : ICurrencyInfoProvider
    {
        #region "Provider methods"

        public object GetCurrencyInfo(int currencyId)
        {
            // The integer id is joined into the SQL text directly. Only the first row of the
            // result is used.
            string query = "SELECT * FROM COM_Currency WHERE CurrencyID = " + currencyId;

            // Get the data
            DataSet ds = SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);

            // Fill initial data to currency
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                CurrencyInfo ci = new CurrencyInfo(ds.Tables[0].Rows[0]);
                return ci;
            }

            return null;
        }

        public object GetCurrencyInfo(string currencyName)
        {
            // Single quotes are doubled, so a name like ab'c is sent as 'ab''c'. A null
            // currencyName throws NullReferenceException at Replace.
            string query = "SELECT * FROM COM_Currency WHERE CurrencyName = '" + currencyName.Replace("'", "''") + "'";

            // Get the data
            DataSet ds = SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);

            // Fill initial data to currency
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                CurrencyInfo ci = new CurrencyInfo(ds.Tables[0].Rows[0]);
                return ci;
            }

            return null;
        }

        public void SetCurrencyInfo(object currency)
        {
            // A null argument is ignored and nothing is written.
            if (currency == null)
            {
                return;
            }

            // Get data class from parameter object
            CurrencyInfo ci = (CurrencyInfo)currency;

            // Prepare parameters
            object[,] parameters = new object[8, 3];
            // Each parameter row holds the name in column 0 and the value in column 1; column 2
            // stays null. One array serves both statements below, and @CurrencyID is filled even
            // though the INSERT text does not use it.
            parameters[0, 0] = "@CurrencyName";
            parameters[0, 1] = ci.CurrencyName;

            parameters[1, 0] = "@CurrencyDisplayName";
            parameters[1, 1] = ci.CurrencyDisplayName;

            parameters[2, 0] = "@CurrencyCode";
            parameters[2, 1] = ci.CurrencyCode;

            parameters[3, 0] = "@CurrencyRoundTo";
            parameters[3, 1] = ci.CurrencyRoundTo;

            parameters[4, 0] = "@CurrencyEnabled";
            parameters[4, 1] = ci.CurrencyEnabled;

            parameters[5, 0] = "@CurrencyFormatString";
            parameters[5, 1] = ci.CurrencyFormatString;

            parameters[6, 0] = "@CurrencyIsMain";
            parameters[6, 1] = ci.CurrencyIsMain;

            parameters[7, 0] = "@CurrencyID";
            parameters[7, 1] = ci.CurrencyID;
            
            // Save the data
            if (ci.CurrencyID > 0)
            {                
                // Update currency table
                string update = "UPDATE COM_Currency SET  [CurrencyName] = @CurrencyName, [CurrencyDisplayName] = @CurrencyDisplayName, [CurrencyCode] = @CurrencyCode, [CurrencyRoundTo] = @CurrencyRoundTo, [CurrencyEnabled] = @CurrencyEnabled, [CurrencyFormatString] = @CurrencyFormatString, [CurrencyIsMain] = @CurrencyIsMain WHERE [CurrencyID] = @CurrencyID";
                // The row is rewritten in full. A positive CurrencyID that matches no row updates
                // nothing, and the object keeps its id.
                SqlHelperClass.ExecuteQuery(update, parameters, QueryTypeEnum.SQLQuery);
            }
            else
            {
                // The trailing SELECT SCOPE_IDENTITY() runs in the same batch. It returns the
                // identity made by this INSERT as a one-row result named CurrencyID.
                string insert = "INSERT INTO COM_Currency ( [CurrencyName], [CurrencyDisplayName], [CurrencyCode], [CurrencyRoundTo], [CurrencyEnabled], [CurrencyFormatString], [CurrencyIsMain] ) VALUES (  @CurrencyName, @CurrencyDisplayName, @CurrencyCode, @CurrencyRoundTo, @CurrencyEnabled, @CurrencyFormatString, @CurrencyIsMain); SELECT SCOPE_IDENTITY() AS [CurrencyID]";

                // Add new item will return new ID
                DataSet ds = SqlHelperClass.ExecuteQuery(insert, parameters, QueryTypeEnum.SQLQuery);

                // Save new ID if possible
                if (!DataHelper.DataSourceIsEmpty(ds))
                {
                    // If the value cannot be read as an integer, the id falls back to 0. The
                    // object then still looks unsaved, so a later save would insert another row.
                    int id = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["CurrencyID"], 0);
                    ci.CurrencyID = id;
                }
            }
        }

        public void DeleteCurrencyInfo(object currency)
        {
            // Deleting by object goes to the built-in provider, while deleting by id below runs
            // its own DELETE statement.
            CurrencyInfoProvider.DeleteCurrencyInfo((CurrencyInfo)currency);
        }

        public void DeleteCurrencyInfo(int currencyId)
        {
            string query = "DELETE FROM COM_Currency WHERE CurrencyID = " + currencyId;

            SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);
        }

        public DataSet GetAllCurrencies()
        {
            string query = "SELECT * FROM COM_Currency";

            return SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);
        }

        public DataSet GetCurrencies(string where, string orderBy)
        {
            // Prepare queries
            string query = "SELECT * FROM COM_Currency";
            // Both where and orderBy are added to the SQL as written, and a null or empty value
            // drops its clause. For example, where "CurrencyEnabled = 1" and orderBy
            // "CurrencyName" give SELECT * FROM COM_Currency WHERE CurrencyEnabled = 1 ORDER BY
            // CurrencyName.
            if ((where != null) && (where != ""))
            {
                query += " WHERE " + where;
            }
            if ((orderBy != null) && (orderBy != ""))
            {
                query += " ORDER BY " + orderBy;
            }

            return SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);
        }

        public DataSet GetCurrencies(string where, string orderBy, int topN, string columns)
        {
            return CurrencyInfoProvider.GetCurrencies(where, orderBy, topN, columns);
        }

        public DataSet GetCurrenciesWithExchangeRate()
        {
            // Query params
            object[,] parameters = new object[1, 3];

            parameters[0, 0] = "@CurrentDate";
            parameters[0, 1] = DateTime.Now;
            // Returns the currencies that are the target of at least one rate in an exchange table
            // valid right now. Both bounds are inclusive, so a table valid until exactly this
            // moment still counts. The IN subquery lists a currency once even when several valid
            // tables hold a rate for it.
            String query = @"SELECT * FROM COM_Currency WHERE CurrencyID IN (SELECT ExchangeRateToCurrencyID FROM COM_CurrencyExchangeRate INNER JOIN COM_ExchangeTable ON COM_CurrencyExchangeRate.ExchangeTableID = COM_ExchangeTable.ExchangeTableID WHERE ( (ExchangeTableValidFrom <= @CurrentDate) AND (ExchangeTableValidTo >= @CurrentDate)) )";

            // Get the data
            return SqlHelperClass.ExecuteQuery(query, parameters, QueryTypeEnum.SQLQuery);
        }

        public bool CheckDependencies(int currencyId)
        {
            bool changeAllowed = false;
            
            return changeAllowed;
        }

        public object GetMainCurrency()
        {
            // The query has no ORDER BY, so if more than one row is flagged main, which one comes
            // back is not fixed.
            string query = "SELECT TOP 1 * FROM COM_Currency WHERE CurrencyIsMain = 1";

            // Get the data
            DataSet ds = SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);

            // Fill initial data to currency
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                CurrencyInfo ci = new CurrencyInfo(ds.Tables[0].Rows[0]);
                return ci;
            }

            // Return null when main currency not found
            return null;
        }

        public double RoundTo(double price, int currencyId)
        {
            double roundedPrice = price;
            
            // The currency is read from the database on every call. An id with no row leaves the
            // price unrounded.
            CurrencyInfo ci = (CurrencyInfo)this.GetCurrencyInfo(currencyId);
            if (ci != null)
            {
                // AwayFromZero rounds halves away from zero: with CurrencyRoundTo 0, 2.5 becomes 3
                // and -2.5 becomes -3, where the default banker's rounding would give 2 and -2.
                // Math.Round throws ArgumentOutOfRangeException for a digit count outside 0 to 15.
                roundedPrice = Math.Round(roundedPrice, ci.CurrencyRoundTo, MidpointRounding.AwayFromZero);
            }

            return roundedPrice;
        }

        public double RoundTo(double price, object ciObj)
        {
            double roundedPrice = price;

            // A null ciObj casts to null, and the price comes back unchanged. An object of another
            // type throws InvalidCastException.
            CurrencyInfo ci = (CurrencyInfo)ciObj;
            if (ci != null)
            {
                roundedPrice = Math.Round(roundedPrice, ci.CurrencyRoundTo, MidpointRounding.AwayFromZero);
            }

            return roundedPrice;
        }

        public string GetFormatedPrice(double price, object ciObj) {
            CurrencyInfo ci = (CurrencyInfo)ciObj;
            if (ci != null)
            {
                // The currency's format string places the price through a {0} item. For example,
                // "{0:F2}" turns 3.5 into "3.50" in a culture that uses a period as the decimal
                // separator.
                return String.Format(ci.CurrencyFormatString, price);
            }

            return Convert.ToString(price);
        }

        public string GetFormatedValue(double price, object ciObj)
        {
            // Only the presence of ciObj is checked; none of its fields are used. "{0:F}" prints
            // fixed-point with the current culture's default number of decimals. Without a
            // currency, the price goes through Convert.ToString unformatted.
            if (ciObj != null)
            {
                return String.Format("{0:F}", price);  
            }
            
            return Convert.ToString(price);
        }

        public double GetLastValidExchangeRate(int currencyId)
        {
            // Query params
            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@CurrencyID";
            parameters[0, 1] = currencyId;      
            parameters[1, 0] = "@CurrentDate";
            parameters[1, 1] = DateTime.Now;

            // 1 is kept when no row is found or its value cannot be read as a double.
            double rate = 1;

            // Both bounds are inclusive, and rows are sorted by ExchangeTableValidTo descending.
            // So among several valid tables, the one that stays valid longest supplies the rate.
            string query = @"SELECT TOP 1 * FROM COM_CurrencyExchangeRate INNER JOIN COM_ExchangeTable ON COM_CurrencyExchangeRate.ExchangeTableID = COM_ExchangeTable.ExchangeTableID WHERE ((ExchangeRateToCurrencyID = @CurrencyID) AND (ExchangeTableValidFrom <= @CurrentDate) AND (ExchangeTableValidTo >= @CurrentDate)) ORDER BY ExchangeTableValidTo DESC";
            DataSet ds = SqlHelperClass.ExecuteQuery(query, parameters, QueryTypeEnum.SQLQuery);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                rate = ValidationHelper.GetDouble(ds.Tables[0].Rows[0]["ExchangeRateValue"], 1);
            }

            return rate;
        }

        /// <summary>
        /// Calls GetExchangeRate with the current time, so its bounds are exclusive and its
        /// fallback is 0. GetLastValidExchangeRate, by contrast, uses inclusive bounds and falls
        /// back to 1.
        /// </summary>
        public double GetCurrentValidExchangeRate(int currencyId)
        {
            // Use the generic 'get by time method'
            return this.GetExchangeRate(currencyId, DateTime.Now);
        }
        
        public double GetExchangeRate(int currencyId, DateTime time)
        {
            // Prepare the query params
            object[,] queryParams = new object[2, 3];
            queryParams[0, 0] = "@ID";
            queryParams[0, 1] = currencyId;
            queryParams[1, 0] = "@Date";
            queryParams[1, 1] = time;

            // 0 is returned when no row matches or the value cannot be read.
            double rate = 0;

            // Get the exchange rate value of the exchange rate with the shortest interval that fits both the entered date and the target currency
            string query = "SELECT ExchangeRateValue " +
                "FROM COM_CurrencyExchangeRate " +
                "WHERE (ExchangeRateToCurrencyID = @ID) AND (ExchangeTableID = " +
                "(SELECT TOP 1 ExchangeTableID FROM COM_ExchangeTable WHERE (ExchangeTableValidFrom IS NOT NULL AND ExchangeTableValidTo IS NOT NULL)AND(@DATE > ExchangeTableValidFrom AND @DATE < ExchangeTableValidTo) " +
                "ORDER BY (ExchangeTableValidTo-ExchangeTableValidFrom)))";
            // The subquery keeps only tables with both bounds set, and the given time must lie
            // strictly between them, so a time equal to a bound does not match. Among these it
            // takes the shortest span. For example, if a year-long table and a month-long table
            // both cover the date, the month's table is chosen. The outer query then reads this
            // currency's rate from that table.
            DataSet ds = SqlHelperClass.ExecuteQuery(query, queryParams, QueryTypeEnum.SQLQuery);

            // Get the data
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                rate = ValidationHelper.GetDouble(ds.Tables[0].Rows[0]["ExchangeRateValue"], 0);
            }

            return rate;
        }

        public void RemoveMainCurrency()
        {
            // Clears the main flag on every currency row. GetMainCurrency returns null afterwards
            // until some row is flagged again.
            string query = "UPDATE COM_Currency SET CurrencyIsMain = 0";

            SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);
        }

        public void RecalculateValues(double rate, int round, bool updExchangeRates, bool updSKUs, bool updTaxes, bool updDiscountCoupons, bool updVolumeDiscounts, 
                                                              bool updCredit, bool updShippingOptions, bool updDocuments, bool updFreeShipping)
        {
            // All eleven arguments pass straight to the built-in provider in the same order.
            CurrencyInfoProvider.RecalculateValues(rate, round, updExchangeRates, updSKUs, updTaxes, updDiscountCoupons, updVolumeDiscounts,
                                                              updCredit, updShippingOptions, updDocuments, updFreeShipping);
        }
     
        #endregion
    }
}
