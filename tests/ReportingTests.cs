/*
 * Checks report data loading and saved-report listing inside a site host. One case runs a report
 * query whose text holds both a macro and a parameter. The other inserts two saved reports and
 * reads them back through an object collection that pairs each report with its creator's user
 * name. Both cases run through host.Eval, so the class that holds them must be serializable.
 */
using System;
using System.Data;
using System.Linq;

using CMS.Reporting;
using CMS.SettingsProvider;

using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Report queries with macros and parameters; saved reports listed with their users' names through the object collection.
    /// </summary>
    public class ReportingTests
    {
        /// <summary>
        /// Serializable because host.Eval receives an instance method of this class, so its target
        /// object has to pass into the site's domain.
        /// </summary>
        [Serializable]
        private class Case
        {
            public string LoadData()
            {
                var table = new DataTable();
                table.Columns.Add("UserID", typeof(int));
                // The parameter row holds UserID 3, which binds @UserID. With the macro resolved
                // to 3, the expected text is the user's name followed by "3".
                var control = new AbsctractReportControl
                {
                    QueryText = "SELECT UserName, '{% 1 + 2 %}' AS Three FROM CMS_User WHERE UserID = @UserID",
                    ReportParameters = table.Rows.Add(3)
                };
                DataRow row = control.LoadData().Tables[0].Rows[0];
                return row["UserName"] + " " + row["Three"];
            }


            public string SavedReports()
            {
                foreach (int user in new[] { 2, 3 })
                {
                    var report = new SavedReportInfo();
                    report.SetValue("SavedReportReportID", 1);
                    report.SetValue("SavedReportGUID", Guid.NewGuid());
                    report.SetValue("SavedReportTitle", "Report " + user);
                    report.SetValue("SavedReportDate", DateTime.Now);
                    report.SetValue("SavedReportHTML", "<p>" + user + "</p>");
                    report.SetValue("SavedReportCreatedByUserID", user);
                    report.Insert();
                }
                // Ordering by SavedReportID keeps the two reports in insertion order, so the
                // report of user 2 comes first in the joined text.
                var list = new CMS.DataEngine.InfoObjectCollection("reporting.savedreportlist") { OrderBy = "SavedReportID" };
                return string.Join(",", list.Cast<CMS.DataEngine.BaseInfo>().Select(r => r.GetValue("SavedReportTitle") + "=" + r.GetValue("UserName")));
            }
        }


        [Fact]
        public void J43_LoadDataResolvesMacrosAndParametersAndSavedReportsListUsers()
        {
            var host = SiteHost.Create();
            host.Request("GET", "/CMSMessages/Information.aspx"); // the application start registers the object types
            Assert.Equal("editor 3", host.Eval(new Case().LoadData));
            Assert.Equal("Report 2=administrator,Report 3=editor", host.Eval(new Case().SavedReports));
        }
    }
}
