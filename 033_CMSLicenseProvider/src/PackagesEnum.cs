using CMS.Helpers;

namespace CMS.LicenseProvider
{
    /// <summary>
    /// Public enum of license packages.
    /// </summary>
    public enum PackagesEnum
    {
        /// <summary>
        /// Ecommerce package.
        /// </summary>
        [EnumStringRepresentation("ECM")]
        Ecommerce = 0,

        /// <summary>
        /// Social Networking package.
        /// </summary>
        [EnumStringRepresentation("SCN")]
        SocialNetworking = 1,

        /// <summary>
        /// Advanced package.
        /// </summary>
        [EnumStringRepresentation("ADV")]
        Advanced = 2,

        /// <summary>
        /// Document Management package.
        /// </summary>
        [EnumStringRepresentation("DOC")]
        DocumentManagement = 3,

        /// <summary>
        /// Advanced7 package.
        /// </summary>
        [EnumStringRepresentation("ADV7")]
        AdvancedV7 = 4
    }
}
