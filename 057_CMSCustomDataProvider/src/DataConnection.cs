using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Threading;
using System.Web;

using CMS.GlobalHelper;
using CMS.IDataConnectionLibrary;

namespace CMS.CustomDataProvider
{
    /// <summary>
    /// Wraps one SqlConnection and at most one SqlTransaction; the static counters are shared by
    /// all instances.
    /// </summary>
    public class DataConnection : IDataConnection, IDisposable
    {
        #region "Variables"

        /// <summary>
        /// In seconds; BeginTransaction waits in 100 ms steps, so the default of 1 allows up to 10
        /// sleeps.
        /// </summary>
        protected static int mMaxTransactionWaitTimeout = ValidationHelper.GetInteger(ConfigurationManager.AppSettings["CMSMaxTransactionWaitTimeout"], 1);
        protected static bool mAllowSimultaneousTransactions = ValidationHelper.GetBoolean(ConfigurationManager.AppSettings["CMSAllowSimultaneousTransactions"], true);

        protected static bool mUseDefaultIsolationLevelOnlyWithOpenTransactions = ValidationHelper.GetBoolean(ConfigurationManager.AppSettings["CMSUseDefaultIsolationLevelOnlyWithOpenTransactions"], true);
        protected static IsolationLevel mDefaultIsolationLevel = SqlHelper.GetIsolationLevel(ConfigurationManager.AppSettings["CMSDefaultIsolationLevel"], IsolationLevel.ReadUncommitted);
        protected static IsolationLevel mTransactionIsolationLevel = SqlHelper.GetIsolationLevel(ConfigurationManager.AppSettings["CMSTransactionIsolationLevel"], IsolationLevel.ReadCommitted);

        protected SqlConnection mNativeConnection = null;

        /// <summary>
        /// Holds the sql transaction object
        /// </summary>    
        protected SqlTransaction mSqlTransaction = null;

        /// <summary>
        /// Plain static counters changed without locking, so concurrent requests can leave them off
        /// by some amount.
        /// </summary>
        private static int mOpenedConnections = 0;
        private static int mOpenedTransactions = 0;

        protected string mConnectionString = "";
        private bool mAllowTransactions = true;

        #endregion

        #region "Public properties"
        
        /// <summary>
        /// Gets or sets the max transaction wait timeout before continuing [in seconds].
        /// </summary>
        public int MaxTransactionWaitTimeout { get { return mMaxTransactionWaitTimeout; } set { mMaxTransactionWaitTimeout = value; } }


        /// <summary>
        /// Gets or sets if simultaneous transactions are allowed. If not, other transactions will wait until current open transactions are commited.
        /// </summary>
        public bool AllowSimultaneousTransactions { get { return mAllowSimultaneousTransactions; } set { mAllowSimultaneousTransactions = value; } }


        /// <summary>
        /// Gets or sets if the default isolation level is used only when there is an opened transaction.
        /// </summary>
        public bool UseDefaultIsolationLevelOnlyWithOpenTransactions { get { return mUseDefaultIsolationLevelOnlyWithOpenTransactions; } set { mUseDefaultIsolationLevelOnlyWithOpenTransactions = value; } }


        /// <summary>
        /// Gets the number of opened transactions.
        /// </summary>
        public static int OpenedTransactions { get { return mOpenedTransactions; } }


        /// <summary>
        /// Gets the number of opened connections.
        /// </summary>
        public static int OpenedConnections { get { return mOpenedConnections; } }


        /// <summary>
        /// Gets or sets the default isolation level.
        /// </summary>
        public static IsolationLevel DefaultIsolationLevel { get { return mDefaultIsolationLevel; } set { mDefaultIsolationLevel = value; } }


        /// <summary>
        /// Gets or sets the transaction isolation level.
        /// </summary>
        public static IsolationLevel TransactionIsolationLevel { get { return mTransactionIsolationLevel; } set { mTransactionIsolationLevel = value; } }


        /// <summary>
        /// Language connection related to this data access.
        /// </summary>
        public virtual IDbConnection NativeConnection
        {
            get
            {                
                // Created lazily on first use, so the connection string must be final before the
                // first access or be set through ConnectionString.
                if (mNativeConnection == null)
                {
                    mNativeConnection = new SqlConnection(ConnectionString);
                }                
                return mNativeConnection;
            }
            set
            {
                mNativeConnection = (SqlConnection) value;
            }
        }


        /// <summary>
        /// Connection string.
        /// </summary>
        public virtual string ConnectionString
        {
            get
            {
                // An empty value falls back to the shared SqlHelper string, so setting "" restores
                // the default.
                if ((mConnectionString == null) || (mConnectionString == ""))
                {
                    mConnectionString = SqlHelper.GetSqlConnectionString();
                }

                return mConnectionString;
            }
            set
            {
                mConnectionString = value;

                // Apply the new connection string on existing connection
                if (mNativeConnection != null)
                {
                    mNativeConnection.ConnectionString = mConnectionString;
                }
            }
        }


        /// <summary>
        /// Gets or sets if transactions for the current connection are allowed. Default value is TRUE.
        /// </summary>
        public virtual bool AllowTransactions
        {
            get
            {
                return mAllowTransactions;
            }
            set
            {
                mAllowTransactions = value;
            }
        }

        #endregion

        #region "Public methods - Data"

        /// <summary>
        /// Builds and fills the DataSet object.
        /// </summary>
        /// <param name="queryText">SQL query or name of the stored procedure.</param>
        /// <param name="queryParams">Parameters passed to DB procedure or query.</param>
        /// <param name="queryType">Type of the query in the passed string. (SQL/Stored procedure)</param>
        public virtual DataSet ExecuteQuery(string queryText, object[,] queryParams, QueryTypeEnum queryType)
        {
            bool closeConnection = false;
            bool internalTransaction = false;

            DataSet ds = new DataSet();
            try
            {
                SqlHelper.LogQuery(queryText);

                SqlCommand command = new SqlCommand();
                command.CommandText = queryText;

                // Determine the type of the command
                switch (queryType)
                {
                    case QueryTypeEnum.SQLQuery:
                        command.CommandType = CommandType.Text;
                        break;

                    case QueryTypeEnum.StoredProcedure:
                        command.CommandType = CommandType.StoredProcedure;
                        break;
                }

                // Add all parameters to the command
                if (queryParams != null)
                {
                    int i = 0;

                    // Rows are parameters; column 0 is the name, 1 the value, 2 an optional
                    // SqlDbType.
                    i = queryParams.GetLowerBound(0);
                    #region "Add parameters loop"

                    for (; i <= queryParams.GetUpperBound(0); i++)
                    {
                        // When column 2 is null the type is inferred from the value by
                        // AddWithValue.
                        if (queryParams.GetValue(i, 2) != null)
                        {
                            SqlParameter param = new SqlParameter();
                            param.ParameterName = Convert.ToString(queryParams[i, 0]);
                            param.Value = queryParams[i, 1];
                            param.SqlDbType = (SqlDbType)queryParams.GetValue(i, 2);
                            command.Parameters.Add(param);
                        }
                        else
                        {
                            command.Parameters.AddWithValue(Convert.ToString(queryParams.GetValue(i, 0)), queryParams[i, 1]);
                        }
                    }
                    #endregion
                }

                // Assign the connection
                command.Connection = (SqlConnection)NativeConnection;

                // Create data adapter and fill the dataset
                SqlDataAdapter ad = new SqlDataAdapter();
                ad.SelectCommand = command;
                // A connection opened here is closed in finally; one the caller opened is left
                // open.
                if (!IsOpen())
                {
                    Open();
                    closeConnection = true;
                }

                // Create internal transaction if transactions are enabled
                if ((this.mSqlTransaction == null) &&
                    (DefaultIsolationLevel != IsolationLevel.ReadCommitted) &&
                    AllowTransactions
                    )
                {
                    // Open transaction only if is allowed
                    if (!UseDefaultIsolationLevelOnlyWithOpenTransactions || (mOpenedTransactions > 0))
                    {
                        this.BeginTransaction(DefaultIsolationLevel);
                        internalTransaction = true;
                    }
                }

                // Assign current transaction, if there is any
                command.Transaction = this.mSqlTransaction;

                ad.Fill(ds);

                // Commit internal transaction if any
                if (internalTransaction)
                {
                    this.CommitTransaction();
                    internalTransaction = false;
                }
            }
            catch (Exception ex)
            {
                // Rollback internal transaction if any
                if (internalTransaction)
                {
                    this.RollbackTransaction();
                }

                // SQL errors are rethrown with the query text added; the original exception is not
                // kept as inner exception.
                if (ex is SqlException)
                {
                    Exception ex1 = new Exception("[DataConnection.ExecuteQuery]: Query: " + queryText + ": caused exception: " + ex.Message);
                    throw ex1;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (closeConnection)
                {
                    Close();
                }
            }

            return ds;
        }


        /// <summary>
        /// Returns the XmlSchema of the specific table.
        /// </summary>
        /// <param name="tableName">Name of the database table.</param>
        public string GetXmlSchema(string tableName)
        {
            // Create table adapter for the specific table
            SqlConnection con = (SqlConnection)NativeConnection;
            // The name is quoted part by part so it cannot break out of the identifier.
            SqlCommand cmd = new SqlCommand("SELECT TOP 1 * FROM " + QuoteTableName(tableName), con);
            SqlDataAdapter ad = new SqlDataAdapter(cmd);
            DataSet ds = new DataSet();
            ad.FillSchema(ds, SchemaType.Mapped, tableName);

            // Get the schema and modify the encoding
            string schemaString = ds.GetXmlSchema();
            if ((schemaString != null) && (schemaString != ""))
            {
                // The DataSet writes its schema declaring utf-16; the declaration is changed to
                // utf-8 for callers storing it as UTF-8.
                schemaString = schemaString.Replace("utf-16", "utf-8");
            }
            else
            {
                schemaString = "";
            }

            return schemaString;
        }


        /// <summary>
        /// Returns the table name with each of its parts quoted as an identifier.
        /// </summary>
        /// <param name="tableName">Name of the database table, optionally with schema.</param>
        private static string QuoteTableName(string tableName)
        {
            if (tableName == null)
            {
                return "";
            }

            string[] parts = tableName.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                // Existing brackets are removed first so "[dbo].[T]" and "dbo.T" both become
                // "[dbo].[T]".
                string part = parts[i].Trim().TrimStart('[').TrimEnd(']');
                // A closing bracket inside a name is doubled, e.g. "a]b" becomes "[a]]b]".
                parts[i] = "[" + part.Replace("]", "]]") + "]";
            }

            return String.Join(".", parts);
        }

        #endregion

        #region "Public methods - Connection"

        /// <summary>
        /// Returns true if the connection is open.
        /// </summary>
        public virtual bool IsOpen()
        {
            return (NativeConnection.State == ConnectionState.Open);
        }


        /// <summary>
        /// Opens new connection.
        /// </summary>
        public virtual void Open()
        {
            if (!IsOpen())
            {
                // Open new connection
                mOpenedConnections++;
                // Reapplied so a changed ConnectionString takes effect before opening.
                NativeConnection.ConnectionString = ConnectionString;
                NativeConnection.Open();
            }
        }


        /// <summary>
        /// Closes opened connection.
        /// </summary>
        public virtual void Close()
        {
            if (IsOpen())
            {
                // Close the connection
                NativeConnection.Close();
                if (mOpenedConnections > 0)
                {
                    mOpenedConnections--;
                }

            }
        }


        #endregion

        #region "Public methods - Transactions"

        /// <summary>
        /// Begins new transaction with given isolation level.
        /// </summary>
        public virtual void BeginTransaction(IsolationLevel isolation)
        {
            // Nested calls do nothing while a transaction is active, so only one transaction per
            // connection exists.
            if (!this.IsTransaction() && this.AllowTransactions)
            {
                // Increment the counter
                int current = mOpenedTransactions++;

                // If transactions are not allowed to run in parallel beside default isolation level
                if (!AllowSimultaneousTransactions && (isolation != DefaultIsolationLevel) && (current > 0))
                {
                    int counter = 0;
                    int maxSleeps = this.MaxTransactionWaitTimeout * 10;
                    // Wait while other transactions with different isolation level finish
                    while (mOpenedTransactions > 1)
                    {
                        if (++counter > maxSleeps)
                        {
                            break;
                        }
                        Thread.Sleep(100);
                    }
                }

                // Start new transaction
                mSqlTransaction = (SqlTransaction)NativeConnection.BeginTransaction(isolation);
            }
        }


        /// <summary>
        /// Begins new transaction.
        /// </summary>
        public virtual void BeginTransaction()
        {
            this.BeginTransaction(TransactionIsolationLevel);
        }


        /// <summary>
        /// Commits the last transaction.
        /// </summary>
        public virtual void CommitTransaction()
        {
            // Commit current transaction
            if (mSqlTransaction != null)
            {
                mSqlTransaction.Commit();
                mSqlTransaction = null;
                // Guards keep the shared counter from going below zero.
                if (mOpenedTransactions > 0)
                {
                    mOpenedTransactions--;
                }
            }
        }


        /// <summary>
        /// Rollbacks the last transaction.
        /// </summary>
        public virtual void RollbackTransaction()
        {
            // Rollback current transaction
            if (mSqlTransaction != null)
            {
                mSqlTransaction.Rollback();
                mSqlTransaction = null;
                if (mOpenedTransactions > 0)
                {
                    mOpenedTransactions--;
                }
            }
        }


        /// <summary>
        /// Returns true if there is a transaction object.
        /// </summary>
        public virtual bool IsTransaction()
        {
            if (mSqlTransaction == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        /// <summary>
        /// Gets the binary type. Database specific so defined separately in the each data access.
        /// </summary>
        public virtual object GetBlobType()
        {
            return SqlDbType.Binary;
        }

        #endregion

        #region "Dispose"

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void Dispose()
        {
            // Ensure (wasted) connections and transactions are not counted
            if (IsTransaction() && (mOpenedTransactions > 0))
            {
                mOpenedTransactions--;
            }

            if (IsOpen() && (mOpenedConnections > 0))
            {
                mOpenedConnections--;
            }

            // Release the pending transaction (rolled back on dispose) and the connection
            if (mSqlTransaction != null)
            {
                mSqlTransaction.Dispose();
                mSqlTransaction = null;
            }

            if (mNativeConnection != null)
            {
                mNativeConnection.Dispose();
                mNativeConnection = null;
            }

            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
