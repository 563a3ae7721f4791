using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

using CMS.FormEngine;

namespace CMS.FormControls
{
    /// <summary>
    /// Form of the fields of a form definition: a row with the field's label and editing box for each visible
    /// field; in simple mode, only the fields displayed in simple mode.
    /// </summary>
    public class BasicForm : CMSBaseForm
    {
        private readonly HashSet<string> mHiddenFields = new HashSet<string>(StringComparer.OrdinalIgnoreCase);


        /// <summary>Form definition of the fields.</summary>
        public FormInfo FormInformation { get; set; }

        /// <summary>True if the form can switch between simple and advanced mode.</summary>
        public bool AllowModeSwitch { get; set; }

        /// <summary>True in simple mode.</summary>
        public bool IsSimpleMode { get; set; }


        /// <summary>
        /// Renders as a div.
        /// </summary>
        protected override HtmlTextWriterTag TagKey => HtmlTextWriterTag.Div;


        /// <summary>
        /// Hides the fields not displayed in simple mode while in simple mode, shows them otherwise.
        /// </summary>
        public void ProcessSimpleModeVisibility()
        {
            mHiddenFields.Clear();
            if (IsSimpleMode && (FormInformation != null))
            {
                mHiddenFields.UnionWith(FormInformation.ItemsList.OfType<FormFieldInfo>().Where(f => !f.DisplayInSimpleMode).Select(f => f.Name));
            }
        }


        /// <summary>
        /// Creates the field rows again.
        /// </summary>
        public void ReloadData()
        {
            ChildControlsCreated = false;
            EnsureChildControls();
        }


        /// <summary>
        /// Forgets the posted state of the fields.
        /// </summary>
        public void ClearState()
        {
            ClearChildViewState();
        }


        /// <summary>
        /// Creates the row of each visible field, then the messages placeholder.
        /// </summary>
        protected override void CreateChildControls()
        {
            Controls.Clear();
            foreach (var field in (FormInformation?.ItemsList ?? new List<FormItem>()).OfType<FormFieldInfo>().Where(f => f.Visible && !mHiddenFields.Contains(f.Name)))
            {
                var row = new Panel { CssClass = "EditingFormRow" };
                row.Controls.Add(new Label { ID = "lbl" + field.Name, Text = field.Name, CssClass = "EditingFormLabel" });
                row.Controls.Add(new TextBox { ID = field.Name });
                Controls.Add(row);
            }
            LoadForm();
        }
    }
}
