/*
 * Exercises the code-generator wizard. It checks the table list and database name from KFHelper,
 * and the mapping of SQL types to .NET types and controls in ColumnInfoProvider. It steps a
 * two-step wizard whose validity is driven by Context.Items, carrying the class ID across requests
 * in the session. It also saves a column's resource string and reads it back by key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using CMS.GalvoLix;
using CMS.ResourceManager;

using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The code-generator wizard (036): tables, column types, steps, the session's KFInfo, resource strings (read back through ResHelper).
    /// </summary>
    public class GalvoLixTests
    {
        // Each step is valid when the request's item "valid" is true
        private const string StepControl = "<%@ Control Language=\"C#\" Inherits=\"CMS.GalvoLix.KenticoFactoryStep\" %>"
            + "<script runat=\"server\">public override bool ValidateStep() { return (bool)Context.Items[\"valid\"]; } public override bool ProcessStep() { return true; }</script>";

        // Steps forward (refused, then allowed) and back, and keeps the class ID in the session's KFInfo
        private const string WizardPage = "<%@ Page Language=\"C#\" %><script runat=\"server\">protected override void OnLoad(EventArgs e) { base.OnLoad(e); "
            + "var wizard = new CMS.GalvoLix.KenticoFactoryWizard(); Controls.Add(wizard); "
            + "wizard.Steps = new System.Collections.Generic.List<CMS.GalvoLix.KFStepInfo> { new CMS.GalvoLix.KFStepInfo { ControlPath = \"~/step.ascx\" }, new CMS.GalvoLix.KFStepInfo { ControlPath = \"~/step.ascx\" } }; "
            + "string log = wizard.KFInfoObj.ClassID + \":\"; "
            + "Context.Items[\"valid\"] = false; wizard.ButtonNextClickAction(); log += wizard.CurrentStepIndex; "
            + "Context.Items[\"valid\"] = true; wizard.ButtonNextClickAction(); log += wizard.CurrentStepIndex; "
            + "wizard.ButtonBackClickAction(); log += wizard.CurrentStepIndex; "
            + "wizard.KFInfoObj.ClassID = 7; Response.Write(log); }</script>";


        /// <summary>
        /// The resource key and text are made settable, so a column can be built with them in an
        /// initializer.
        /// </summary>
        private class ResourceColumn : ColumnEdit
        {
            public override string ResKey { get; set; }
            public override string ResText { get; set; }
        }


        /// <summary>
        /// The methods of Case are handed to host.Eval as delegates and run inside the site.
        /// </summary>
        [Serializable]
        private class Case
        {
            public string Tables()
            {
                DataSet ds = KFHelper.GetTables();
                var names = ds.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["TABLE_NAME"]).ToList();
                // The result reads "True True True" only if both tables are listed and the
                // database name ends in CMS.db.
                return names.Contains("CMS_User") + " " + names.Contains("Reporting_SavedReport") + " " + KFHelper.GetDatabaseName().EndsWith("CMS.db");
            }


            public string SaveColumnDetails()
            {
                var column = new ResourceColumn { ResKey = "kf.column.name", ResText = "Name", CultureCode = "en-US" };
                column.SaveColumnDetails();
                // "bad key!" contains a space and "!", so it is refused as a code name;
                // ErrorMessage reports this instead of the string being saved.
                var bad = new ResourceColumn { ResKey = "bad key!", ResText = "x", CultureCode = "en-US" };
                bad.SaveColumnDetails();
                // The stored string is found by its key, then loaded through SqlResourceManager by
                // ID.
                DataSet ds = CMS.SettingsProvider.SqlHelperClass.ExecuteQuery("SELECT StringID FROM CMS_ResourceString WHERE StringKey = 'kf.column.name'", null, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery);
                ResourceStringInfo saved = SqlResourceManager.GetResourceStringInfo(Convert.ToInt32(ds.Tables[0].Rows[0][0]));
                // For the valid column, the error part is empty, leaving a space before the "|";
                // after the "|" comes the invalid column's message.
                return CMS.GlobalHelper.ResHelper.GetString("kf.column.name") + " " + saved.StringKey + "=" + saved.TranslationText + "@" + saved.UICultureCode + " " + (column.ErrorMessage ?? "") + "|" + bad.ErrorMessage;
            }
        }


        [Fact]
        public void J45_TablesColumnTypesWizardStepsAndResourceStrings()
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "wizard.aspx", WizardPage }, { "step.ascx", StepControl } });
            Assert.Equal("True True True", host.Eval(new Case().Tables));

            var columns = new Hashtable();
            foreach (string name in new[] { "Name", "Enabled", "Created" })
            {
                ColumnInfoProvider.SetColumnInfo(columns, new ColumnInfo { ColumnName = name });
            }
            // SetDependentProperties derives the .NET type from the SQL type: nvarchar(200) gives
            // string, bit gives bool, and datetime gives DateTime.
            ColumnInfoProvider.SetDependentProperties(columns, "Name", "nvarchar(200)");
            ColumnInfoProvider.SetDependentProperties(columns, "Enabled", "bit");
            ColumnInfoProvider.SetDependentProperties(columns, "Created", "datetime");
            Assert.Equal("string bool DateTime", string.Join(" ", new[] { "Name", "Enabled", "Created" }.Select(n => ColumnInfoProvider.GetColumnInfo(columns, n).SystemDataType)));
            // A bit column is edited with a check box.
            Assert.Equal(ControlTypeEnum.CheckBox, ColumnInfoProvider.GetColumnInfo(columns, "Enabled").ControlType);

            var first = host.Request("GET", "/wizard.aspx");
            // "0:010" is ClassID 0, then index 0 after the refused Next, 1 after the allowed Next,
            // and 0 after Back.
            Assert.Equal("0:010", first.Body);
            // Only the session cookie's name=value pair before the first ";" is sent back.
            string session = first.Headers["Set-Cookie"].Split(';')[0];
            // The second request in the same session starts with ClassID 7, the value the first
            // request left in the session's KFInfo.
            Assert.StartsWith("7:", host.Request("GET", "/wizard.aspx", "", null, new Dictionary<string, string> { { "Cookie", session } }).Body);

            Assert.Equal("Name kf.column.name=Name@en-US |The key of the string is not a valid code name.", host.Eval(new Case().SaveColumnDetails));
        }
    }
}
