using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CMS.ExtendedControls
{
    /// <summary>
    /// Panel with a short client ID.
    /// </summary>
    public class CMSPanel : Panel, IShortID
    {
        /// <summary>Short client ID.</summary>
        public string ShortID { get; set; }


        /// <summary>
        /// Sets the short ID.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            ControlsExtensions.SetShortID(this);
            base.OnInit(e);
        }
    }


    /// <summary>
    /// Link button with a localized text ("{$key$}" macros are resolved).
    /// </summary>
    public class LocalizedLinkButton : LinkButton
    {
        /// <summary>Resource string key of the text.</summary>
        public string ResourceString { get; set; }


        /// <summary>
        /// Renders the localized text.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            Text = string.IsNullOrEmpty(ResourceString) ? CMS.GlobalHelper.ResHelper.LocalizeString(Text) : CMS.GlobalHelper.ResHelper.GetString(ResourceString);
            base.Render(writer);
        }
    }


    /// <summary>
    /// Mode of a form.
    /// </summary>
    public enum FormModeEnum
    {
        /// <summary>Inserting a new object.</summary>
        Insert = 0,

        /// <summary>Updating the object.</summary>
        Update = 1,

        /// <summary>Inserting a new culture version.</summary>
        InsertNewCultureVersion = 2
    }


    /// <summary>
    /// Configuration of an HTML editor.
    /// </summary>
    public interface IHtmlEditorConfiguration
    {
        /// <summary>Name of the toolbar set.</summary>
        string ToolbarSet { get; set; }
    }


    /// <summary>
    /// Configuration of a selection dialog (media, links, quick insert) of an HTML editor.
    /// </summary>
    public class DialogConfiguration
    {
        /// <summary>Tabs the dialog hides.</summary>
        public string HideTabs { get; set; }
    }
}
