/*
 * Routes IExchangeTableInfoProvider calls to the static ExchangeTableInfoProvider. Tables are read
 * by id or name and are saved after a cast to CMS.Ecommerce.ExchangeTableInfo. Currency rates are
 * read per table as a DataSet and written one rate at a time by id.
 */
using System.Data;

using CMS.IECommerce;
using CMS.CMSEcommerce;

namespace CMS.CustomECommerceProvider
{
    public class CustomExchangeTableInfoProvider : IExchangeTableInfoProvider
    {
        public object GetExchangeTableInfo(int exchangeTableId)
        {
            return ExchangeTableInfoProvider.GetExchangeTableInfo(exchangeTableId);
        }

        public object GetExchangeTableInfo(string tableName)
        {
            return ExchangeTableInfoProvider.GetExchangeTableInfo(tableName);
        }

        public void SetExchangeTableInfo(object exchangeTable)
        {
            ExchangeTableInfoProvider.SetExchangeTableInfo(
                (CMS.Ecommerce.ExchangeTableInfo)exchangeTable);
        }

        public void DeleteExchangeTableInfo(int exchangeTableId)
        {
            ExchangeTableInfoProvider.DeleteExchangeTableInfo(exchangeTableId);
        }

        public DataSet GetRatesByTableID(int tableId)
        {
            return ExchangeTableInfoProvider.GetRatesByTableID(tableId);
        }

        /// <summary>
        /// Arguments are forwarded in the same order: rate id, currency id, rate value, table id.
        /// Swapping the two int arguments for currency and table would still compile but would
        /// target the wrong currency or table.
        /// </summary>
        public void SetRateByRateId(int rateId, int CurrencyId,
                                    double rateValue, int tableId)
        {
            ExchangeTableInfoProvider.SetRateByRateId(rateId, CurrencyId, rateValue, tableId);
        }

        public object GetLastValidExchangeTableInfo()
        {
            return ExchangeTableInfoProvider.GetLastValidExchangeTableInfo();
        }

        /// <summary>
        /// The arithmetic that combines value and exchangeRate is done entirely by
        /// ExchangeTableInfoProvider.ApplyExchangeRate.
        /// </summary>
        public double ApplyExchangeRate(double value, double exchangeRate)
        {
            return ExchangeTableInfoProvider.ApplyExchangeRate(value, exchangeRate);
        }

        public DataSet GetExchangeTables()
        {
            return ExchangeTableInfoProvider.GetExchangeTables();
        }

        public DataSet GetExchangeTables(string where, string orderBy)
        {
            return ExchangeTableInfoProvider.GetExchangeTables(where, orderBy);
        }
    }
}
