namespace CMS.LicenseProvider
{
    /// <summary>
    /// Licence checks of features for a domain.
    /// </summary>
    public static class LicenseHelper
    {
        /// <summary>
        /// True when the licence key of the domain is verified and grants the feature.
        /// </summary>
        public static bool CheckFeature(string domain, FeatureEnum feature)
        {
            return LicenseKeyInfoProvider.IsFeatureAvailable(LicenseKeyInfoProvider.GetLicenseKeyInfo(domain), feature);
        }


        /// <summary>
        /// Throws a LicenseException when the licence of the domain does not grant the feature.
        /// </summary>
        public static void RequestFeature(string domain, FeatureEnum feature)
        {
            if (!CheckFeature(domain, feature))
            {
                throw new LicenseException("[LicenseHelper.RequestFeature]: The feature '" + feature + "' is not available for the domain '" + domain + "': no verified licence key.");
            }
        }
    }
}
