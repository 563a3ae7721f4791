namespace CMS.SiteProvider
{
    /// <summary>
    /// Security helpers.
    /// </summary>
    public static partial class SecurityHelper
    {
        /// <summary>
        /// Escapes the LIKE pattern characters of the text so that they match themselves: "_" as "[_]", "%" as "[%]", "[" as "[[]".
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="escapeUnderscore">Escape "_"</param>
        /// <param name="escapePercentage">Escape "%"</param>
        /// <param name="escapeSquareBrackets">Escape "["</param>
        public static string EscapeLikeQueryPatterns(string text, bool escapeUnderscore, bool escapePercentage, bool escapeSquareBrackets)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            if (escapeSquareBrackets)
            {
                text = text.Replace("[", "[[]");
            }
            if (escapeUnderscore)
            {
                text = text.Replace("_", "[_]");
            }
            if (escapePercentage)
            {
                text = text.Replace("%", "[%]");
            }
            return text;
        }
    }
}
