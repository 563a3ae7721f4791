using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web.Script.Serialization;

namespace CMS
{
    /// <summary>
    /// Extension methods of DataTable.
    /// </summary>
    public static class DataTableExtensions
    {
        /// <summary>
        /// The rows as a JSON array of objects with their non-null values (dates in the round-trip format,
        /// GUIDs as text), wrapped in an object keyed by the table's name when asked.
        /// </summary>
        public static string ToJSON(this DataTable table, bool includeTableName)
        {
            var rows = table.Rows.Cast<DataRow>().Select(dr => table.Columns.Cast<DataColumn>().Where(c => dr[c] != DBNull.Value).ToDictionary(c => c.ColumnName, c =>
            {
                object value = dr[c];
                return (value is DateTime) ? ((DateTime)value).ToString("o", CultureInfo.InvariantCulture) : (value is Guid) ? value.ToString() : value;
            })).ToList();
            string json = new JavaScriptSerializer().Serialize(rows);
            return includeTableName ? "{\"" + table.TableName + "\":" + json + "}" : json;
        }
    }
}
