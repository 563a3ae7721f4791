using CMS.GlobalHelper;

namespace CMS.MacroEngine
{
    /// <summary>
    /// Application-wide switches of the macro sources, from the app settings CMSAllowQueryMacros, CMSAllowCookieMacros and CMSAllowCustomMacros (default true).
    /// </summary>
    public static class MacroStaticSettings
    {
        private static bool? mAllowQueryMacros;
        private static bool? mAllowCookieMacros;
        private static bool? mAllowCustomMacros;


        /// <summary>
        /// If true, query string values are available to the macros.
        /// </summary>
        public static bool AllowQueryMacros
        {
            get { return mAllowQueryMacros ?? (mAllowQueryMacros = Read("CMSAllowQueryMacros")).Value; }
            set { mAllowQueryMacros = value; }
        }


        /// <summary>
        /// If true, cookie values are available to the macros.
        /// </summary>
        public static bool AllowCookieMacros
        {
            get { return mAllowCookieMacros ?? (mAllowCookieMacros = Read("CMSAllowCookieMacros")).Value; }
            set { mAllowCookieMacros = value; }
        }


        /// <summary>
        /// If true, custom macros are resolved.
        /// </summary>
        public static bool AllowCustomMacros
        {
            get { return mAllowCustomMacros ?? (mAllowCustomMacros = Read("CMSAllowCustomMacros")).Value; }
            set { mAllowCustomMacros = value; }
        }


        private static bool Read(string key)
        {
            return ValidationHelper.GetBoolean(SettingsHelper.AppSettings[key], true);
        }
    }
}
