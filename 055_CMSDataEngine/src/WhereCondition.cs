using System;
using System.Globalization;

namespace CMS.DataEngine
{
    /// <summary>
    /// Where condition put together from column conditions joined with AND.
    /// </summary>
    public class WhereCondition
    {
        private string mWhere;


        /// <summary>
        /// Empty where condition.
        /// </summary>
        public WhereCondition()
        {
        }


        /// <summary>
        /// Where condition that the column compares with the value by the operator.
        /// </summary>
        public WhereCondition(string columnName, QueryOperator op, object value)
        {
            Where("[" + columnName + "] = " + GetValueText(value));
        }


        /// <summary>
        /// Adds a condition joined with AND.
        /// </summary>
        public WhereCondition Where(string where)
        {
            if (!string.IsNullOrEmpty(where))
            {
                mWhere = string.IsNullOrEmpty(mWhere) ? "(" + where + ")" : mWhere + " AND (" + where + ")";
            }
            return this;
        }


        /// <summary>
        /// Adds the condition that the column is in the values the query selects.
        /// </summary>
        public WhereCondition WhereIn(string columnName, IDataQuery subQuery)
        {
            return Where("[" + columnName + "] IN (" + subQuery + ")");
        }


        /// <summary>
        /// The condition text; the values are always written in the text (expand is kept for the callers).
        /// </summary>
        /// <param name="expand">Write the parameter values in the text</param>
        public string ToString(bool expand)
        {
            return mWhere ?? "";
        }


        /// <summary>
        /// The condition text.
        /// </summary>
        public override string ToString()
        {
            return ToString(true);
        }


        /// <summary>
        /// The value as an SQL literal.
        /// </summary>
        internal static string GetValueText(object value)
        {
            if ((value == null) || (value == DBNull.Value))
            {
                return "NULL";
            }
            if (value is bool)
            {
                return (bool)value ? "1" : "0";
            }
            if ((value is int) || (value is long) || (value is double) || (value is decimal))
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (value is DateTime)
            {
                value = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            }
            return "N'" + SqlHelper.EscapeQuotes(Convert.ToString(value, CultureInfo.InvariantCulture)) + "'";
        }
    }


    /// <summary>
    /// Who may do an action: one decimal digit of an access number per action.
    /// </summary>
    public enum SecurityAccessEnum
    {
        /// <summary>
        /// All users.
        /// </summary>
        AllUsers = 0,

        /// <summary>
        /// Authenticated users.
        /// </summary>
        AuthenticatedUsers = 1,

        /// <summary>
        /// Users in the authorized roles.
        /// </summary>
        AuthorizedRoles = 2,

        /// <summary>
        /// Members of the group.
        /// </summary>
        GroupMembers = 3,

        /// <summary>
        /// Nobody.
        /// </summary>
        Nobody = 4
    }
}
