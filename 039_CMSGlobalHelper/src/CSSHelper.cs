using System.Text.RegularExpressions;

using CMS.SettingsProvider;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Style sheet helpers.
    /// </summary>
    public static class CSSHelper
    {
        private static readonly Regex mCharset = new Regex(@"@charset\s+(""[^""]*""|'[^']*')\s*;[ \t]*(\r?\n)?", RegexOptions.IgnoreCase);


        /// <summary>
        /// True if macros are resolved in style sheets (settings key CMSResolveMacrosInCSS, default false).
        /// </summary>
        public static bool ResolveMacrosInCSS
        {
            get
            {
                return SettingsKeyProvider.GetBoolValue("CMSResolveMacrosInCSS");
            }
        }


        /// <summary>
        /// The style sheet without its @charset declarations, so that joined style sheets stay valid
        /// (a @charset rule is allowed only at the very start of a style sheet).
        /// </summary>
        /// <param name="css">Style sheet</param>
        public static string TrimCharset(string css)
        {
            if (string.IsNullOrEmpty(css))
            {
                return css;
            }

            return mCharset.Replace(css, "");
        }
    


        /// <summary>
        /// The style sheet in a style element.
        /// </summary>
        public static string GetStyle(string stylesheet)
        {
            return "<style type=\"text/css\">\r\n" + stylesheet + "\r\n</style>";
        }


        /// <summary>
        /// Link element of the style sheet's URL.
        /// </summary>
        public static string GetCSSFileLink(string url)
        {
            return "<link href=\"" + url + "\" type=\"text/css\" rel=\"stylesheet\" />";
        }
    }
}
