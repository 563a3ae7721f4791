namespace CMS.SettingsProvider
{
    /// <summary>
    /// Object whose values are read and written by column name.
    /// </summary>
    public interface ISimpleDataContainer
    {
        /// <summary>
        /// Value of the column.
        /// </summary>
        object this[string columnName] { get; set; }

        /// <summary>
        /// Gets the value of the column.
        /// </summary>
        object GetValue(string columnName);

        /// <summary>
        /// Sets the value of the column, returns false if the column can't be set.
        /// </summary>
        bool SetValue(string columnName, object value);
    }
}
