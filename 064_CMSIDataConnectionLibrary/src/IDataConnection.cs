using System.Data;

namespace CMS.IDataConnectionLibrary
{
    /// <summary>
    /// One database connection with at most one open transaction.
    /// </summary>
    public interface IDataConnection
    {
        /// <summary>
        /// Underlying connection of the database client library.
        /// </summary>
        IDbConnection NativeConnection { get; set; }


        /// <summary>
        /// Connection string.
        /// </summary>
        string ConnectionString { get; set; }


        /// <summary>
        /// Whether transactions are allowed on this connection.
        /// </summary>
        bool AllowTransactions { get; set; }


        /// <summary>
        /// Runs the query and returns its results.
        /// </summary>
        /// <param name="queryText">SQL query or name of the stored procedure</param>
        /// <param name="queryParams">Parameters: rows of name, value and optional database type</param>
        /// <param name="queryType">Kind of the query text</param>
        DataSet ExecuteQuery(string queryText, object[,] queryParams, QueryTypeEnum queryType);


        /// <summary>
        /// Returns the XML schema of the table.
        /// </summary>
        /// <param name="tableName">Name of the database table</param>
        string GetXmlSchema(string tableName);


        /// <summary>
        /// True if the connection is open.
        /// </summary>
        bool IsOpen();


        /// <summary>
        /// Opens the connection.
        /// </summary>
        void Open();


        /// <summary>
        /// Closes the connection.
        /// </summary>
        void Close();


        /// <summary>
        /// Begins a transaction with the given isolation level.
        /// </summary>
        void BeginTransaction(IsolationLevel isolation);


        /// <summary>
        /// Begins a transaction with the connection's transaction isolation level.
        /// </summary>
        void BeginTransaction();


        /// <summary>
        /// Commits the open transaction.
        /// </summary>
        void CommitTransaction();


        /// <summary>
        /// Rolls back the open transaction.
        /// </summary>
        void RollbackTransaction();


        /// <summary>
        /// True if a transaction is open.
        /// </summary>
        bool IsTransaction();


        /// <summary>
        /// Database type of binary data.
        /// </summary>
        object GetBlobType();
    }
}
