using System;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.IDataConnectionLibrary;

namespace CMS.GalvoLix
{
    /// <summary>
    /// Helper class containing methods used for various actions
    /// </summary>
    public class KFHelper
    {
        
        /// <summary>
        /// Return the list of all tables in database from DB 
        /// </summary>
        public static System.Data.DataSet GetTables()
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Lists only user tables, ordered by name, in the currently connected database.
            string QueryString = "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE OBJECTPROPERTY(object_id(TABLE_NAME), N'IsUserTable') = 1 ORDER BY TABLE_NAME";
            System.Data.DataSet result = cn.ExecuteQuery(QueryString, null, QueryTypeEnum.SQLQuery, false);
            return result;
        }

        /// <summary>
        /// Returns currently connected database name
        /// </summary>
        public static string GetDatabaseName()
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            System.Data.DataSet result = cn.ExecuteQuery("SELECT db_name()", null, QueryTypeEnum.SQLQuery, false);
            if (!DataHelper.DataSourceIsEmpty(result))
            {
                // Assumes the query returned at least one row, which the emptiness check
                // guarantees.
                return System.Convert.ToString(result.Tables[0].Rows[0][0]);
            }
            return "";
        }

        /// <summary>
        /// Returns true if columnDataTypeCheck is at least partially the same as DBDataTypeOriginal (eg. nvarchar(255) is equal to varchar)
        /// </summary>
        /// <param name="DBDataTypeOriginal">Valid datatype</param>
        /// <param name="columnDataTypeCheck">Datatype we're testing</param>
        public static bool IsDBDataType(string DBDataTypeOriginal, string columnDataTypeCheck)
        {
            // Case-sensitive prefix test; for example "nvarchar(255)" matches "nvarchar", and
            // "varchar" also matches "varchar(max)".
            if (columnDataTypeCheck != null && columnDataTypeCheck.StartsWith(DBDataTypeOriginal))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns inputString with first capital letter.
        /// </summary>
        /// <param name="inputString">String</param>
        public static string FirstCharToUpper(string inputString)
        {
            string firstLetterToUpper = "";
            string restOfString = "";

            // Null and empty input are returned unchanged; only the first character's case
            // changes, for example "columnName" becomes "ColumnName".
            if (inputString != null && inputString.Length > 0)
            {
                restOfString = inputString.Substring(1);
                // ToUpper uses the current culture, so results can differ between server cultures.
                firstLetterToUpper = System.Convert.ToString(inputString[0]).ToUpper();

                return firstLetterToUpper + restOfString;
            }

            return inputString;
        }

        /// <summary>
        /// Returns inputString with first letter to lower.
        /// </summary>
        /// <param name="inputString">String</param>
        public static string FirstCharToLower(string inputString)
        {
            string firstLetterToLower = "";
            string restOfString = "";

            if (inputString != null && inputString.Length > 0)
            {
                restOfString = inputString.Substring(1);
                firstLetterToLower = System.Convert.ToString(inputString[0]).ToLower();

                return firstLetterToLower + restOfString;
            }

            return inputString;
        }

    }
}
