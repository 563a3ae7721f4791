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


        /// <summary>
        /// Who may do the action of the position (1 is the last digit, 4 the thousands one) of the access number.
        /// </summary>
        public static CMS.DataEngine.SecurityAccessEnum GetSecurityAccessEnum(int access, int position)
        {
            return (CMS.DataEngine.SecurityAccessEnum)(access / (int)System.Math.Pow(10, position - 1) % 10);
        }


        /// <summary>
        /// The access number with the digit of the position set to the value.
        /// </summary>
        public static int SetSecurityAccessEnum(int access, CMS.DataEngine.SecurityAccessEnum value, int position)
        {
            int unit = (int)System.Math.Pow(10, position - 1);
            return access - (access / unit % 10) * unit + (int)value * unit;
        }
    }
}
