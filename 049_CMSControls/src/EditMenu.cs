using System;
using System.Web.UI.WebControls;

using CMS.ExtendedControls;
using CMS.PortalControls;

namespace CMS.Controls
{
    /// <summary>
    /// Menu of the edit mode (~/CMSModules/Content/Controls/EditMenu.ascx): the save button saves the page's document through
    /// its document manager.
    /// </summary>
    public class EditMenu : AbstractUserControl, IShortID
    {
        /// <summary>Short client ID.</summary>
        public string ShortID { get; set; }

        /// <summary>Show the properties action.</summary>
        public bool ShowProperties { get; set; }

        /// <summary>Show the spell check action.</summary>
        public bool ShowSpellCheck { get; set; }

        /// <summary>Show the save action.</summary>
        public bool ShowSave { get; set; } = true;

        /// <summary>Show the check-out action.</summary>
        public bool ShowCheckOut { get; set; }

        /// <summary>Show the check-in action.</summary>
        public bool ShowCheckIn { get; set; }

        /// <summary>Show the undo check-out action.</summary>
        public bool ShowUndoCheckOut { get; set; }

        /// <summary>Node of the edited document.</summary>
        public int NodeID { get; set; }

        /// <summary>Culture of the edited document.</summary>
        public string CultureCode { get; set; }

        /// <summary>Use small icons.</summary>
        public bool UseSmallIcons { get; set; }

        /// <summary>True on the live site.</summary>
        public bool IsLiveSite { get; set; }


        /// <summary>
        /// Adds the save button.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            var save = new LinkButton { ID = "btnSave", Text = CMS.GlobalHelper.ResHelper.GetString("general.save"), CssClass = "MenuItemEdit", Visible = ShowSave };
            save.Click += (sender, args) => (Page as ICMSPage)?.DocumentManager?.SaveDocument();
            Controls.Add(save);
        }
    }
}
