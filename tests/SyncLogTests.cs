/*
 * Writes sync-log records for one task on two staging servers and lists them through
 * SyncLogListInfo, which brings in the server and task names. It then deletes one record by task
 * and server ID. All of it runs in the site's application domain.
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
    /// The sync-log half: sync-log records set, listed with their server and task names
    /// (SyncLogListInfo through staging.synclog.selectlog) and deleted.
    /// </summary>
    public class SyncLogTests
    {
        /// <summary>
        /// Inserts a row of the class with one column set and returns its generated ID, which the
        /// sync-log records below use as a reference.
        /// </summary>
        private static int NewRow(string className, string column, string value)
        {
            var row = new DataClass(className);
            row.SetValue(column, value);
            row.Insert();
            return row.ID;
        }


        [Fact]
        public void SyncLogListShowsRecordsWithServerAndTaskNamesUntilDeleted()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                int task = NewRow("Staging.Task", "TaskTitle", "Update page /Home");
                int live = NewRow("Staging.Server", "ServerName", "Live");
                int test = NewRow("Staging.Server", "ServerName", "Test");
                foreach (int server in new[] { live, test })
                {
                    SyncLogInfoProvider.SetSyncLogInfo(new SyncLogInfo { SyncLogTaskID = task, SyncLogServerID = server, SyncLogTime = DateTime.Now, SyncLogError = "timeout" });
                }

                Func<string> list = () => string.Join(",", new ObjectQuery<SyncLogListInfo>().OrderBy("ServerName")
                    .Select(l => l.GetValue("ServerName") + "/" + l.GetValue("TaskTitle") + "/" + l.GetValue("SyncLogError")));
                string before = list();

                // Deletes only the record of this task on the Live server, so the second listing
                // keeps just Test.
                SyncLogInfoProvider.DeleteSyncLogInfo(task, live);
                // Of the list's columns, only ServerName and TaskTitle end with Name or Title, so
                // the joined names must be columns of the list type itself.
                var columns = new SyncLogListInfo().ColumnNames;
                return before + "|" + list() + "|" + string.Join(",", columns.Where(c => c.EndsWith("Name") || c.EndsWith("Title")));
            });

            Assert.Equal("Live/Update page /Home/timeout,Test/Update page /Home/timeout|Test/Update page /Home/timeout|ServerName,TaskTitle", result);
        }
    }
}
