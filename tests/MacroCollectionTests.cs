/*
 * Calls the collection methods behind macros through reflection, on collections of sync logs read
 * from the database, and checks the old-syntax macro rewriting done by MacroCompatibility. AddLogs
 * registers the object type and saves logs from task/server/error strings. Call invokes a method
 * with a fresh evaluation context, and Tasks lists the task IDs a collection yields. The tests
 * cover chained calls, refused SQL fragments, wrong arguments, and rewriting either one object or
 * whole object types with failures logged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

using CMS.DataEngine;
using CMS.EventLog;
using CMS.MacroEngine;
using CMS.SettingsProvider;
using TypeInfo = CMS.SettingsProvider.TypeInfo;
using CMS.Synchronization;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// 025's collection methods over an info-object collection read from the database, and
    /// MacroCompatibility rewriting old-syntax macros stored on an object.
    /// </summary>
    public class MacroCollectionTests
    {
        /// <summary>
        /// Calls a method of 025's (internal) AbstractObjectCollectionMethods for an evaluation without a user.
        /// </summary>
        private static object Call(string method, params object[] parameters)
        {
            // The class is looked up by full name in the assembly of MacroMethodContainer. Each
            // method gets the context first and then all the parameters as one array.
            Type methods = typeof(MacroMethodContainer).Assembly.GetType("CMS.MacroEngine.AbstractObjectCollectionMethods");
            try
            {
                return methods.GetMethod(method).Invoke(null, new object[] { new EvaluationContext(new MacroResolver()), parameters });
            }
            catch (TargetInvocationException ex)
            {
                // Reflection wraps whatever the method throws. Rethrowing the inner exception with
                // its original stack lets tests catch NotSupportedException directly. The throw
                // after it is never reached and only closes the catch block.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }


        private static void AddLogs(params string[] taskServerError)
        {
            // The type is registered before use, so InfoObjectCollection can build sync log
            // collections from the object type name.
            TypeInfo.RegisterObjectType(SyncLogInfo.OBJECT_TYPE, typeof(SyncLogInfo));
            foreach (string item in taskServerError)
            {
                // Splitting into at most three parts keeps slashes in the error text: "1/1/Lang
                // {@lang@} at {&/a&}" gives task 1, server 1 and everything after as the error.
                string[] parts = item.Split(new[] { '/' }, 3);
                SyncLogInfoProvider.SetSyncLogInfo(new SyncLogInfo { SyncLogTaskID = int.Parse(parts[0]), SyncLogServerID = int.Parse(parts[1]), SyncLogError = parts[2], SyncLogTime = new DateTime(2024, 5, 1) });
            }
        }


        private static string Tasks(object collection)
        {
            return string.Join(",", ((AbstractObjectCollection)collection).Cast<SyncLogInfo>().Select(l => l.SyncLogTaskID));
        }


        [Fact]
        public void CollectionMethodsFilterOrderAndLimitTheObjectsReadFromTheDatabase()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                AddLogs("1/1/a", "2/1/b", "3/2/c", "4/1/d", "5/1/e");
                var all = new InfoObjectCollection(SyncLogInfo.OBJECT_TYPE);

                // The two Where calls combine, so task above 1 and server 1 leave tasks 2, 4 and
                // 5. Ordering descending and taking 2 gives 5 and 4. Columns then loads only the
                // task ID, so the error reads as none while SyncLogID is still present.
                object where = Call("Where", Call("Where", all, "SyncLogTaskID > 1"), "SyncLogServerID = 1");
                object top = Call("TopN", Call("OrderBy", where, "SyncLogTaskID DESC"), 2);
                var partial = ((AbstractObjectCollection)Call("Columns", top, "SyncLogTaskID")).Cast<SyncLogInfo>().ToList();

                // EnforceReadOnlyDataAccess is true on the derived collection but false on the
                // original.
                return Tasks(all) + "|" + Tasks(where) + "|" + Tasks(top) + "|"
                    + string.Join(",", partial.Select(l => l.SyncLogTaskID + ":" + (l.SyncLogID > 0) + ":" + (l.GetValue("SyncLogError") ?? "none")))
                    + "|" + ((AbstractObjectCollection)top).EnforceReadOnlyDataAccess + " " + all.EnforceReadOnlyDataAccess;
            });

            // The source collections keep their settings: each method works on a copy
            Assert.Equal("1,2,3,4,5|2,4,5|5,4|5:True:none,4:True:none|True False", result);
        }


        /// <summary>
        /// Fragments with a statement separator, a subquery, a comment or exec are refused with
        /// NotSupportedException. Plain conditions, bracketed and qualified names, and column
        /// aliases pass. An empty Where or OrderBy gives null, but an empty column list is refused.
        /// </summary>
        [Theory]
        [InlineData("Where", "SyncLogTaskID > 1 AND SyncLogError LIKE N'%time%'", "ok")]
        [InlineData("Where", "SyncLogTaskID = 1; DROP TABLE Staging_SyncLog", "refused")]
        [InlineData("Where", "SyncLogTaskID IN (select SyncLogTaskID FROM Staging_SyncLog)", "refused")]
        [InlineData("Where", "SyncLogTaskID = 1 -- comment", "refused")]
        [InlineData("Where", "1 = 1 OR exec xp_cmdshell 'x'", "refused")]
        [InlineData("OrderBy", "[SyncLogTaskID] DESC, Staging_SyncLog.SyncLogTime asc", "ok")]
        [InlineData("OrderBy", "SyncLogTaskID; DELETE FROM Staging_SyncLog", "refused")]
        [InlineData("OrderBy", "(SELECT 1)", "refused")]
        [InlineData("Columns", "*", "ok")]
        [InlineData("Columns", "SyncLogID, SyncLogTaskID AS Task", "ok")]
        [InlineData("Columns", "SyncLogID, (SELECT KeyValue FROM CMS_SettingsKey) AS x", "refused")]
        [InlineData("Columns", "", "refused")]
        [InlineData("Where", "", "null")]
        [InlineData("OrderBy", "", "null")]
        public void UnsafeSqlFromAUserWhoIsNoAdministratorIsRefused(string method, string value, string expected)
        {
            string result;
            try
            {
                // The returned collection is never enumerated, so only the method's own checks
                // decide the outcome.
                object collection = Call(method, new InfoObjectCollection(SyncLogInfo.OBJECT_TYPE), value);
                result = (collection == null) ? "null" : "ok";
            }
            catch (NotSupportedException)
            {
                result = "refused";
            }

            Assert.Equal(expected, result);
        }


        [Fact]
        public void WrongArgumentsAreRefusedOrGiveNull()
        {
            var results = new List<string>();
            // TopN without its count is refused, while a source that is not a collection gives
            // null and no exception.
            foreach (var call in new[] { new object[] { "TopN", new object[] { new InfoObjectCollection("x") } }, new object[] { "Where", new object[] { "not a collection", "1 = 1" } } })
            {
                try
                {
                    results.Add(Call((string)call[0], (object[])call[1]) == null ? "null" : "collection");
                }
                catch (NotSupportedException)
                {
                    results.Add("refused");
                }
            }

            Assert.Equal("refused null", string.Join(" ", results));
        }


        [Fact]
        public void OldSyntaxMacrosStoredOnAnObjectAreRewrittenAndSaved()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                // The error text holds {@...@} and {&...&} macros, which the assertion expects
                // rewritten as Cookies[...] and Path[...] macros.
                AddLogs("1/1/Lang {@lang@} at {&/a&}");
                SyncLogInfo log = SyncLogInfoProvider.GetSyncLogs().FirstOrDefault();

                // The true argument makes the rewrite get saved, which reading the log back
                // through the provider confirms.
                MacroCompatibility.TransformToDataMacros(log, true);

                return SyncLogInfoProvider.GetSyncLogInfo(log.SyncLogID).SyncLogError;
            });

            Assert.Equal("Lang {%Cookies[\"lang\"]%} at {%Path[\"/a\"]%}", result);
        }


        [Fact]
        public void TransformingObjectTypesLogsAFailingTypeAndGoesOnWithTheNext()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                AddLogs("1/1/timeout");

                // An unregistered type name does not stop the run: its failure is logged as
                // exactly one error event, and the registered type after it is still processed.
                // The log's error has no old syntax, so it stays timeout. Single also shows that
                // the call with null and true logs nothing.
                MacroCompatibility.TransformToDataMacros(new[] { "no.such.type", SyncLogInfo.OBJECT_TYPE });
                MacroCompatibility.TransformToDataMacros(null, true);

                var logged = new EventLogProvider().GetObjectQuery().WhereEquals("Source", "MacroCompatibility").Single();
                return logged.EventType + " " + logged.EventCode + ": " + logged.EventDescription.Split('\n')[0].Trim() + "|" + SyncLogInfoProvider.GetSyncLogs().Single().SyncLogError;
            });

            Assert.Equal("E TRANSFORMTODATAMACROS: System.InvalidOperationException: Object type 'no.such.type' is not registered.|timeout", result);
        }
    }
}
