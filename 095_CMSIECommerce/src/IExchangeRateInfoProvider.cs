namespace CMS.IECommerce
{
    /// <summary>
    /// ExchangeRate provider: the members of SampleExchangeRateInfoProvider.
    /// </summary>
    public interface IExchangeRateInfoProvider
    {
        /// <summary>
        /// Returns Exchange rate info data
        /// </summary>
        object GetExchangeRateInfo(int exchangeRateId);

        /// <summary>
        /// Returns exchange rate info data for specified currency and exchange table
        /// </summary>
        object GetExchangeRateInfo(int currencyId, int exchangeTableId);

        /// <summary>
        /// Updates exchange rate info data
        /// </summary>
        void SetExchangeRateInfo(object exchangeRate);

        /// <summary>
        /// Deletes exchange rate info data
        /// </summary>
        void DeleteExchangeRateInfo(object exchangeRate);

        /// <summary>
        /// Deletes exchange rate info data
        /// </summary>
        void DeleteExchangeRateInfo(int exchangeRateId);
    }
}
