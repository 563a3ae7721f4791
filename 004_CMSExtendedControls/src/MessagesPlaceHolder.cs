using System.Web.UI;
using System.Web.UI.WebControls;

namespace CMS.ExtendedControls
{
    /// <summary>
    /// Place of a control's messages: information, confirmation, warning and error labels.
    /// </summary>
    public class MessagesPlaceHolder : PlaceHolder, IShortID
    {
        private Label mInfoLabel, mErrorLabel, mWarningLabel, mConfirmationLabel;


        /// <summary>Short client ID.</summary>
        public string ShortID { get; set; }

        /// <summary>True on the live site.</summary>
        public bool IsLiveSite { get; set; }

        /// <summary>True to render the basic (live site) styles.</summary>
        public bool BasicStyles { get; set; }

        /// <summary>Horizontal offset of the messages.</summary>
        public int OffsetX { get; set; }

        /// <summary>Vertical offset of the messages.</summary>
        public int OffsetY { get; set; }

        /// <summary>True to place the messages relatively to the control.</summary>
        public bool UseRelativePlaceHolder { get; set; }

        /// <summary>Label of the information.</summary>
        public Label InfoLabel => EnsureLabel(ref mInfoLabel, "lblInfo", "InfoLabel");

        /// <summary>Label of the errors.</summary>
        public Label ErrorLabel => EnsureLabel(ref mErrorLabel, "lblError", "ErrorLabel");

        /// <summary>Label of the warnings.</summary>
        public Label WarningLabel => EnsureLabel(ref mWarningLabel, "lblWarning", "WarningLabel");

        /// <summary>Label of the confirmations.</summary>
        public Label ConfirmationLabel => EnsureLabel(ref mConfirmationLabel, "lblConfirmation", "ConfirmationLabel");


        private Label EnsureLabel(ref Label label, string id, string cssClass)
        {
            if (label == null)
            {
                label = new Label { ID = id, CssClass = cssClass, EnableViewState = false, Visible = false };
                Controls.Add(label);
            }
            return label;
        }


        private static void Show(Label label, string text, string tooltipText)
        {
            label.Text = text;
            label.ToolTip = tooltipText;
            label.Visible = !string.IsNullOrEmpty(text);
        }


        private static void Add(Label label, string text, string separator, bool prepend)
        {
            if (!string.IsNullOrEmpty(label.Text))
            {
                text = prepend ? text + separator + label.Text : label.Text + separator + text;
            }
            Show(label, text, label.ToolTip);
        }


        /// <summary>Shows the confirmation (a persistent one is not hidden by a later postback).</summary>
        public void ShowConfirmation(string text, bool persistent) => Show(ConfirmationLabel, text, null);

        /// <summary>Shows the information.</summary>
        public void ShowInformation(string text, string tooltipText, bool persistent) => Show(InfoLabel, text, tooltipText);

        /// <summary>Shows the error with its description.</summary>
        public void ShowError(string text, string description, string tooltipText) => Show(ErrorLabel, string.IsNullOrEmpty(description) ? text : text + " " + description, tooltipText);

        /// <summary>Shows the warning with its description.</summary>
        public void ShowWarning(string text, string description, string tooltipText) => Show(WarningLabel, string.IsNullOrEmpty(description) ? text : text + " " + description, tooltipText);

        /// <summary>Appends the information.</summary>
        public void AddInformation(string text, string separator) => Add(InfoLabel, text, separator, false);

        /// <summary>Appends the error.</summary>
        public void AddError(string text, string separator) => Add(ErrorLabel, text, separator, false);

        /// <summary>Puts the error before the shown ones.</summary>
        public void PrependError(string text, string separator) => Add(ErrorLabel, text, separator, true);

        /// <summary>Appends the warning.</summary>
        public void AddWarning(string text, string separator) => Add(WarningLabel, text, separator, false);

        /// <summary>Appends the confirmation.</summary>
        public void AddConfirmation(string text, string separator) => Add(ConfirmationLabel, text, separator, false);
    }


    /// <summary>
    /// Page of the administration with its messages placeholder.
    /// </summary>
    public interface IAdminPage
    {
        /// <summary>Messages placeholder of the page.</summary>
        MessagesPlaceHolder MessagesPlaceHolder { get; }
    }


    /// <summary>
    /// User control of the CMS with its messages placeholder.
    /// </summary>
    public class AbstractUserControl : UserControl
    {
        /// <summary>Messages placeholder of the control, null for the parent's.</summary>
        public virtual MessagesPlaceHolder MessagesPlaceHolder { get; set; }
    }
}
