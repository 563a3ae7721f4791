using System.Data;

using CMS.Ecommerce;
using CMS.IECommerce;

namespace CMS.SampleECommerceProvider
{
	/// <summary>
	/// Exchange table info provider.
	/// </summary>
	public class SampleExchangeTableInfoProvider : IExchangeTableInfoProvider
	{
        /// <summary>
        /// Returns exchange table infos.
        /// </summary>
        /// <param name="exchangeTableId">ID</param>
        public object GetExchangeTableInfo(int exchangeTableId)
        {
            // Every member of this class delegates to the built-in exchange table provider, so
            // rate behaviour matches the default shop.
            return CMSEcommerce.ExchangeTableInfoProvider.GetExchangeTableInfo(exchangeTableId);
		}


        /// <summary>
        /// Returns exchange table info.
        /// </summary>
        /// <param name="tableName">Table name</param>
		public object GetExchangeTableInfo(string tableName)
        {
            return CMSEcommerce.ExchangeTableInfoProvider.GetExchangeTableInfo(tableName);
        }


        /// <summary>
        /// Sets new exchange table info.
        /// </summary>
        /// <param name="exchangeTable">Exchange table info</param>
		public void SetExchangeTableInfo(object exchangeTable)
        {
            // The argument must be an ExchangeTableInfo, otherwise the cast throws before anything
            // is saved.
            CMSEcommerce.ExchangeTableInfoProvider.SetExchangeTableInfo((ExchangeTableInfo)exchangeTable);
        }


        /// <summary>
        /// Deletes exchange table info.
        /// </summary>
        /// <param name="exchangeTable">Exchange table info</param>
		public void DeleteExchangeTableInfo(object exchangeTable)
        {
            // The same cast rule applies when deleting: only ExchangeTableInfo instances are
            // accepted.
            CMSEcommerce.ExchangeTableInfoProvider.DeleteExchangeTableInfo((ExchangeTableInfo)exchangeTable);
        }


        /// <summary>
        /// Deletes exchange table info.
        /// </summary>
        /// <param name="exchangeTableId">Exchange table info ID</param>
        public void DeleteExchangeTableInfo(int exchangeTableId)
        {
            CMSEcommerce.ExchangeTableInfoProvider.DeleteExchangeTableInfo(exchangeTableId);
        }


        /// <summary>
        /// Retrieves Exchange rates for currencies and exchange tables.
        /// </summary>
        /// <param name="tableId">Exchange table id</param>
        public DataSet GetRatesByTableID(int tableId)
        {
            return CMSEcommerce.ExchangeTableInfoProvider.GetRatesByTableID(tableId);
        }


        /// <summary>
        /// Updates currency rate. Creates new one if doesn't exist;
        /// </summary>
        /// <param name="rateId">Rate id to update</param>
        /// <param name="CurrencyId">currency id</param>
        /// <param name="rateValue">new rate</param>
        /// <param name="tableId">table id</param>
        public void SetRateByRateId(int rateId, int CurrencyId, double rateValue, int tableId)
        {
            // The rate is identified by rateId, but the currency and table IDs are passed along as
            // well, because the documented behaviour creates the rate when it does not exist yet.
            CMSEcommerce.ExchangeTableInfoProvider.SetRateByRateId(rateId, CurrencyId, rateValue, tableId);
        }


        /// <summary>
        /// Deletes currency rate.
        /// </summary>
        /// <param name="currencyId">Currency ID</param>
        /// <param name="tableId">Exchange table ID</param>
        public void DeleteRateByRateId(int currencyId, int tableId)
        {
            // Although the name says "by rate id", the rate is picked by the pair of currency ID
            // and table ID.
            CMSEcommerce.ExchangeTableInfoProvider.DeleteRateByRateId(currencyId, tableId);
        }


        /// <summary>
        /// Returns the latest exchange table.
        /// </summary>
        public object GetLastValidExchangeTableInfo()
        {
            // Which table counts as the latest valid one is decided by the built-in provider.
            return CMSEcommerce.ExchangeTableInfoProvider.GetLastValidExchangeTableInfo();
        }


        /// <summary>
        /// Calculate value according to exchange rate.
        /// </summary>
        /// <param name="value">The value to be recalculate</param>
        /// <param name="exchangeRate">Exchange rate</param>
        public double ApplyExchangeRate(double value, double exchangeRate)
        {
            // The conversion is left entirely to the built-in provider so prices are converted the
            // same way everywhere.
            return CMSEcommerce.ExchangeTableInfoProvider.ApplyExchangeRate(value, exchangeRate);
        }


        /// <summary>
        /// Returns all exchange tables, ordered by ValidFrom.
        /// </summary>
        public DataSet GetExchangeTables()
        {
            return CMSEcommerce.ExchangeTableInfoProvider.GetExchangeTables();
        }


        /// <summary>
        /// Returns all exchange tables, specified opionally by where and order by condition
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by parameter</param>
        public DataSet GetExchangeTables(string where, string orderBy)
        {
            return CMSEcommerce.ExchangeTableInfoProvider.GetExchangeTables(where, orderBy);
        }


        /// <summary>
        /// Returns all exchange tables, specified opionally by where and order by condition
        /// </summary>
        /// <param name="columns">List of needed columns</param>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by parameter</param>
        /// <param name="topN">Number of rows to be selected</param>
        public DataSet GetExchangeTables(string where, string orderBy, int topN, string columns)
        {
            // The parameter order here is where, orderBy, topN, columns, which differs from the
            // manufacturer and order item overloads (columns before topN), so check argument order
            // when calling.
            return CMSEcommerce.ExchangeTableInfoProvider.GetExchangeTables(where, orderBy, topN, columns);
        }
	}
}
