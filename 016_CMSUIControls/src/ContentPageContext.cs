using System.Web.UI;

namespace CMS.UIControls
{
    #region "Enums"

    /// <summary>
    /// Actions for content moving / copying.
    /// </summary>
    public enum ContentActionEnum
    {
        /// <summary>
        /// Move node.
        /// </summary>
        Move = 0,

        /// <summary>
        /// Copy node.
        /// </summary>
        Copy = 1,

        /// <summary>
        /// Link document.
        /// </summary>
        LinkDoc = 2
    }


    /// <summary>
    /// Field editor modes.
    /// </summary>
    public enum FieldEditorSelectedModeEnum
    {
        /// <summary>
        /// SIMPLIFIED mode.
        /// </summary>
        Simplified = 0,


        /// <summary>
        /// ADVANCED mode.
        /// </summary>
        Advanced = 1
    }

    #endregion
}
