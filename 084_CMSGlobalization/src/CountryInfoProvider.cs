using CMS.DataEngine;

namespace CMS.Globalization
{
    /// <summary>
    /// Provider of the country objects.
    /// </summary>
    public class CountryInfoProvider : AbstractInfoProvider<CountryInfo, CountryInfoProvider>
    {
        /// <summary>
        /// Provider keeping the country objects it has read by ID.
        /// </summary>
        public CountryInfoProvider()
            : base(true, false, false, LoadHashtableEnum.None)
        {
        }


        /// <summary>
        /// The country with the ID, or null.
        /// </summary>
        public static CountryInfo GetCountryInfo(int countryId)
        {
            return ProviderObject.GetInfoById(countryId);
        }


        /// <summary>
        /// The country with the code name, or null.
        /// </summary>
        public static CountryInfo GetCountryInfo(string countryName)
        {
            return ProviderObject.GetInfoByCodeName(countryName);
        }


        /// <summary>
        /// Inserts or updates the country.
        /// </summary>
        public static void SetCountryInfo(CountryInfo country)
        {
            ProviderObject.SetInfo(country);
        }
    }
}
