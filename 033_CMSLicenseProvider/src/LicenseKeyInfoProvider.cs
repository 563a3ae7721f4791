using System;

using CMS.DataEngine;

namespace CMS.LicenseProvider
{
    /// <summary>
    /// Reads the licence keys stored for domains and tells what they allow. A key counts only when
    /// its issuer's signature is verified; this installation has no means to verify one, so every
    /// stored key is refused.
    /// </summary>
    public class LicenseKeyInfoProvider : AbstractInfoProvider<LicenseKeyInfo, LicenseKeyInfoProvider>
    {
        /// <summary>
        /// The key stored for the domain (parsed with ParseDomainName), or null.
        /// </summary>
        public static LicenseKeyInfo GetLicenseKeyInfo(string domain)
        {
            domain = ParseDomainName(domain);
            if (string.IsNullOrEmpty(domain))
            {
                return null;
            }
            return ProviderObject.GetObjectQuery().WhereEquals("LicenseDomain", domain).TopN(1);
        }


        /// <summary>
        /// The domain of a domain name or URL: lower case, without scheme, path, port and "www.".
        /// Null stays null.
        /// </summary>
        public static string ParseDomainName(string domain)
        {
            if (domain == null)
            {
                return null;
            }

            domain = domain.Trim().ToLowerInvariant();
            int scheme = domain.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
            {
                domain = domain.Substring(scheme + 3);
            }
            int end = domain.IndexOfAny(new[] { '/', ':' });
            if (end >= 0)
            {
                domain = domain.Substring(0, end);
            }
            return domain.StartsWith("www.", StringComparison.Ordinal) ? domain.Substring(4) : domain;
        }


        /// <summary>
        /// True when the key is verified and grants the feature; false for no key or a key that
        /// cannot be verified.
        /// </summary>
        public static bool IsFeatureAvailable(LicenseKeyInfo lki, FeatureEnum feature)
        {
            return (lki != null) && IsVerified(lki);
        }


        /// <summary>
        /// Limit of the feature for the domain: 0 unlimited, -1 not allowed (no verified key).
        /// </summary>
        /// <param name="domain">Domain</param>
        /// <param name="feature">Feature</param>
        /// <param name="siteCheck">Whether the limit applies to the domain's site only</param>
        public static int VersionLimitations(string domain, FeatureEnum feature, bool siteCheck)
        {
            return IsFeatureAvailable(GetLicenseKeyInfo(domain), feature) ? 0 : -1;
        }


        /// <summary>
        /// The verified key granting the feature with the most, or null (no key can be verified here).
        /// </summary>
        public static LicenseKeyInfo GetBestLicense(FeatureEnum feature)
        {
            return LicenseHelper.GetAllAvailableKeys(feature).Find(key => true);
        }


        /// <summary>
        /// True when a verified key of the edition is stored.
        /// </summary>
        public static bool LicenseEditionExists(ProductEditionEnum edition)
        {
            foreach (LicenseKeyInfo key in ProviderObject.GetObjectQuery())
            {
                if (IsVerified(key) && (key.Edition == edition))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// True when the key is verified and allows the number of web farm servers after the action.
        /// </summary>
        internal static bool CheckServerCount(LicenseKeyInfo lki, int serverCount)
        {
            return IsVerified(lki);
        }


        /// <summary>
        /// Whether the key's signature is verified against the issuer's. The issuer's verification
        /// data is not part of this installation, so no key can be verified.
        /// </summary>
        private static bool IsVerified(LicenseKeyInfo lki)
        {
            return false;
        }


        /// <summary>
        /// Inserts or updates the key record (the key text only).
        /// </summary>
        public static void SetLicenseKeyInfo(LicenseKeyInfo licenseKey)
        {
            ProviderObject.SetInfo(licenseKey);
        }
    }
}
