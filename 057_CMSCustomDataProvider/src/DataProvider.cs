/*
 * Creates data connections and exposes the shared SqlHelper connection string, which connections
 * use as their default.
 */
using CMS.IDataConnectionLibrary;

namespace CMS.CustomDataProvider
{
    public class DataProvider : IDataProvider
    {
        public IDataConnection GetNewConnection(string connectionString)
        {
            IDataConnection dc = new DataConnection();
            // A null or empty value here makes the connection fall back to that shared string on
            // first read.
            dc.ConnectionString = connectionString;

            return dc;
        }

        public string ConnectionString
        {
            get
            {
                return SqlHelper.ConnectionString;
            }
            set
            {
                SqlHelper.ConnectionString = value;
            }
        }
    }
}
