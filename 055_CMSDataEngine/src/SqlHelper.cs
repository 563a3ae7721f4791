using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// SQL text helpers.
    /// </summary>
    public static class SqlHelper
    {
        /// <summary>
        /// The two where conditions joined with AND; an empty one gives the other.
        /// </summary>
        public static string AddWhereCondition(string original, string condition)
        {
            return SqlHelperClass.AddWhereCondition(original, condition);
        }


        /// <summary>
        /// The text safe inside a SQL string literal: quotes doubled.
        /// </summary>
        public static string EscapeQuotes(string text)
        {
            return SqlHelperClass.GetSafeQueryString(text, false);
        }


        /// <summary>
        /// The text safe inside a SQL string literal (SqlHelperClass.GetSafeQueryString).
        /// </summary>
        public static string GetSafeQueryString(string text, bool escapeLikePatterns)
        {
            return SqlHelperClass.GetSafeQueryString(text, escapeLikePatterns);
        }


        /// <summary>
        /// True when the connection string of the database is set.
        /// </summary>
        public static bool IsDatabaseAvailable => ConnectionHelper.IsConnectionStringInitialized;


        /// <summary>
        /// The condition "column IN ('value', ...)" (NOT IN when negated; N'...' literals with
        /// useUnicode); no values give a condition that matches nothing (everything when negated).
        /// </summary>
        public static string GetWhereCondition(string columnName, System.Collections.Generic.IEnumerable<string> values, bool useUnicode, bool negation)
        {
            string list = string.Join(",", System.Linq.Enumerable.Select(values, v => (useUnicode ? "N'" : "'") + EscapeQuotes(v) + "'"));
            if (list == "")
            {
                return negation ? "1 = 1" : "1 = 0";
            }
            return columnName + (negation ? " NOT IN (" : " IN (") + list + ")";
        }
    }
}
