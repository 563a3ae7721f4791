using System;
using System.Data;

using CMS.Ecommerce;
using CMS.CMSEcommerce;
using CMS.IECommerce;

namespace CMS.CustomECommerceProvider
{
	/// <summary>
	/// Provides methods for working with Currency object.
	/// </summary>
	public class CustomCurrencyInfoProvider : ICurrencyInfoProvider
	{
		#region "ICurrencyInfoProvider Members"

        /// <summary>
        /// Returns the CurrencyInfo structure for specified currency.
        /// </summary>
        /// <param name="currencyId">Currency ID</param>
        public object GetCurrencyInfo(int currencyId)
        {            
            // Every member of this class delegates to CurrencyInfoProvider with no added state or
            // checks.
            return CurrencyInfoProvider.GetCurrencyInfo(currencyId);
        }


        /// <summary>
        /// Returns the CurrencyInfo structure for specified currency.
        /// </summary>
        /// <param name="currencyName">Currency name</param>
        public object GetCurrencyInfo(string currencyName)
        {            
            return CurrencyInfoProvider.GetCurrencyInfo(currencyName);
        }


        /// <summary>
        /// Sets (updates or inserts) specified currency.
        /// </summary>
        /// <param name="currency">Currency to set</param>
        public void SetCurrencyInfo(object currency)
        {
            // Only a CurrencyInfo or null passes this cast; other types throw
            // InvalidCastException.
            CurrencyInfoProvider.SetCurrencyInfo((CurrencyInfo)currency);
        }


        /// <summary>
        /// Deletes specified currency.
        /// </summary>
        /// <param name="currencyId">Currency id</param>
        public void DeleteCurrencyInfo(int currencyId)
        {
            // No dependency check happens here; call CheckDependencies before deleting.
            CurrencyInfoProvider.DeleteCurrencyInfo(currencyId);
        }


        /// <summary>
        /// Returns all currencies.
        /// </summary>
        public DataSet GetAllCurrencies()
        {
            return CurrencyInfoProvider.GetAllCurrencies();
        }


        /// <summary>
        /// Gets the currencies with exchange rate.
        /// </summary>
        public DataSet GetCurrenciesWithExchangeRate()
        {
            return CurrencyInfoProvider.GetCurrenciesWithExchangeRate();            
        }
       
        /// <summary>
        /// Returns true if object has dependencies and cannot be deleted. Use this method before object deleting to check, if there are any dependencies
        /// </summary>
        /// <param name="currencyId">Object ID</param>
        public bool CheckDependencies(int currencyId)
        {
            return CurrencyInfoProvider.CheckDependencies(currencyId);
        }

        /// <summary>
        /// Gets the main currency.
        /// </summary>
        public object GetMainCurrency()
        {
            // The result is returned as object because the interface does not reference
            // CurrencyInfo; cast it back before use.
            return CurrencyInfoProvider.GetMainCurrency();            
        }


        /// <summary>
        /// Rounds the specified price according to the specified currency.
        /// </summary>
        /// <param name="price">Price to round</param>
        /// <param name="currencyId">Id of the currency</param>
        public double RoundTo(double price, int currencyId)
        {
            return CurrencyInfoProvider.RoundTo(price, currencyId);
        }


        /// <summary>
        /// Rounds the specified price according to the specified currency.
        /// </summary>
        /// <param name="price">Price to round</param>
        /// <param name="ciObj">ciObj</param>
        public double RoundTo(double price, object ciObj)
        {
            // Same rounding as the currencyId overload but with an already loaded currency; the
            // object must be a CurrencyInfo.
            return CurrencyInfoProvider.RoundTo(price, (CurrencyInfo)ciObj);
        }
        
        /// <summary>
        /// Returns the price formatted with the currency.
        /// </summary>
        /// <param name="price">Price to format</param>
        /// <param name="ciObj">ciObj</param>
        public string GetFormatedPrice(double price, object ciObj)
        {
            // Adds the currency's formatting to the value, unlike GetFormatedValue, which returns
            // only the formatted number.
            return CurrencyInfoProvider.GetFormatedPrice(price, (CurrencyInfo)ciObj);
        }


        /// <summary>
        /// Returns the formatted value of the price.
        /// </summary>
        /// <param name="price">Price to format</param>
        /// <param name="ciObj">ciObj</param>
        public string GetFormatedValue(double price, object ciObj)
        {
            return CurrencyInfoProvider.GetFormatedValue(price, (CurrencyInfo)ciObj);
        }


        /// <summary>
        /// Returns the last valid exchange rate of the currency, as given by CurrencyInfoProvider.
        /// </summary>
        public double GetLastValidExchangeRate(int currencyId)
        {
            return CurrencyInfoProvider.GetLastValidExchangeRate(currencyId);
        }

        /// <summary>
        /// Gets the currently valid exchange rate of the currency.
        /// </summary>
        /// <param name="currencyId">Id of the currency</param>
        public double GetCurrentValidExchangeRate(int currencyId)
        {
            return CurrencyInfoProvider.GetCurrentValidExchangeRate(currencyId);
        }


        /// <summary>
        /// Gets the exchange rate.
        /// </summary>
        /// <param name="currencyId">Id of the currency</param>
        /// <param name="time">Time of the exchange rate</param>
        public double GetExchangeRate(int currencyId, DateTime time)
        {
            // Asks for the rate at the given time, not the current one; use
            // GetCurrentValidExchangeRate for now.
            return CurrencyInfoProvider.GetExchangeRate(currencyId, time);
        }


        /// <summary>
        /// Removes the main currency.
        /// </summary>
        public void RemoveMainCurrency()
        {
            // Clears the main-currency setting, so GetMainCurrency may return nothing until
            // another currency is made main.
            CurrencyInfoProvider.RemoveMainCurrency();
        }

		#endregion
	}
}
