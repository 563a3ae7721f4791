using System;

namespace CMS.ImportExport
{
    /// <summary>
    /// Object type enum for import/export.
    /// </summary>
    public enum ObjectTypeEnum
    {
        /// <summary>
        /// Values are implicit from zero, so inserting or reordering members changes the numbers of
        /// all later members.
        /// </summary>
        Stylesheet,
        DocumentType,
        LocalEmailTemplate,
        GlobalEmailTemplate,
        PageLayout,
        PageTemplate,
        WebpartContainer,
        Webpart,
        Workflow,
        InlineControl,
        FormUserControl,
        Report,
        Unspecified
    }


    /// <summary>
    /// Import type enum for import/export.
    /// </summary>
    public enum ImportTypeEnum
    {
        /// <summary>
        /// Members take implicit values zero to two in this order.
        /// </summary>
        OverwriteAll,
        OnlySelected,
        DoNotOverwrite
    }
}
