using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

using CMS.PortalEngine;

namespace CMS.Controls
{
    /// <summary>
    /// Editable region of a page (a layout or a page can hold it): the page's region of its ID, shown as it is on the live
    /// site and in a text box in edit mode (a posted text is kept).
    /// </summary>
    public class CMSEditableRegion : Control, ICMSEditableControl, INamingContainer
    {
        private readonly TextBox mBox = new TextBox { ID = "box" };
        private string mContent = "";


        /// <summary>Editor of the region in edit mode: one-line text box, else a text area.</summary>
        public CMSEditableRegionTypeEnum RegionType { get; set; }

        /// <inheritdoc />
        public IPageManager PageManager { get; set; }


        /// <summary>
        /// True when the page manager edits the page.
        /// </summary>
        private bool IsEditing
        {
            get
            {
                var manager = PageManager ?? CMSControlsHelper.CurrentPageManager;
                return (manager != null) && (manager.ViewMode == ViewModeEnum.Edit);
            }
        }


        protected override void CreateChildControls()
        {
            mBox.TextMode = (RegionType == CMSEditableRegionTypeEnum.TextBox) ? TextBoxMode.SingleLine : TextBoxMode.MultiLine;
            Controls.Add(mBox);
        }


        /// <inheritdoc />
        public void LoadContent(PageInfo pageInfo)
        {
            EnsureChildControls();
            mContent = (string)pageInfo.EditableItems[ID] ?? "";
            if (!Page.IsPostBack)
            {
                mBox.Text = mContent;
            }
        }


        /// <inheritdoc />
        public void SaveContent(PageInfo pageInfo) => pageInfo.EditableItems[ID] = mBox.Text;

        /// <inheritdoc />
        public bool UsesHtmlEditor(string toolbarLocation) => false;

        /// <inheritdoc />
        public bool IsValid() => true;

        /// <inheritdoc />
        public List<string> GetSpellCheckFields() => null;


        /// <summary>
        /// Renders the text box in edit mode, else the content.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (IsEditing)
            {
                base.Render(writer);
            }
            else
            {
                writer.Write(mContent);
            }
        }
    }
}
