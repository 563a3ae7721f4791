namespace CMS.ExtendedControls
{
    /// <summary>
    /// Contract a rich text editor control must meet so pages can host it without knowing its type.
    /// Several members are write-only, so callers can set them but cannot read them back.
    /// </summary>
    public interface IHtmlEditor
    {
        /// <summary>
        /// Enable/Disables editor
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets editor html
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// Returns the resolved content
        /// for editor with resolved macros.
        /// </summary>
        string ResolvedValue { get; set; }

        /// <summary>
        /// Determines if on-line designer should be used
        /// </summary>
        bool IsLiveSite { set; }

        /// <summary>
        /// Control ID
        /// </summary>
        string ID { get; set; }

        /// <summary>
        /// Resolved editor client id
        /// </summary>
        string ClientID { get; }

        /// <summary>
        /// Auto detect language
        /// </summary>
        bool AutoDetectLanguage { set; }

        /// <summary>
        /// Default language
        /// </summary>
        string DefaultLanguage { set; }

        /// <summary>
        /// Editor base path (Editor root folder)
        /// </summary>
        string BasePath { get; set; }

        /// <summary>
        /// Editor default start path
        /// </summary>
        string StartingPath { set; }

        /// <summary>
        /// Additional dialog parameters
        /// </summary>
        string DialogParameters { set; }

        /// <summary>
        /// Editor width
        /// </summary>
        System.Web.UI.WebControls.Unit Width { get; set; }

        /// <summary>
        /// Editor height
        /// </summary>
        System.Web.UI.WebControls.Unit Height { get; set; }

        /// <summary>
        /// Editor css class
        /// </summary>
        string CssClass { get; set; }

        /// <summary>
        /// Attributes collection
        /// </summary>
        System.Web.UI.AttributeCollection Attributes { get; }

        /// <summary>
        /// Get or set toolbar location.
        /// Possible values: Top, Bottom
        /// </summary>
        string ToolbarLocation { get; set; }

        /// <summary>
        /// Toolbar set
        /// </summary>
        string ToolbarSet { get; set; }

        /// <summary>
        /// Path to editor area css styles
        /// </summary>
        string EditorAreaCSS { set; }

        /// <summary>
        /// Editor configuration
        /// </summary>
        IHtmlEditorConfiguration Config { get; }
               
        /// <summary>
        /// Media dialog configuration
        /// </summary>
        DialogConfiguration MediaDialogConfig { get; set; }

        /// <summary>
        /// Link dialog configuration
        /// </summary>
        DialogConfiguration LinkDialogConfig { get; set; }

        /// <summary>
        /// Query insert dialog configuration
        /// </summary>
        DialogConfiguration QuickInsertConfig { get; set; }


    }
}
