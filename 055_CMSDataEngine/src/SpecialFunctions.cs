using System.Data;

using CMS.IDataConnectionLibrary;

namespace CMS.DataEngine
{
    /// <summary>
    /// Conversions between data rows and query parameters.
    /// </summary>
    public static class SpecialFunctions
    {
        /// <summary>
        /// Parameters [name, value, type] of the row: "@" + column name and its value; binary
        /// columns get the blob type of the connection, the others no type.
        /// </summary>
        public static object[,] ConvertDataRowToParams(DataRow dr, IDataConnection conn)
        {
            DataColumnCollection columns = dr.Table.Columns;
            object[,] parameters = new object[columns.Count, 3];
            for (int i = 0; i < columns.Count; i++)
            {
                parameters[i, 0] = "@" + columns[i].ColumnName;
                parameters[i, 1] = dr[i];
                if ((columns[i].DataType == typeof(byte[])) && (conn != null))
                {
                    parameters[i, 2] = conn.GetBlobType();
                }
            }
            return parameters;
        }
    }
}
