namespace CMS.SiteProvider
{
    /// <summary>
    /// Security helpers.
    /// </summary>
    public static partial class SecurityHelper
    {
        /// <summary>
        /// Pattern an ORDER BY clause from macro input must match (SqlSecurityHelper.OrderByRegex).
        /// </summary>
        public static System.Text.RegularExpressions.Regex OrderByRegex
        {
            get { return CMS.DataEngine.SqlSecurityHelper.OrderByRegex; }
        }


        /// <summary>
        /// Pattern a column list from macro input must match (SqlSecurityHelper.ColumnsRegex).
        /// </summary>
        public static System.Text.RegularExpressions.Regex ColumnsRegex
        {
            get { return CMS.DataEngine.SqlSecurityHelper.ColumnsRegex; }
        }


        /// <summary>
        /// Pattern a WHERE condition from macro input must match (SqlSecurityHelper.WhereRegex).
        /// </summary>
        public static System.Text.RegularExpressions.Regex WhereRegex
        {
            get { return CMS.DataEngine.SqlSecurityHelper.WhereRegex; }
        }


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
