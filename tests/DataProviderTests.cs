/*
 * Tests the two SqlHelper classes, aliased SqlHelper051 and SqlHelper057, and DataProvider. Each
 * of them uses only settings, files and connection strings, with no database server. WebConfig
 * takes the site's web.config and replaces chosen app settings and the connection string before a
 * host is created with it. ReadShared reads the query log while the site may still hold it open,
 * and removes the settings queries that the application logs at start-up. The static
 * connection-string properties are changed by the tests themselves, and are reset to null
 * afterwards so that later reads go back to the configuration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Web;

using CMS.CustomDataProvider;
using Xunit;

using SqlHelper051 = CMS.DataProviderSQL.SqlHelper;
using SqlHelper057 = CMS.CustomDataProvider.SqlHelper;

namespace CMS.Tests
{
    /// <summary>
    /// The data providers without a database server: the query log, isolation levels and connection strings of 057 and 051.
    /// </summary>
    public class DataProviderTests
    {
        /// <summary>
        /// Writes the q query-string value to the query log on every request.
        /// </summary>
        private const string QueryPage = "<%@ Page Language=\"C#\" %><% CMS.CustomDataProvider.SqlHelper.LogQuery(Request.QueryString[\"q\"]); %>";


        /// <summary>
        /// The site's web.config with the given app settings and the connection string changed.
        /// </summary>
        private static string WebConfig(Dictionary<string, string> settings, string connectionString = null)
        {
            string web = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(DataProviderTests).Assembly.Location), "..", "..", "web"));
            string config = File.ReadAllText(Path.Combine(web, "web.config"));
            foreach (var setting in settings)
            {
                // Each key must already be in web.config. The search matches the add element by
                // its exact key attribute.
                int start = config.IndexOf("<add key=\"" + setting.Key + "\"", StringComparison.Ordinal);
                // The element ends at the first "/>" after its start, and the whole element is
                // replaced by one with the new value.
                int end = config.IndexOf("/>", start, StringComparison.Ordinal) + 2;
                config = config.Substring(0, start) + "<add key=\"" + setting.Key + "\" value=\"" + setting.Value + "\" />" + config.Substring(end);
            }
            if (connectionString != null)
            {
                // Group 1 keeps everything up to the opening quote of the value, so only the text
                // of the connection string is replaced.
                config = System.Text.RegularExpressions.Regex.Replace(config, "(<add name=\"CMSConnectionString\" connectionString=\")[^\"]*", m => m.Groups[1].Value + connectionString);
            }
            return config;
        }


        /// <summary>
        /// The log without the settings the application start reads (it logs those queries too).
        /// </summary>
        private static string ReadShared(string path)
        {
            // FileShare.ReadWrite allows the file to be opened while the site still has it open
            // for writing.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                // Each log entry ends with "\r\n" followed by Environment.NewLine. Singleline lets
                // .*? cross line breaks, and the lazy match stops at the first such ending, so
                // exactly one settings query is removed each time.
                return System.Text.RegularExpressions.Regex.Replace(reader.ReadToEnd(), "SELECT KeyValue FROM CMS_SettingsKey .*?\r\n" + Environment.NewLine, "", System.Text.RegularExpressions.RegexOptions.Singleline);
            }
        }


        [Fact]
        public void QueriesAreLoggedToAppDataWhenSwitchedOn()
        {
            var host = SiteHost.Create(new Dictionary<string, string>
            {
                { "web.config", WebConfig(new Dictionary<string, string> { { "CMSLogSQLQueries", "true" }, { "CMSRunSchedulerWithinRequest", "false" } }) },
                { "query.aspx", QueryPage }
            });

            host.Request("GET", "/query.aspx", "q=SELECT+1");
            host.Request("GET", "/query.aspx", "q=SELECT+2");

            string log = Path.Combine(host.Eval(() => HttpRuntime.AppDomainAppPath), "App_Data", "logsql.log");
            // The two requests are logged in order, and each entry has the same two-part ending.
            Assert.Equal("SELECT 1\r\n" + Environment.NewLine + "SELECT 2\r\n" + Environment.NewLine, ReadShared(log));
        }


        [Fact]
        public void QueriesAreNotLoggedByDefault()
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "query.aspx", QueryPage } });

            host.Request("GET", "/query.aspx", "q=SELECT+1");

            // Without the setting, the log file is not even created.
            Assert.False(File.Exists(Path.Combine(host.Eval(() => HttpRuntime.AppDomainAppPath), "App_Data", "logsql.log")));
        }


        [Fact]
        public void QueryLogIsAppendedToAnExistingLog()
        {
            var host = SiteHost.Create(new Dictionary<string, string>
            {
                { "web.config", WebConfig(new Dictionary<string, string> { { "CMSLogSQLQueries", "true" }, { "CMSRunSchedulerWithinRequest", "false" } }) },
                { "query.aspx", QueryPage },
                { "App_Data/logsql.log", "earlier\n" }
            });

            host.Request("GET", "/query.aspx", "q=SELECT+1");

            string log = Path.Combine(host.Eval(() => HttpRuntime.AppDomainAppPath), "App_Data", "logsql.log");
            // The earlier text is kept unchanged, and the new entry is added directly after it.
            Assert.Equal("earlier\nSELECT 1\r\n" + Environment.NewLine, ReadShared(log));
        }


        [Theory]
        [InlineData("Serializable", IsolationLevel.Serializable)]
        [InlineData("READUNCOMMITTED", IsolationLevel.ReadUncommitted)]
        [InlineData("Unspecified", IsolationLevel.RepeatableRead)]
        [InlineData(null, IsolationLevel.RepeatableRead)]
        public void IsolationLevelIsParsedIgnoringCase(string value, IsolationLevel expected)
        {
            Assert.Equal(expected, SqlHelper057.GetIsolationLevel(value, IsolationLevel.RepeatableRead));
        }


        [Fact]
        public void IsolationLevelIgnoresCaseInATurkishCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // In tr-TR, a culture-aware lower-casing of "I" gives the dotless ı, so "SERIALIZABLE"
            // only matches if the comparison ignores culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
            try
            {
                Assert.Equal(IsolationLevel.Serializable, SqlHelper057.GetIsolationLevel("SERIALIZABLE", IsolationLevel.ReadCommitted));
            }
            finally
            {
                // The thread's culture is restored even if the assertion fails, so it does not
                // carry into other tests.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }


        [Fact]
        public void ConnectionsTakeTheirIsolationLevelsFromTheSettings()
        {
            var host = SiteHost.Create(new Dictionary<string, string>
            {
                { "web.config", WebConfig(new Dictionary<string, string> { { "CMSDefaultIsolationLevel", "snapshot" }, { "CMSTransactionIsolationLevel", "none" } }) }
            });

            // A known name is taken; an unknown one leaves the transaction level at read committed
            Assert.Equal("Snapshot ReadCommitted", host.Eval(() => DataConnection.DefaultIsolationLevel + " " + DataConnection.TransactionIsolationLevel));
        }


        [Fact]
        public void ConfiguredConnectionStringIsTrimmedAndReloadedAfterReset()
        {
            var host = SiteHost.Create(new Dictionary<string, string>
            {
                { "web.config", WebConfig(new Dictionary<string, string>(), "  Data Source=db;Initial Catalog=CMS  ") }
            });

            string result = host.Eval(() =>
            {
                // Both helpers read the configured string with the surrounding spaces removed.
                string first = SqlHelper051.ConnectionString + "|" + SqlHelper057.ConnectionString;
                SqlHelper051.ConnectionString = "";
                SqlHelper057.ConnectionString = "";
                // An empty string counts as not initialized.
                string empty = SqlHelper051.IsConnectionStringInitialized + "|" + SqlHelper057.IsConnectionStringInitialized;
                // Setting null clears the stored value, so the next read takes it from web.config
                // again.
                SqlHelper051.ConnectionString = null;
                SqlHelper057.ConnectionString = null;
                return first + "/" + empty + "/" + SqlHelper051.GetSqlConnectionString() + "|" + SqlHelper057.GetSqlConnectionString();
            });

            Assert.Equal("Data Source=db;Initial Catalog=CMS|Data Source=db;Initial Catalog=CMS/False|False/Data Source=db;Initial Catalog=CMS|Data Source=db;Initial Catalog=CMS", result);
        }


        [Fact]
        public void MissingConnectionStringIsEmptyAndNotInitialized()
        {
            // Runs in the test process without a site host. Setting null clears whatever an
            // earlier test stored.
            SqlHelper051.ConnectionString = null;
            SqlHelper057.ConnectionString = null;

            // When nothing is configured, the getter returns an empty string rather than null.
            Assert.Equal("", SqlHelper051.ConnectionString);
            Assert.False(SqlHelper051.IsConnectionStringInitialized);
            Assert.Equal("", SqlHelper057.ConnectionString);
            Assert.False(SqlHelper057.IsConnectionStringInitialized);
        }


        [Fact]
        public void ConnectionFallsBackToTheSharedStringAndAppliesChangesToItsNativeConnection()
        {
            var provider = new DataProvider();
            provider.ConnectionString = "Data Source=shared";
            try
            {
                // An empty argument makes the new connection use the provider's ConnectionString.
                Assert.Equal("Data Source=shared", provider.GetNewConnection("").ConnectionString);

                var connection = provider.GetNewConnection("Data Source=own");
                // A string that is passed in directly reaches the native connection unchanged.
                Assert.Equal("Data Source=own", connection.NativeConnection.ConnectionString);
                connection.ConnectionString = "Data Source=changed";
                // Setting the wrapper's ConnectionString also updates its native connection.
                Assert.Equal("Data Source=changed", connection.NativeConnection.ConnectionString);
            }
            finally
            {
                // Cleared in finally, so the value set here does not outlive the test even when an
                // assertion fails.
                provider.ConnectionString = null;
            }
        }
    }
}
