using CMS.Ecommerce;
using CMS.IECommerce;
using CMS.CMSEcommerce;


namespace CMS.CustomEcommerceProvider
{
	/// <summary>
	/// Exchange rate info data provider class
	/// </summary>
	internal class SampleExchangeRateInfoProvider : IExchangeRateInfoProvider
	{
		#region "Methods"

		/// <summary>
		/// Returns Exchange rate info data
		/// </summary>
		/// <param name="exchangeRateId">Exchange rate ID</param>        
		public object GetExchangeRateInfo(int exchangeRateId)
		{
			// Every method in this class hands the call to the built-in ExchangeRateInfoProvider
			// without changing anything. The object arguments are cast to ExchangeRateInfo, so any
			// other type throws on the cast.
			return ExchangeRateInfoProvider.GetExchangeRateInfo(exchangeRateId);
		}


		/// <summary>
		/// Returns exchange rate info data for specified currency and exchange table
		/// </summary>
		/// <param name="currencyId">Currency id</param>
		/// <param name="exchangeTableId">Exchange table id </param>
		public object GetExchangeRateInfo(int currencyId, int exchangeTableId)
		{
			return ExchangeRateInfoProvider.GetExchangeRateInfo(currencyId, exchangeTableId);
		}

		/// <summary>
		/// Updates exchange rate info data
		/// </summary>
		/// <param name="exchangeRate">Exchange rate object</param>
		public void SetExchangeRateInfo(object exchangeRate)
		{
			// Insert or update and ID handling are left entirely to the built-in provider.
			ExchangeRateInfoProvider.SetExchangeRateInfo((ExchangeRateInfo)exchangeRate);
		}


		/// <summary>
		/// Deletes exchange rate info data
		/// </summary>
		/// <param name="exchangeRate">Exchange rate</param>
		public void DeleteExchangeRateInfo(object exchangeRate)
		{
			ExchangeRateInfoProvider.DeleteExchangeRateInfo((ExchangeRateInfo)exchangeRate);
		}


		/// <summary>
		/// Deletes exchange rate info data
		/// </summary>
		/// <param name="exchangeRateId">Exchange rate ID</param>
		public void DeleteExchangeRateInfo(int exchangeRateId)
		{
			ExchangeRateInfoProvider.DeleteExchangeRateInfo(exchangeRateId);
		}

		#endregion
	}
}
