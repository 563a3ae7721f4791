/*
 * Checks the conversions in both directions between the license package and feature enums and
 * their text codes, and that unknown values throw.
 */
using System;

using CMS.LicenseProvider;

using Xunit;

namespace CMS.Tests
{
    public class LicenseEnumTests
    {
        [Fact]
        public void PackagesRoundTripIgnoringCase()
        {
            Assert.Equal("ADV7", PackagesEnumFunctions.FromEnum(PackagesEnum.AdvancedV7));
            // Every package converts to its code and back even when the code is lowercased, so
            // parsing ignores case.
            foreach (PackagesEnum package in Enum.GetValues(typeof(PackagesEnum)))
            {
                Assert.Equal(package, PackagesEnumFunctions.ToEnum(PackagesEnumFunctions.FromEnum(package).ToLowerInvariant()));
            }
        }

        /// <summary>
        /// Parsing accepts any case, but converting back gives the lowercase form.
        /// GlobalAdmininistrators is read from and written as GlobalAdmins.
        /// </summary>
        [Theory]
        [InlineData(FeatureEnum.BizForms, "BizForms")]
        [InlineData(FeatureEnum.Blogs, "BLOGS")]
        [InlineData(FeatureEnum.Documents, "documents")]
        [InlineData(FeatureEnum.Ecommerce, "ecommerce")]
        [InlineData(FeatureEnum.Editors, "editors")]
        [InlineData(FeatureEnum.Forums, "forums")]
        [InlineData(FeatureEnum.GlobalAdmininistrators, "GlobalAdmins")]
        [InlineData(FeatureEnum.Newsletters, "newsletters")]
        [InlineData(FeatureEnum.Polls, "polls")]
        [InlineData(FeatureEnum.SiteMembers, "siteMembers")]
        [InlineData(FeatureEnum.Subscribers, "subscribers")]
        public void FeaturesRoundTripIgnoringCase(FeatureEnum feature, string text)
        {
            Assert.Equal(feature, FeatureEnumFunctions.ConvertStringToFeatureEnum(text));
            Assert.Equal(text.ToLowerInvariant(), FeatureEnumFunctions.ConvertFeatureEnumToString(feature));
        }

        [Fact]
        public void UnknownValuesThrow()
        {
            // An unknown code, an undefined number, the enum member name used in place of its
            // code, and a feature that has no code all throw a plain Exception. Assert.Throws
            // matches that exact type, not a subtype.
            Assert.Throws<Exception>(() => PackagesEnumFunctions.ToEnum("ADV8"));
            Assert.Throws<Exception>(() => PackagesEnumFunctions.FromEnum((PackagesEnum)99));
            Assert.Throws<Exception>(() => FeatureEnumFunctions.ConvertStringToFeatureEnum("globaladmininistrators"));
            Assert.Throws<Exception>(() => FeatureEnumFunctions.ConvertFeatureEnumToString(FeatureEnum.Staging));
        }
    }
}
