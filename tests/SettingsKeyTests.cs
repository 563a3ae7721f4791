using CMS.DataEngine;
using CMS.SettingsProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Issue item 4: per-site and global keys of the settings table, written as SettingsKeyInfo
    /// and read through SettingsKeyProvider and SettingsKeyInfoProvider.
    /// </summary>
    public class SettingsKeyTests
    {
        [Fact]
        public void SiteKeyOverridesTheGlobalOneAndIsUpdatedInPlace()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                var site = new DataClass("cms.site");
                site.SetValue("SiteName", "MySite");
                site.Insert();

                SettingsKeyProvider.SetValue(new SettingsKeyInfo { KeyName = "CMSTestKey", KeyValue = "global" });
                SettingsKeyProvider.SetValue(new SettingsKeyInfo { KeyName = "CMSTestKey", KeyValue = "site", SiteID = site.ID });
                string first = SettingsKeyInfoProvider.GetValue("MySite.CMSTestKey") + " " + SettingsKeyProvider.GetValue("OtherSite.CMSTestKey");

                // A second value of the site's key replaces the stored one
                SettingsKeyProvider.SetValue(new SettingsKeyInfo { KeyName = "CMSTestKey", KeyValue = "site2", SiteID = site.ID });
                int rows = new ObjectQuery<SettingsKeyInfo>().WhereEquals("KeyName", "CMSTestKey").TypedResult.Tables[0].Rows.Count;

                return first + " " + SettingsKeyProvider.GetValue("MySite.CMSTestKey") + " " + SettingsKeyProvider.GetValue("CMSTestKey") + " " + rows
                    + " " + SettingsKeyInfoProvider.GetBoolValue("CMSNoSuchKey", "CMSNoSuchKey", true);
            });

            Assert.Equal("site global site2 global 2 True", result);
        }
    }
}
