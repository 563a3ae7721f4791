using System;
using System.Linq;

using CMS.EventLog;
using CMS.SettingsProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The event log (003) written through its strategies, its provider's older and newer calls and
    /// the module command "LogFullEvent", read back from CMS_EventLog in the site.
    /// </summary>
    public class EventLogTests
    {
        /// <summary>
        /// Rows of the source as "type code description", by ID.
        /// </summary>
        private static string Rows(string source)
        {
            return string.Join(",", new EventLogProvider().GetObjectQuery().WhereEquals("Source", source).OrderBy("EventID")
                .Select(e => e.EventType + " " + e.EventCode + " " + e.EventDescription.Split('\r')[0]));
        }


        [Serializable]
        private class WindowCase
        {
            public int Period;
            public double[] Repeats;

            public string Run()
            {
                var strategy = new PreventMultipleEventsLogStrategy { EventValidityExpirationPeriod = Period };
                var start = new DateTime(2024, 5, 1, 10, 0, 0);
                foreach (double minutes in Repeats)
                {
                    strategy.ComparativeDateTime = start.AddMinutes(minutes);
                    strategy.LogEvent(new EventLogInfo("E", "Scheduler", "RUN") { EventTime = start.AddMinutes(minutes), EnableMultipleLogging = true });
                }
                return string.Join(",", new EventLogProvider().GetObjectQuery().WhereEquals("Source", "Scheduler").OrderBy("EventID").Select(e => e.EventTime.ToString("HH:mm")));
            }
        }


        [Serializable]
        private class RulesCase
        {
            public string Mode;

            public string Run()
            {
                var ex = new InvalidOperationException("a");
                switch (Mode)
                {
                    case "logOnce":
                    case "every":
                        EventLogProvider.LogException("Rules", "X", ex, 0, "a", Mode == "logOnce");
                        EventLogProvider.LogException("Rules", "X", ex, 0, "a", Mode == "logOnce");
                        EventLogProvider.LogException("Rules", "Y", ex, 0, "a", Mode == "logOnce");
                        break;
                    case "between":
                        EventLogProvider.LogException("Rules", "X", ex, 0, "a", true);
                        EventLogProvider.LogException("Rules", "Y", ex, 0, "a", true);
                        EventLogProvider.LogException("Rules", "X", ex, 0, "a", true);
                        break;
                    case "object":
                        new DefaultLoggingStrategy().LogEvent(new EventLogInfo("I", "Rules", "X") { EventDescription = "a" });
                        new DefaultLoggingStrategy().LogEvent(new EventLogInfo("I", "Rules", "X") { EventDescription = "a" });
                        break;
                    default:
                        try
                        {
                            // No event type: the row can't be written
                            EventLogProvider.LogEvent(new EventLogInfo(null, "Rules", "X"), false, Mode == "throw");
                        }
                        catch (Exception)
                        {
                            return "thrown";
                        }
                        break;
                }
                return Rows("Rules");
            }
        }


        [Fact]
        public void StrategiesLogARepeatedEventOncePerWindow()
        {
            string result = SiteHost.Create().Eval(() =>
            {
                var strategies = new EventLogStrategies { CurrentEventlogStrategy = new PreventMultipleEventsLogStrategy() };
                for (int i = 0; i < 3; i++)
                {
                    strategies.CurrentEventlogStrategy.LogEvent(EventType.ERROR, "WebFarm", "ProcessItem", "failed " + i, new InvalidOperationException("busy"));
                }
                strategies.CurrentEventlogStrategy.LogEvent("W", "WebFarm", "ProcessItem", "slow");
                return Rows("WebFarm");
            });

            Assert.Equal("E ProcessItem failed 0,W ProcessItem slow", result);
        }


        [Fact]
        public void OlderInstanceAndNewerStaticCallsEachWriteARow()
        {
            string result = SiteHost.Create().Eval(() =>
            {
                var older = new EventLogProvider();
                older.LogEvent("Email", "ERROR", new InvalidOperationException("no server"));
                older.LogEvent("I", new DateTime(2024, 5, 1, 10, 0, 0), "Email", "Impersonate", 3, "admin", 7, "Home", "10.0.0.1", "logged in", 1, "/admin");
                EventLogProvider.LogException("Email", "Token", new InvalidOperationException("denied"), message: "No token.");
                EventLogProvider.LogEvent(EventType.ERROR, "Email", "SenderNotSpecified");

                var impersonate = new EventLogProvider().GetObjectQuery().WhereEquals("EventCode", "Impersonate").First();
                return Rows("Email") + "|" + impersonate.EventTime.ToString("yyyy-MM-dd HH:mm") + " " + impersonate.UserID + " " + impersonate.UserName + " "
                    + impersonate.NodeID + " " + impersonate.DocumentName + " " + impersonate.IPAddress + " " + impersonate.SiteID + " " + impersonate.EventUrl;
            });

            Assert.Equal("E ERROR System.InvalidOperationException: no server,I Impersonate logged in,E Token No token.,E SenderNotSpecified "
                + "|2024-05-01 10:00 3 admin 7 Home 10.0.0.1 1 /admin", result);
        }


        [Fact]
        public void LogFullEventModuleCommandWritesARow()
        {
            var host = SiteHost.Create();
            host.Request("GET", "/");

            string result = host.Eval(() =>
            {
                // The arguments as 039's WebFarmUpdaterAsync.NotifyURL passes them
                ModuleEntry.ProcessModuleCommand("CMS.EventLog", "LogFullEvent", new object[] { "E", DateTime.Now, "WebFarm", "NOTIFY", 0, string.Empty, 0, string.Empty, string.Empty, "unreachable", 0, "http://node2/notify", "NODE1", string.Empty, string.Empty });
                var row = new EventLogProvider().GetObjectQuery().WhereEquals("Source", "WebFarm").First();
                return Rows("WebFarm") + " " + row.EventUrl + " " + row.EventMachineName;
            });

            Assert.Equal("E NOTIFY unreachable http://node2/notify NODE1", result);
        }


        /// <summary>
        /// An event first logged at 10:00 is repeated at the given minutes with the given period: logged again only
        /// strictly after the period; a suppressed repeat does not move the window (the last case repeats at 10:10 first).
        /// </summary>
        [Theory]
        [InlineData(15, 15.0, "10:00")]
        [InlineData(15, 15.01, "10:00,10:15")]
        [InlineData(15, 16.0, "10:00,10:16", 10.0)]
        public void PreventMultipleEventsReopensTheWindowOnlyAfterItsPeriod(int period, double repeatMinutes, string expected, double earlierRepeat = -1)
        {
            var repeats = (earlierRepeat >= 0) ? new[] { 0, earlierRepeat, repeatMinutes } : new[] { 0, repeatMinutes };
            string result = SiteHost.Create().Eval(new WindowCase { Period = period, Repeats = repeats }.Run);

            Assert.Equal(expected, result);
        }


        /// <summary>
        /// Provider rules: a repeat of the event last written is skipped only when the event asks for it (logOnce,
        /// or an event object passed on unchanged), another event in between lets it through; a failed write is
        /// swallowed unless asked to throw.
        /// </summary>
        [Theory]
        [InlineData("logOnce", "E X a,E Y a")]
        [InlineData("every", "E X a,E X a,E Y a")]
        [InlineData("between", "E X a,E Y a,E X a")]
        [InlineData("object", "I X a")]
        [InlineData("swallow", "")]
        [InlineData("throw", "thrown")]
        public void ProviderSkipsRepeatsOnlyWhenAskedAndSwallowsFailedWrites(string mode, string expected)
        {
            string result = SiteHost.Create().Eval(new RulesCase { Mode = mode }.Run);

            Assert.Equal(expected, result);
        }
    }
}
