using System;
using System.Data;
using System.Linq;
using System.Web;

using CMS.Base;
using CMS.DataEngine;
using CMS.SettingsProvider;
using CMS.WebFarmSync;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// J59: two servers A and B of a web farm on one database: tasks made in A wait for B, whose web farm
    /// updater page runs them behind the licence check.
    /// </summary>
    public class WebFarmTests
    {
        [Serializable]
        private class Server
        {
            public string Name;
            public string DataDirectory;

            public void Join()
            {
                if (DataDirectory != null)
                {
                    AppDomain.CurrentDomain.SetData("DataDirectory", DataDirectory);
                }
                SystemContext.ServerName = Name;
            }
        }


        private static void Farm()
        {
            SettingsKeyProvider.SetValue(new SettingsKeyInfo { KeyName = "CMSWebFarmEnabled", KeyValue = "True" });
            foreach (string name in new[] { "A", "B" })
            {
                WebFarmServerInfoProvider.SetWebFarmServerInfo(new WebFarmServerInfo { ServerName = name, ServerDisplayName = name, ServerURL = "http://127.0.0.1:8169/" + name, ServerEnabled = true });
            }
            WebSyncHelper.Clear(false);
            WebSyncHelper.CreateTask("CLEARWEBFARMSERVERS", "cms.webfarmserver", null, null);
            WebSyncHelper.CreateTask("TouchCacheMethod", "settingskeyprovider", null, null);
        }


        private static string ServerTasks()
        {
            var rows = ConnectionHelper.ExecuteQuery("cms.webfarmservertask.selectall", null, null, "TaskID", 0, null).Tables[0].Rows.Cast<DataRow>();
            return string.Join(" | ", rows.Select(r => WebFarmServerInfoProvider.GetWebFarmServerInfo(Convert.ToInt32(r["ServerID"])).ServerName + " " + new WebFarmTaskInfo(ConnectionHelper.ExecuteQuery("cms.webfarmtask.select", new object[,] { { "@ID", r["TaskID"], null } }).Tables[0].Rows[0]).TaskType + " " + r["ErrorMessage"]));
        }


        [Fact]
        public void TaskOfAWaitsForBWhoseUpdaterPageRunsItBehindTheLicence()
        {
            var a = SiteHost.Create();
            var b = SiteHost.Create();
            a.Run(new Server { Name = "A" }.Join);
            string data = a.Eval(() => System.IO.Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data"));
            b.Run(new Server { Name = "B", DataDirectory = data }.Join);

            a.Run(Farm);
            Assert.Equal("B CLEARWEBFARMSERVERS  | B TouchCacheMethod ", a.Eval(ServerTasks));

            var response = b.Request("GET", "/CMSPages/webfarmupdater.aspx");
            Assert.True(response.Status == 200, response.Body);
            Assert.Equal("B TouchCacheMethod The WebFarm feature for domain 127.0.0.1 is not supported in this edition (Unknown - License not available).", a.Eval(ServerTasks));
        }
    }
}
