using CMS.GlobalHelper;
using CMS.Helpers;

namespace CMS.PortalControls
{
    /// <summary>
    /// Editable property type.
    /// </summary>
    public enum EditablePropertyTypeEnum
    {
        /// <summary>
        /// Textbox.
        /// </summary>
        [EnumStringRepresentation("textbox")]
        [EnumDefaultValue]
        TextBox,

        /// <summary>
        /// Textarea.
        /// </summary>
        [EnumStringRepresentation("textarea")]
        TextArea,

        /// <summary>
        /// Form control.
        /// </summary>
        [EnumStringRepresentation("formcontrol")]
        FormControl,

        /// <summary>
        /// Image.
        /// </summary>
        [EnumStringRepresentation("image")]
        Image,

        /// <summary>
        /// Color.
        /// </summary>
        [EnumStringRepresentation("color")]
        Color,
    }
}
