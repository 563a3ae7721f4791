using System;
using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// Currency provider: the members that its implementers (CustomCurrencyInfoProvider and SampleCurrencyInfoProvider) all have.
    /// </summary>
    public interface ICurrencyInfoProvider
    {
        /// <summary>
        /// Returns the CurrencyInfo structure for specified currency.
        /// </summary>
        object GetCurrencyInfo(int currencyId);

        /// <summary>
        /// Returns the CurrencyInfo structure for specified currency.
        /// </summary>
        object GetCurrencyInfo(string currencyName);

        /// <summary>
        /// Sets (updates or inserts) specified currency.
        /// </summary>
        void SetCurrencyInfo(object currency);

        /// <summary>
        /// Deletes specified currency.
        /// </summary>
        void DeleteCurrencyInfo(int currencyId);

        /// <summary>
        /// Returns all currencies.
        /// </summary>
        DataSet GetAllCurrencies();

        /// <summary>
        /// Gets the currencies with exchange rate.
        /// </summary>
        DataSet GetCurrenciesWithExchangeRate();

        /// <summary>
        /// Returns true if object has dependencies and cannot be deleted. Use this method before object deleting to check, if there are any dependencies
        /// </summary>
        bool CheckDependencies(int currencyId);

        /// <summary>
        /// Gets the main currency.
        /// </summary>
        object GetMainCurrency();

        /// <summary>
        /// Rounds the specified price according to the specified currency.
        /// </summary>
        double RoundTo(double price, int currencyId);

        /// <summary>
        /// Rounds the specified price according to the specified currency.
        /// </summary>
        double RoundTo(double price, object ciObj);

        /// <summary>
        /// Returns the price formatted with the currency.
        /// </summary>
        string GetFormatedPrice(double price, object ciObj);

        /// <summary>
        /// Returns the formatted value of the price.
        /// </summary>
        string GetFormatedValue(double price, object ciObj);

        /// <summary>
        /// Returns the last valid exchange rate of the currency, as given by CurrencyInfoProvider.
        /// </summary>
        double GetLastValidExchangeRate(int currencyId);

        /// <summary>
        /// Gets the currently valid exchange rate of the currency.
        /// </summary>
        double GetCurrentValidExchangeRate(int currencyId);

        /// <summary>
        /// Gets the exchange rate.
        /// </summary>
        double GetExchangeRate(int currencyId, DateTime time);

        /// <summary>
        /// Removes the main currency.
        /// </summary>
        void RemoveMainCurrency();
    }
}
