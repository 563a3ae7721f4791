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
    

        /// <summary>
        /// Parameters of the rows one after another (ConvertDataRowToParams of each); null rows give none.
        /// </summary>
        public static object[,] ConvertDataRowsToParams(DataRow[] rows, IDataConnection conn)
        {
            var list = new System.Collections.Generic.List<object[,]>();
            int count = 0;
            foreach (DataRow row in rows)
            {
                if (row != null)
                {
                    list.Add(ConvertDataRowToParams(row, conn));
                    count += list[list.Count - 1].GetLength(0);
                }
            }
            object[,] parameters = new object[count, 3];
            int index = 0;
            foreach (object[,] part in list)
            {
                for (int i = 0; i < part.GetLength(0); i++, index++)
                {
                    parameters[index, 0] = part[i, 0];
                    parameters[index, 1] = part[i, 1];
                    parameters[index, 2] = part[i, 2];
                }
            }
            return parameters;
        }
    }
}
