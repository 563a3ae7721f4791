using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// ExchangeTable provider: the members that its implementers (CustomExchangeTableInfoProvider and SampleExchangeTableInfoProvider) all have.
    /// </summary>
    public interface IExchangeTableInfoProvider
    {
        /// <summary>
        /// Returns exchange table infos.
        /// </summary>
        object GetExchangeTableInfo(int exchangeTableId);

        /// <summary>
        /// Returns exchange table info.
        /// </summary>
        object GetExchangeTableInfo(string tableName);

        /// <summary>
        /// Sets new exchange table info.
        /// </summary>
        void SetExchangeTableInfo(object exchangeTable);

        /// <summary>
        /// Deletes exchange table info.
        /// </summary>
        void DeleteExchangeTableInfo(int exchangeTableId);

        /// <summary>
        /// Retrieves Exchange rates for currencies and exchange tables.
        /// </summary>
        DataSet GetRatesByTableID(int tableId);

        /// <summary>
        /// Updates currency rate. Creates new one if doesn't exist;
        /// </summary>
        void SetRateByRateId(int rateId, int CurrencyId, double rateValue, int tableId);

        /// <summary>
        /// Returns the latest exchange table.
        /// </summary>
        object GetLastValidExchangeTableInfo();

        /// <summary>
        /// Calculate value according to exchange rate.
        /// </summary>
        double ApplyExchangeRate(double value, double exchangeRate);

        /// <summary>
        /// Returns all exchange tables, ordered by ValidFrom.
        /// </summary>
        DataSet GetExchangeTables();

        /// <summary>
        /// Returns all exchange tables, specified opionally by where and order by condition
        /// </summary>
        DataSet GetExchangeTables(string where, string orderBy);
    }
}
