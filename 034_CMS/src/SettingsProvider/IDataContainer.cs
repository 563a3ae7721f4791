using System.Collections.Generic;

namespace CMS.SettingsProvider
{
    /// <summary>
    /// Object whose columns are listed and whose values are read and written by column name.
    /// </summary>
    public interface IDataContainer : ISimpleDataContainer
    {
        /// <summary>
        /// Names of the columns.
        /// </summary>
        List<string> ColumnNames { get; }

        /// <summary>
        /// Gets the value of the column, returns false for an unknown column.
        /// </summary>
        bool TryGetValue(string columnName, out object value);

        /// <summary>
        /// Returns true if the object has the column.
        /// </summary>
        bool ContainsColumn(string columnName);
    }
}
