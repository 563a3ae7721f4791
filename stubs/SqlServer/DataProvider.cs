// Stands in for SQL Server: hands out connections to a SQLite database (Mono.Data.Sqlite) in place
// of the SqlClient connections of 057_CMSCustomDataProvider.
using CMS.IDataConnectionLibrary;

namespace CMS.SqlServerStub
{
    /// <summary>
    /// Data provider over SQLite; the connection string is a SQLite one ("Data Source=file.db").
    /// The default connection string is 057's process-wide one (connection string "CMSConnectionString").
    /// </summary>
    public class DataProvider : CMS.CustomDataProvider.DataProvider, IDataProvider
    {
        public new IDataConnection GetNewConnection(string connectionString)
        {
            IDataConnection dc = new DataConnection();
            dc.ConnectionString = connectionString;
            return dc;
        }
    }
}
