using System.Collections.Generic;
using System.Data;

using CMS.GlobalHelper;
using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;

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


        /// <summary>
        /// Redirects to the licence page and ends the response when the licence of the domain does not grant the feature.
        /// </summary>
        public static void CheckFeatureAndRedirect(string domain, FeatureEnum feature)
        {
            if (!CheckFeature(domain, feature))
            {
                URLHelper.Redirect("~/CMSMessages/LicenseLimit.aspx?feature=" + feature + "&domain=" + System.Web.HttpUtility.UrlEncode(domain));
            }
        }


        /// <summary>
        /// Whether the UI of the feature (and of its module) may be shown: the licence of the current domain must grant it.
        /// </summary>
        public static bool IsFeatureAvailableInUI(FeatureEnum feature, string moduleName = null)
        {
            return CheckFeature(URLHelper.GetCurrentDomain(), feature);
        }


        /// <summary>
        /// The stored licence keys that grant the feature (only verified keys do); none are made.
        /// </summary>
        public static List<LicenseKeyInfo> GetAllAvailableKeys(FeatureEnum feature)
        {
            List<LicenseKeyInfo> keys = new List<LicenseKeyInfo>();
            foreach (LicenseKeyInfo key in new CMS.DataEngine.ObjectQuery<LicenseKeyInfo>())
            {
                if (LicenseKeyInfoProvider.IsFeatureAvailable(key, feature))
                {
                    keys.Add(key);
                }
            }
            return keys;
        }


        /// <summary>
        /// ID of the site whose domain (or domain alias) is the domain, 0 for none.
        /// </summary>
        public static int GetSiteIDbyDomain(string domain)
        {
            DataSet ds = SqlHelperClass.ExecuteQuery("SELECT SiteID FROM CMS_Site WHERE LOWER(SiteDomainName) = @Domain UNION SELECT SiteID FROM CMS_SiteDomainAlias WHERE LOWER(SiteDomainAliasName) = @Domain",
                new object[,] { { "@Domain", LicenseKeyInfoProvider.ParseDomainName(domain), null } }, QueryTypeEnum.SQLQuery);
            return DataHelper.DataSourceIsEmpty(ds) ? 0 : ValidationHelper.GetInteger(ds.Tables[0].Rows[0][0], 0);
        }


        /// <summary>
        /// Display name of the edition.
        /// </summary>
        public static string GetEditionName(ProductEditionEnum edition)
        {
            return edition.ToString();
        }
    }
}
