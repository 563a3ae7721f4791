using System;

namespace CMS.UIControls
{
    /// <summary>
    /// Tab codes of the document properties dialog: the numbers of PropertyTabEnum.
    /// </summary>
    public static class PropertyTabCode
    {
        /// <summary>
        /// Converts the code to the tab; an unknown code gives General.
        /// </summary>
        public static PropertyTabEnum ToEnum(int code)
        {
            return Enum.IsDefined(typeof(PropertyTabEnum), code) ? (PropertyTabEnum)code : PropertyTabEnum.General;
        }


        /// <summary>
        /// Converts the tab to its code.
        /// </summary>
        public static int FromEnum(PropertyTabEnum value)
        {
            return (int)value;
        }
    }
}
