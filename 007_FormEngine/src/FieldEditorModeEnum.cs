/// <summary>
/// Values are plain numbers, not bit flags: SystemTable (0x3) equals ClassFormDefinition |
/// WebPartProperties.
/// </summary>
public enum FieldEditorModeEnum
{
    /// <summary>
    /// Class form.
    /// </summary>
    ClassFormDefinition = 0x1,

    /// <summary>
    /// Webpart edit form.
    /// </summary>
    WebPartProperties = 0x2,

    /// <summary>
    /// System table.
    /// </summary>
    SystemTable = 0x3,

    /// <summary>
    /// BizForm.
    /// </summary>
    BizFormDefinition = 0x4
}
