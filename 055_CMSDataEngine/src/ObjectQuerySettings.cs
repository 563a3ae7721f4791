namespace CMS.DataEngine
{
    /// <summary>
    /// Represents a collection of records and the query that provides the collection.
    /// </summary>
    [System.Obsolete("Use type CMS.DataEngine.DataQuerySettings instead")]
    public class ObjectQuerySettings : DataQuerySettingsBase<ObjectQuerySettings>
    {
        /// <summary>
        /// Indicates whether query should return the binary columns.
        /// </summary>
        [System.Obsolete("Use property IDataQuery.IncludeBinaryData instead", true)]
        public bool IncludeBinaryData
        {
            get;
            set;
        }


        /// <summary>
        /// Sets whether underlying DataQuery returns the binary columns. RECOMMENDED: Default setting does not include binary columns. Include columns only if the column value is necessary for query processing.
        /// </summary>
        /// <param name="binary">Indicates whether query should return the binary columns.</param>
        [System.Obsolete("Use property IDataQuery.IncludeBinaryData instead", true)]
        public ObjectQuerySettings BinaryData(bool binary)
        {
            // The flag is set on the instance GetTypedQuery returns, not necessarily on this one,
            // so the return value carries the setting.
            var typedQuery = GetTypedQuery();

            typedQuery.IncludeBinaryData = binary;

            // Returning the same instance lets callers keep chaining settings calls. Because the
            // member is marked obsolete as an error, any caller fails to compile.
            return typedQuery;
        }
    }
}
