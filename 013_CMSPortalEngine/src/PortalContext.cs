using System;

using CMS.GlobalHelper;

namespace CMS.PortalEngine
{
    /// <summary>
    /// Portal state of the current visitor: the view mode, kept in the session.
    /// </summary>
    public static class PortalContext
    {
        private const string VIEW_MODE_KEY = "CMSViewMode";


        /// <summary>
        /// The visitor's view mode; the live site when none is set (or outside a session).
        /// </summary>
        public static ViewModeEnum ViewMode
        {
            get
            {
                object mode = SessionHelper.GetValue(VIEW_MODE_KEY);
                return ((mode is ViewModeEnum) && ((ViewModeEnum)mode != ViewModeEnum.Unknown)) ? (ViewModeEnum)mode : ViewModeEnum.LiveSite;
            }
        }


        /// <summary>
        /// True when the editable controls of the page are hidden (their content is then kept when saving).
        /// </summary>
        public static bool EditableControlsHidden { get; set; }


        /// <summary>
        /// True when multivariate testing variants are shown (content of the variants is then kept when saving).
        /// </summary>
        public static bool MVTVariantsEnabled { get; set; }


        /// <summary>
        /// True when content personalization variants are shown (content of the variants is then kept when saving).
        /// </summary>
        public static bool ContentPersonalizationVariantsEnabled { get; set; }


        /// <summary>
        /// Sets the visitor's view mode.
        /// </summary>
        public static void SetViewMode(ViewModeEnum mode)
        {
            SessionHelper.SetValue(VIEW_MODE_KEY, mode);
        }
    

        /// <summary>
        /// Whether the view mode is the live site.
        /// </summary>
        public static bool IsLiveSite(this ViewModeEnum viewMode)
        {
            return viewMode == ViewModeEnum.LiveSite;
        }
}
}
