namespace CMS.LicenseProvider
{
    /// <summary>
    /// Object types constants.
    /// </summary>
    public static class LicenseObjectType
    {
        /// <summary>
        /// LicenseKey object type.
        /// </summary>
        public const string LICENSEKEY = "cms.licensekey";
    }
}
