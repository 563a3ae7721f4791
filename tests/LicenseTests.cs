using System;

using CMS.DataEngine;
using CMS.LicenseProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The licence check (033) over the keys stored in the site's database: it finds the key stored
    /// for a domain, and refuses both a domain without a key and one whose key it cannot verify.
    /// </summary>
    public class LicenseTests
    {
        /// <summary>
        /// One case, run in the site's application domain.
        /// </summary>
        [Serializable]
        public class LicenseCase
        {
            public string StoredDomain;
            public string RequestedDomain;

            public string Run()
            {
                if (StoredDomain != null)
                {
                    new LicenseKeyInfo { LicenseDomain = StoredDomain, LicenseKey = "DOMAIN:" + StoredDomain + "\nSIGNATURE:unverifiable" }.Generalized.SetObject();
                }

                string found = (LicenseKeyInfoProvider.GetLicenseKeyInfo(RequestedDomain) != null).ToString();
                string check = LicenseHelper.CheckFeature(RequestedDomain, FeatureEnum.Forums) + " " + LicenseKeyInfoProvider.VersionLimitations(RequestedDomain, FeatureEnum.Forums, true);
                try
                {
                    LicenseHelper.RequestFeature(RequestedDomain, FeatureEnum.Forums);
                    return found + " " + check + " granted";
                }
                catch (LicenseException ex)
                {
                    return found + " " + check + " " + ex.Message.Contains("'" + RequestedDomain + "'") + " " + ex.Message.Contains("'Forums'");
                }
            }
        }


        [Theory]
        [InlineData(null, "shop.example.com", "False False -1 True True")]
        [InlineData("shop.example.com", "http://WWW.Shop.example.com:8080/cms", "True False -1 True True")]
        public void LicenceCheckRefusesADomainWithoutAVerifiedKey(string storedDomain, string requestedDomain, string expected)
        {
            var host = SiteHost.Create();

            string result = host.Eval(new LicenseCase { StoredDomain = storedDomain, RequestedDomain = requestedDomain }.Run);

            Assert.Equal(expected, result);
        }
    }
}
