using CMS.Globalization;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Class that extends the IAddress interface
    /// </summary>
    public static class IAddressExtensions
    {
        /// <summary>
        /// Utility method - gets the CountryTwoLetterCode for this object.
        /// </summary>
        public static string GetCountryTwoLetterCode(this IAddress address)
        {
            // An unknown country ID gives an empty string instead of null.
            CountryInfo country = CountryInfoProvider.GetCountryInfo(address.AddressCountryID);
            if (country != null)
            {
                return country.CountryTwoLetterCode;
            }

            return string.Empty;
        }


        /// <summary>
        /// Utility method - gets the CountryThreeLetterCode for this object.
        /// </summary>
        public static string GetCountryThreeLetterCode(this IAddress address)
        {
            CountryInfo country = CountryInfoProvider.GetCountryInfo(address.AddressCountryID);
            if (country != null)
            {
                return country.CountryThreeLetterCode;
            }

            return string.Empty;
        }


        /// <summary>
        /// Utility method - gets the StateCode for this object.
        /// </summary>
        public static string GetStateCode(this IAddress address)
        {
            // Addresses without a matching state give an empty string.
            StateInfo state = StateInfoProvider.GetStateInfo(address.AddressStateID);
            if (state != null)
            {
                return state.StateCode;
            }

            return string.Empty;
        }
    }
}
