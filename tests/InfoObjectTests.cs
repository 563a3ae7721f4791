/*
 * Saves, reads, changes and deletes sync log records through their static provider and through a
 * provider subclass with an ID hashtable. It also builds a search document from a saved record and
 * checks ProviderHashtable's key and null rules directly. Each hosted test collects its outcomes
 * in a list and joins them with '|', so one assertion compares every step in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CMS.DataEngine;
using CMS.Synchronization;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Info objects saved, changed and deleted through their providers (032's SyncLogInfo),
    /// the provider hashtables and 055's ProviderHashtable, over a fresh database in the site.
    /// </summary>
    public class InfoObjectTests
    {
        /// <summary>
        /// SyncLogInfoProvider with an ID hashtable, the way a provider asks for one.
        /// </summary>
        public class CachedSyncLogProvider : AbstractInfoProvider<SyncLogInfo, CachedSyncLogProvider>
        {
            /// <summary>
            /// HashtableSettings with ID set makes the base provider cache objects by their ID,
            /// which the hashtable test depends on.
            /// </summary>
            public CachedSyncLogProvider()
                : base(SyncLogInfo.TYPEINFO, new HashtableSettings { ID = true })
            {
            }
        }


        /// <summary>
        /// Every log gets the same fixed time, so the formatted time in the assertions does not
        /// change between runs.
        /// </summary>
        private static SyncLogInfo NewLog(int taskId, int serverId)
        {
            return new SyncLogInfo { SyncLogTaskID = taskId, SyncLogServerID = serverId, SyncLogTime = new DateTime(2024, 5, 1, 10, 0, 0) };
        }


        [Fact]
        public void SyncLogIsSavedChangedAndDeletedThroughItsProvider()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                var results = new List<string>();

                // A positive SyncLogID after saving shows that the insert assigned the key.
                SyncLogInfo log = NewLog(5, 2);
                SyncLogInfoProvider.SetSyncLogInfo(log);
                SyncLogInfo read = SyncLogInfoProvider.GetSyncLogInfo(log.SyncLogID);
                results.Add((log.SyncLogID > 0) + " " + read.SyncLogTaskID + "/" + read.SyncLogServerID + " " + read.SyncLogTime.ToString("yyyy-MM-dd HH:mm"));

                read.SyncLogError = "timeout";
                read.Generalized.SetObject();
                SyncLogInfo failed = SyncLogInfoProvider.GetSyncLogs().WhereEquals("SyncLogError", "timeout");
                results.Add(failed.SyncLogID == log.SyncLogID ? failed.SyncLogError : "other");

                // Deleting through Generalized removes the row, so reading by the same ID
                // afterwards gives null.
                read.Generalized.DeleteObject();
                results.Add((SyncLogInfoProvider.GetSyncLogInfo(log.SyncLogID) == null).ToString());

                foreach (var ids in new[] { new[] { 7, 1 }, new[] { 7, 2 }, new[] { 8, 1 } })
                {
                    SyncLogInfoProvider.SetSyncLogInfo(NewLog(ids[0], ids[1]));
                }
                // Server 0 removes every log of task 7 whatever its server, which leaves only 8/1.
                // Passing 0 for both values then removes all rows, and the count reads 0.
                SyncLogInfoProvider.DeleteSyncLogInfo(7, 0);
                results.Add(string.Join(",", SyncLogInfoProvider.GetSyncLogs().OrderBy("SyncLogTaskID").Select(l => l.SyncLogTaskID + "/" + l.SyncLogServerID)));
                SyncLogInfoProvider.DeleteSyncLogInfo(0, 0);
                results.Add(SyncLogInfoProvider.GetSyncLogs().Count().ToString());

                return string.Join("|", results);
            });

            Assert.Equal("True 5/2 2024-05-01 10:00|timeout|True|8/1|0", result);
        }


        [Fact]
        public void ProviderHashtableServesSavedObjectsUntilTheyAreDeleted()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                var results = new List<string>();
                var provider = new CachedSyncLogProvider();

                SyncLogInfo log = NewLog(3, 1);
                // Saving through this provider puts the object into its ID hashtable, so the same
                // instance comes back by reference.
                provider.SetInfo(log);
                int id = log.SyncLogID;

                // The row removed behind the provider's back is still served from the hashtable
                new DataClass("Staging.SyncLog", (object)id).Delete();
                // Passing false skips the hashtable and reads the database, which gives null once
                // the row is gone; the plain call still returns the cached instance.
                results.Add((provider.GetInfoById(id) == log) + " " + (provider.GetInfoById(id, false) == null));

                // Saving again restores the row, so DeleteInfo removes both the row and the cached
                // entry, and the cached lookup then also gives null.
                provider.SetInfo(log);
                provider.DeleteInfo(log);
                results.Add((provider.GetInfoById(id) == null).ToString());

                // A null passed to DeleteInfo is ignored, whereas SetInfo(null) throws
                // ArgumentNullException naming the parameter info.
                provider.DeleteInfo(null);
                try
                {
                    provider.SetInfo(null);
                    results.Add("no error");
                }
                catch (ArgumentNullException ex)
                {
                    results.Add(ex.ParamName);
                }
                return string.Join("|", results);
            });

            Assert.Equal("True True|True|info", result);
        }


        [Fact]
        public void SearchDocumentOfASyncLogHoldsItsFieldsAndPlainContent()
        {
            var host = SiteHost.Create();
            // The first request starts the application, which loads the modules ("cms.site")
            host.Request("GET", "/");

            string result = host.Eval(() =>
            {
                // Loads the class definition of Staging.SyncLog and gives it search settings that
                // make SyncLogError searchable, untokenized content. SyncLogTime becomes the
                // creation date column, and the definition is saved so the search document uses
                // these settings.
                var settings = ConnectionHelper.ExecuteQuery("cms.class.selectall", new object[,] { { "@ClassName", "Staging.SyncLog", null } }, "ClassName = @ClassName").Tables[0].Rows[0];
                var definition = new DataClass("cms.class", settings);
                definition.SetValue("ClassSearchSettings", "<search><item name=\"SyncLogError\" content=\"true\" searchable=\"true\" tokenized=\"false\" /></search>");
                definition.SetValue("ClassSearchCreationDateColumn", "SyncLogTime");
                definition.Update();

                SyncLogInfo log = NewLog(4, 1);
                // The HTML is kept as it is in the SyncLogError field. The unstored _content field
                // gets the text with its tags removed and its entity decoded.
                log.SyncLogError = "<p>Server <b>down</b> &amp; retried</p>";
                SyncLogInfoProvider.SetSyncLogInfo(log);

                var doc = log.GetSearchDocument(null);
                var fields = new List<string>();
                foreach (var field in doc.Fields)
                {
                    fields.Add(field.Name + (field.IndexableFieldType.IsStored ? "" : "(unstored)") + "=" + field.GetStringValue());
                }
                // _id is compared with the ID on its own and then left out of the field list, so
                // the expected string does not depend on the generated key.
                return (doc.Get("_id") == log.SyncLogID.ToString()) + " " + string.Join("|", fields.Where(f => !f.StartsWith("_id=")));
            });

            // _created holds the log time as digits running from year to second with no
            // separators.
            Assert.Equal("True _type=Staging.SyncLog|_culture=invariantifieldivaluei|_created=20240501100000|_site=invariantifieldivaluei"
                + "|_idcolumnname=SyncLogID|SyncLogError=<p>Server <b>down</b> &amp; retried</p>|_content(unstored)= Server down & retried", result);
        }


        [Fact]
        public void ProviderHashtableKeyAndNullRules()
        {
            // Keys match in any case by default, and setting CaseSensitive afterwards makes the
            // same lookup miss. With AllowNull false, a null value still registers the key, but
            // the Contains overload that returns the value reports false.
            var table = new ProviderHashtable();
            table["Title"] = "A";
            object found;
            bool byOtherCase = table.Contains((object)"TITLE", out found);

            table.CaseSensitive = true;
            bool caseSensitiveMiss = table.Contains("TITLE");

            var refusing = new ProviderHashtable { AllowNull = false };
            refusing["gone"] = null;
            object nullValue;
            bool hasKey = refusing.Contains("gone");
            bool hasValue = refusing.Contains((object)"gone", out nullValue);

            Assert.Equal("True A False True False", byOtherCase + " " + found + " " + caseSensitiveMiss + " " + hasKey + " " + hasValue);
        }
    }
}
