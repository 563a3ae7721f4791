/*
 * Runs the data engine inside a hosted site whose web.config chooses the data provider. Covers
 * transactions on one connection, named queries with where, order and column arguments, the
 * DataClass lifecycle from insert to delete, and site settings that fall back to global ones. Each
 * test body runs inside the host through Eval and returns one string. The test then compares that
 * string with the expected text, so a single assertion covers several steps. Errors are caught and
 * their messages added to the string, so the message text, including the method name in brackets,
 * is part of what is checked.
 */
using System;
using System.Collections.Generic;
using System.Data;

using CMS.DataEngine;
using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The data engine through the site's own configuration: the data provider named by
    /// CMSDataProviderClass (the SQLite stand-in) over a fresh database made from App_Data/CMS.sql.
    /// </summary>
    public class DataEngineTests
    {
        [Fact]
        public void SiteQueriesAndTransactionsRunThroughTheConfiguredProvider()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                // Every insert in the loop uses this one connection, so its transaction state
                // carries from one pass to the next.
                GeneralConnection cn = ConnectionHelper.GetConnection();
                string provider = cn.DataConnection.GetType().FullName;

                foreach (var name in new[] { "Rolled", "Kept" })
                {
                    // Each name starts its own transaction. Rolled's transaction is rolled back.
                    // Kept's transaction stays open until the commit after the loop.
                    cn.BeginTransaction();
                    var key = new DataClass("cms.settingskey", cn);
                    key.SetValue("KeyName", name);
                    // The value is the length of the name, so Kept stores 4.
                    key.SetValue("KeyValue", name.Length);
                    key.Insert();
                    if (name == "Rolled")
                    {
                        cn.RollbackTransaction();
                    }
                }
                cn.CommitTransaction();

                // Reads back both names with only the KeyName and KeyValue columns, ordered by
                // KeyName.
                DataSet ds = ConnectionHelper.ExecuteQuery("cms.settingskey.selectall", null, "KeyName IN ('Rolled', 'Kept')", "KeyName", 5, "KeyName, KeyValue");
                var rows = new List<string>();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    rows.Add(dr["KeyName"] + "=" + dr["KeyValue"]);
                }
                return provider + " " + string.Join(",", rows);
            });

            // Only Kept survives, with 4. The result also shows that the connection comes from the
            // configured provider's assembly.
            Assert.Equal("CMS.SqlServerStub.DataConnection Kept=4", result);
        }


        [Fact]
        public void PageReadsSettingFromTheDatabase()
        {
            var host = SiteHost.Create(new Dictionary<string, string>
            {
                { "setting.aspx", "<%@ Page Language=\"C#\" %><%= CMS.SettingsProvider.SettingsKeyProvider.GetStringValue(Request.QueryString[\"key\"]) %>" }
            });

            // The page reads the key named in the query string from the settings table.
            var response = host.Request("GET", "/setting.aspx", "key=CMSUseCustomHandlers");

            Assert.Equal(200, response.Status);
            // Trim drops whitespace around the rendered value.
            Assert.Equal("True", response.Body.Trim());
        }


        [Fact]
        public void DataClassInsertsSelectsUpdatesAndDeletesARow()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                var key = new DataClass("cms.settingskey");
                key.SetValue("KeyName", "CMSTestKey");
                key.SetValue("KeyValue", "one");
                key.Insert();
                // Insert fills in the ID, which the later loads use.
                int id = key.ID;

                // The cast to object selects the constructor that loads a row by its ID.
                var loaded = new DataClass("cms.settingskey", (object)id);
                string read = loaded.GetValue("KeyName") + "=" + loaded.GetValue("KeyValue");
                loaded.SetValue("KeyValue", "two");
                // Update writes the changed KeyValue, and a fresh load by ID confirms it.
                loaded.Update();
                string updated = (string)new DataClass("cms.settingskey", (object)id).GetValue("KeyValue");

                loaded.Delete();
                // Loading a deleted ID gives an empty DataClass instead of an error.
                bool gone = new DataClass("cms.settingskey", (object)id).IsEmpty();
                return (id > 1) + " " + read + " " + updated + " " + gone;
            });

            Assert.Equal("True CMSTestKey=one two True", result);
        }


        [Fact]
        public void QueryErrorsAndLookupRules()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                var results = new List<string>();

                // A named query of the query table gets the caller's where condition and order
                var query = new DataClass("cms.query");
                query.SetValue("QueryName", "cms.settingskey.selectnames");
                // ##WHERE## and ##ORDERBY## are filled from the where condition and order that the
                // caller passes to ExecuteQuery.
                query.SetValue("QueryText", "SELECT KeyName FROM CMS_SettingsKey WHERE ##WHERE## ORDER BY ##ORDERBY##");
                query.Insert();
                foreach (var name in new[] { "B", "A" })
                {
                    var key = new DataClass("cms.settingskey");
                    key.SetValue("KeyName", name);
                    key.Insert();
                }
                // With "KeyName DESC", B comes before A, which gives "BA".
                DataSet ds = ConnectionHelper.GetConnection().ExecuteQuery("cms.settingskey.selectnames", null, "KeyName IN ('A', 'B')", "KeyName DESC");
                results.Add(ds.Tables[0].Rows[0][0] + "" + ds.Tables[0].Rows[1][0]);

                // A site's key falls back to the global value when the site has none
                var site = new DataClass("cms.site");
                site.SetValue("SiteName", "shop");
                site.Insert();
                var siteKey = new DataClass("cms.settingskey");
                siteKey.SetValue("KeyName", "CMSUseCustomHandlers");
                siteKey.SetValue("KeyValue", "False");
                // The site's ID exists only after its Insert, so the site must be inserted before
                // this key.
                siteKey.SetValue("SiteID", site.ID);
                siteKey.Insert();
                // The site name is the prefix before the dot. shop has its own False value. The
                // unknown site other falls back to the global True value.
                results.Add(SettingsKeyProvider.GetStringValue("shop.CMSUseCustomHandlers") + "/" + SettingsKeyProvider.GetStringValue("other.CMSUseCustomHandlers"));

                // The three names fail in different ways: an unknown query of a known class, an
                // unknown class, and a name without a dot.
                foreach (string name in new[] { "cms.settingskey.nosuchquery", "cms.nosuchclass.select", "noclass" })
                {
                    try
                    {
                        ConnectionHelper.ExecuteQuery(name, null);
                        results.Add("no error");
                    }
                    catch (Exception ex)
                    {
                        results.Add(ex.Message);
                    }
                }
                return string.Join("|", results);
            });

            Assert.Equal("BA|False/True"
                + "|[GeneralConnection.ExecuteQuery]: Query 'cms.settingskey.nosuchquery' not found."
                + "|[ClassStructureInfo.GetClassInfo]: Class 'cms.nosuchclass' not found."
                + "|[GeneralConnection.ExecuteQuery]: Query name 'noclass' is not in the form classname.queryname.", result);
        }


        [Fact]
        public void MissingDataProviderClassIsReported()
        {
            // The site folder lies two levels above the test assembly's folder, under the name
            // web.
            string web = System.IO.Path.GetFullPath(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(DataEngineTests).Assembly.Location), "..", "..", "web"));
            // Replaces the provider type name in web.config with one that can't be loaded.
            string config = System.IO.File.ReadAllText(System.IO.Path.Combine(web, "web.config")).Replace("CMS.SqlServerStub.DataProvider, CMS.SqlServerStub", "CMS.NoSuchProvider, CMS.NoSuchProvider");
            var host = SiteHost.Create(new Dictionary<string, string> { { "web.config", config } });

            string result = host.Eval(() =>
            {
                try
                {
                    // The failure appears when a connection is requested, not when the host is
                    // created.
                    ConnectionHelper.GetConnection();
                    return "no error";
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            });

            Assert.Equal("[ConnectionHelper.DataProvider]: The data provider class 'CMS.NoSuchProvider, CMS.NoSuchProvider' couldn't be loaded.", result);
        }
    }
}
