namespace CMS.Controls
{
    /// <summary>
    /// Editor of an editable region.
    /// </summary>
    public enum CMSEditableRegionTypeEnum
    {
        /// <summary>One-line text box.</summary>
        TextBox = 0,

        /// <summary>Multi-line text area.</summary>
        TextArea = 1,

        /// <summary>HTML editor.</summary>
        HtmlEditor = 2
    }
}
