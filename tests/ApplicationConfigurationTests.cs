using System;

using CMS.Base;
using Microsoft.Extensions.Configuration;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// 031's ApplicationConfigurationProvider as the source of a Microsoft.Extensions.Configuration builder, in the
    /// site's application domain (web.config). Nothing in the tree creates the internal class, so the test does.
    /// </summary>
    public class ApplicationConfigurationTests
    {
        [Fact]
        public void J17_ReadsConnectionStringsAndAppSettingsOfTheSite()
        {
            Assert.Equal("Data Source=|DataDirectory|CMS.db|CMS.CustomEmailProvider.EmailProvider, CMS.CustomEmailProvider|Data Source=|DataDirectory|CMS.db|-|-",
                SiteHost.Create().Eval(ReadConfiguration));
        }


        private static string ReadConfiguration()
        {
            var source = (IConfigurationSource)Activator.CreateInstance(typeof(ThreadWorker<>).Assembly.GetType("CMS.Base.ApplicationConfigurationProvider"), true);
            IConfiguration configuration = new ConfigurationBuilder().Add(source).Build();

            // The section before the key picks connection strings, in any case; a missing key or an empty path is no value
            return string.Join("|", configuration["ConnectionStrings:CMSConnectionString"], configuration["CMSEmailProviderClass"],
                configuration["Root:connectionstrings:CMSConnectionString"], configuration["ConnectionStrings:Missing"] ?? "-", configuration[":"] ?? "-");
        }
    }
}
