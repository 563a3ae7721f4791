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
        /// Sets the visitor's view mode.
        /// </summary>
        public static void SetViewMode(ViewModeEnum mode)
        {
            SessionHelper.SetValue(VIEW_MODE_KEY, mode);
        }
    }
}
