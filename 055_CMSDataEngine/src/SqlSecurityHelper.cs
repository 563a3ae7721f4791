using System.Text.RegularExpressions;

namespace CMS.DataEngine
{
    /// <summary>
    /// Patterns that SQL parts coming from users (macros) must match to be used; a match means safe.
    /// </summary>
    public static class SqlSecurityHelper
    {
        // A column: a name or a [bracketed] name, optionally qualified by dots
        private const string COLUMN = @"(\w+|\[[^\]]+\])(\s*\.\s*(\w+|\[[^\]]+\]))*";

        private static readonly Regex mOrderByRegex = new Regex(@"^\s*" + COLUMN + @"(\s+(ASC|DESC))?(\s*,\s*" + COLUMN + @"(\s+(ASC|DESC))?)*\s*$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private const string COLUMN_ITEM = @"(\*|" + COLUMN + @"(\s*\.\s*\*)?(\s+AS\s+(\w+|\[[^\]]+\]))?)";

        private static readonly Regex mColumnsRegex = new Regex(@"^\s*" + COLUMN_ITEM + @"(\s*,\s*" + COLUMN_ITEM + @")*\s*$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        // No statement separators, comments, extended or system procedures, or statements inside the condition
        private static readonly Regex mWhereRegex = new Regex(@"^(?!.*(;|--|/\*|\*/|\bxp_|\bsp_|\b(EXEC|EXECUTE|DROP|ALTER|CREATE|INSERT|UPDATE|DELETE|TRUNCATE|GRANT|DECLARE|SHUTDOWN|SELECT)\b)).*$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Singleline);


        /// <summary>
        /// Safe ORDER BY: columns separated by commas, each optionally ASC or DESC.
        /// </summary>
        public static Regex OrderByRegex
        {
            get
            {
                return mOrderByRegex;
            }
        }


        /// <summary>
        /// Safe column list: columns or * separated by commas, each optionally with an AS alias.
        /// </summary>
        public static Regex ColumnsRegex
        {
            get
            {
                return mColumnsRegex;
            }
        }


        /// <summary>
        /// Safe WHERE condition: no ;, comments, xp_/sp_ procedures, or statement keywords (SELECT included).
        /// </summary>
        public static Regex WhereRegex
        {
            get
            {
                return mWhereRegex;
            }
        }
    }
}
