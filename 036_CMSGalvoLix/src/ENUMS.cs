/*
 * Enumerations for template kinds, message kinds and column control kinds, used by ColumnInfo and
 * ColumnInfoProvider.
 */
namespace CMS.GalvoLix
{
    /// <summary>
    /// Type of template
    /// </summary>
    public enum TemplateTypeEnum
    {
        InfoClass,
        InfoClassProperty,
        ProviderClass,
        ProviderClassOverloadedGetMethod,
        ListingPageASPX,
        ListingPageCS,
        ListingPageUnigridXML,
        ListingPageUnigridColumn,
        EditingFormAspx,
        /// <summary>
        /// The four EditingFormAspx control templates from here on are the ones
        /// SetDependentProperties assigns from a column's SQL type.
        /// </summary>
        EditingFormAspxTextBox,
        EditingFormAspxTextBoxMultiLine,
        EditingFormAspxCheckBox,
        EditingFormAspxDateTimePicker,
        EditingFormCs,
        EditingFormCsPropertyInit, 
        EditingFormCsControlInit,
        EditingFormCsNoUniqueColumnSetData,
        EditingFormCsOneUniqueColumnSetData,
        EditingFormCsLabelInit,
        BindingProviderClass
    }

    /// <summary>
    /// Type of message 
    /// </summary>
    public enum MessageTypeEnum
    {
        Info,
        Error
    }

    /// <summary>
    /// Type of control of a column
    /// </summary>
    public enum ControlTypeEnum
    {
        TextBox,
        /// <summary>
        /// SetDependentProperties never assigns TextBoxMultiLine; multi-line columns keep TextBox
        /// and differ only in ControlTemplateType.
        /// </summary>
        TextBoxMultiLine,
        CheckBox,
        DateTimePicker
    }
}
