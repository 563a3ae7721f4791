using System;

using CMS.SettingsProvider;

namespace CMS.LicenseProvider
{
    #region PackagesEnumFunctions

    /// <summary>
    /// Class PackagesEnumFunctions provides some functions for conversion between enumeration and strings.
    /// </summary>
    public static class PackagesEnumFunctions
    {
        /// <summary>
        /// Ecommerce constant.
        /// </summary>
        public const string Ecommerce = "ECM";

        /// <summary>
        /// Advanced constant.
        /// </summary>
        public const string Advanced = "ADV";

        /// <summary>
        /// Social networking constant.
        /// </summary>
        public const string SocialNetworking = "SCN";

        /// <summary>
        /// Document management constant.
        /// </summary>
        public const string DocumentManagement = "DOC";

        /// <summary>
        /// Advanced version 7 constant.
        /// </summary>
        public const string AdvancedV7 = "ADV7";


        #region "Conversion methods"

        /// <summary>
        /// Converts string to to PackagesEnum.
        /// </summary>
        public static PackagesEnum ToEnum(string str)
        {
            // Matching ignores case, so "ecm" and "Ecm" both map to Ecommerce. A null str is not
            // checked here, and any code not listed below falls through to the exception.
            switch (str.ToUpperCSafe())
            {
                case Ecommerce: return PackagesEnum.Ecommerce;
                case Advanced: return PackagesEnum.Advanced;
                case SocialNetworking: return PackagesEnum.SocialNetworking;
                case DocumentManagement: return PackagesEnum.DocumentManagement;
                // "ADV7" is its own code and does not match "ADV", so both Advanced packages
                // round-trip separately.
                case AdvancedV7: return PackagesEnum.AdvancedV7;
            }
            // Unknown codes raise an exception rather than returning a default package, so callers
            // must supply only the listed codes.
            throw new Exception("[PackagesEnumFunctions.ToEnum]:  This string value is not supported!");
        }


        /// <summary>
        /// Converts PackagesEnum to string.
        /// </summary>
        public static string FromEnum(PackagesEnum value)
        {
            // Each case returns the same constant that ToEnum accepts, so FromEnum followed by
            // ToEnum gives back the original value.
            switch (value)
            {
                case PackagesEnum.Ecommerce: return Ecommerce;
                case PackagesEnum.Advanced: return Advanced;
                case PackagesEnum.SocialNetworking: return SocialNetworking;
                case PackagesEnum.DocumentManagement: return DocumentManagement;
                case PackagesEnum.AdvancedV7: return AdvancedV7;
            }
            // Reached by any enum value without a case here, including a value cast from an
            // unlisted integer.
            throw new Exception("[PackagesEnumFunctions.FromEnum]: This enumeration value is not supported!");
        }
        #endregion
    }

    #endregion
}
