/*
 * Covers forms from two sides. One page hosts a BasicForm with a mode switch, a messages
 * placeholder and an inheritable control, and is rendered in simple and advanced mode. Forms
 * stores an alternative form and a parent and child form control, then runs the parameter refresh.
 * It returns the stored results joined with "|" for comparison.
 */
using System.Collections.Generic;

using CMS.DataEngine;
using CMS.FormEngine;
using CMS.FormEngine.Internal;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Forms (006, 007): the mode switch, the inheritable control, messages of the form, alternative forms and the
    /// refresh of the form controls' parameters.
    /// </summary>
    public class FormControlsTests
    {
        /// <summary>
        /// Fields: Name always shows, Notes is hidden in simple mode, and Hidden is never visible.
        /// The query string "simple=1" switches on simple mode. The placeholder is added before the
        /// switch and the form. The error is raised in OnLoadComplete, once every control is in
        /// place. After the form, the page writes the decorated control's Value and Enabled.
        /// </summary>
        private const string Page = "<%@ Page Language=\"C#\" %><%@ Import Namespace=\"CMS.FormControls\" %>"
            + "<script runat=\"server\">BasicForm form; FormEngineUserControl decorated; "
            + "protected override void OnInit(EventArgs e) { base.OnInit(e); "
            + "form = new BasicForm { ID = \"f\", AllowModeSwitch = true, IsLiveSite = false, FormInformation = new CMS.FormEngine.FormInfo(\"<form><field column='Name' /><field column='Notes' displayinsimplemode='false' /><field column='Hidden' visible='false' /></form>\") }; "
            + "var sw = new FormModeSwitch { ID = \"sw\", SimpleMode = Request.QueryString[\"simple\"] == \"1\" }; sw.AddForm(form); "
            + "frm.Controls.Add(new CMS.ExtendedControls.MessagesPlaceHolder { ID = \"mph\" }); frm.Controls.Add(sw); frm.Controls.Add(form); "
            + "decorated = new FormEngineUserControl { ID = \"dec\", Value = \"\" }; "
            + "frm.Controls.Add(new InheritableUserControl(decorated) { ID = \"inh\", ParentValue = \"P\", InheritingValue = \"\" }); } "
            + "protected override void OnLoadComplete(EventArgs e) { base.OnLoadComplete(e); form.ShowError(\"Bad\"); }</script>"
            + "<form id=\"frm\" runat=\"server\"></form>|<%= decorated.Value %>|<%= decorated.Enabled %>";


        [Fact]
        public void J39_SimpleModeHidesFieldsInheritableTakesParentValueAndErrorReachesThePlaceholder()
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "form.aspx", Page } });

            // The same page is requested twice, so only the simple flag differs between the two
            // bodies.
            string simple = host.Request("GET", "/form.aspx", "simple=1").Body;
            string advanced = host.Request("GET", "/form.aspx").Body;

            // The form's error reaches the messages placeholder's error label.
            Assert.Contains("<span id=\"lblError\" class=\"ErrorLabel\">Bad</span>", simple);
            Assert.Contains("id=\"f_Name\"", simple);
            Assert.DoesNotContain("f_Notes", simple);
            Assert.Contains("id=\"f_Notes\"", advanced);
            Assert.DoesNotContain("f_Hidden", advanced);
            // The inheriting value is empty, so the decorated control takes the parent value "P"
            // and is disabled.
            Assert.EndsWith("</form>|P|False", simple);
        }


        private static string Forms()
        {
            // The alternative form is given a display name before Insert.
            var alternative = new AlternativeFormInfo { FormName = "short", FormDefinition = "<form />" };
            alternative.SetValue("FormDisplayName", "Short");
            alternative.Insert();
            // The first row of the select-all query is the alternative form inserted just above.
            var row = ConnectionHelper.ExecuteQuery("cms.alternativeform.selectall", null).Tables[0].Rows[0];

            var parent = new FormUserControlInfo { UserControlCodeName = "text", UserControlDisplayName = "Text", UserControlParameters = "<form><field column=\"a\" columntype=\"text\" /><field column=\"b\" columntype=\"text\" maxvalue=\"5\" /></form>" };
            parent.Insert();
            // Child and parent parameters differ only in b's maxvalue, 9 against 5.
            var child = new FormUserControlInfo { UserControlCodeName = "longtext", UserControlDisplayName = "Long text", UserControlParentID = parent.UserControlID, UserControlParameters = "<form><field column=\"a\" columntype=\"text\" /><field column=\"b\" columntype=\"text\" maxvalue=\"9\" /></form>" };
            child.Insert();

            // After the refresh, the child stores only the fields that differ from the parent
            // (here just b), while the parent keeps both fields with every attribute written out.
            BackwardCompatibilityImportHelper.RefreshFormControlsParameters();

            // The same row resolves to the alternative form through "AlternativeForm.Form" and to
            // nothing through "cms.class".
            return ((AlternativeFormInfo)AlternativeFormObjectType.GetObject(row, "AlternativeForm.Form")).FormName + "|" + (AlternativeFormObjectType.GetObject(row, "cms.class") == null) + "|"
                + FormUserControlInfoProvider.GetFormUserControlInfo(child.UserControlID).UserControlParameters + "|" + FormUserControlInfoProvider.GetFormUserControlInfo(parent.UserControlID).UserControlParameters;
        }


        [Fact]
        public void AlternativeFormIsFoundByItsTypeAndRefreshStoresTheDifferenceFromTheParent()
        {
            var host = SiteHost.Start();

            Assert.Equal("short|True|<form><field column=\"b\" columntype=\"text\" minvalue=\"\" maxvalue=\"9\" visible=\"true\" displayinsimplemode=\"true\" /></form>|"
                + "<form><field column=\"a\" columntype=\"text\" minvalue=\"\" maxvalue=\"\" visible=\"true\" displayinsimplemode=\"true\" /><field column=\"b\" columntype=\"text\" minvalue=\"\" maxvalue=\"5\" visible=\"true\" displayinsimplemode=\"true\" /></form>", host.Eval(Forms));
        }
    }
}
