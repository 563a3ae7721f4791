namespace CMS.IDataConnectionLibrary
{
    /// <summary>
    /// Data provider: hands out connections to the database; the class is named by a setting.
    /// </summary>
    public interface IDataProvider
    {
        /// <summary>
        /// Returns a new connection using the given connection string.
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        IDataConnection GetNewConnection(string connectionString);


        /// <summary>
        /// Default connection string of the provider.
        /// </summary>
        string ConnectionString { get; set; }
    }
}
