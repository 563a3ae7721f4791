using System.Linq;
// Stands in for SQL Server: one connection to a SQLite database (Mono.Data.Sqlite) with at most one
// open transaction, behaving like the SqlClient DataConnection of 057_CMSCustomDataProvider; the
// query text goes through TSqlRewriter first.
using System;
using System.Data;
using Mono.Data.Sqlite;

using CMS.IDataConnectionLibrary;

namespace CMS.SqlServerStub
{
    /// <summary>
    /// Wraps one SqliteConnection and at most one SqliteTransaction.
    /// </summary>
    public class DataConnection : IDataConnection, IDisposable
    {
        protected SqliteConnection mNativeConnection = null;
        protected SqliteTransaction mTransaction = null;
        protected string mConnectionString = "";
        private bool mAllowTransactions = true;


        /// <summary>
        /// The SqliteConnection, created on first use from ConnectionString.
        /// </summary>
        public virtual IDbConnection NativeConnection
        {
            get
            {
                if (mNativeConnection == null)
                {
                    mNativeConnection = new SqliteConnection(ConnectionString);
                }
                return mNativeConnection;
            }
            set
            {
                mNativeConnection = (SqliteConnection)value;
            }
        }


        /// <summary>
        /// SQLite connection string ("Data Source=file.db"); empty falls back to the default one of
        /// CMS.CustomDataProvider.SqlHelper.
        /// </summary>
        public virtual string ConnectionString
        {
            get
            {
                if (string.IsNullOrEmpty(mConnectionString))
                {
                    mConnectionString = CMS.CustomDataProvider.SqlHelper.GetSqlConnectionString();
                }
                return mConnectionString;
            }
            set
            {
                mConnectionString = value;
                if ((mNativeConnection != null) && !IsOpen())
                {
                    mNativeConnection.ConnectionString = mConnectionString;
                }
            }
        }


        public virtual bool AllowTransactions
        {
            get { return mAllowTransactions; }
            set { mAllowTransactions = value; }
        }


        /// <summary>
        /// Runs the (rewritten) query and returns its result sets. Parameters are rows of name,
        /// value and an optional SqlDbType, which SQLite does not need and which is ignored.
        /// </summary>
        public virtual DataSet ExecuteQuery(string queryText, object[,] queryParams, QueryTypeEnum queryType)
        {
            if (queryType == QueryTypeEnum.StoredProcedure)
            {
                return ExecuteProcedure(queryText, queryParams);
            }

            CMS.CustomDataProvider.SqlHelper.LogQuery(queryText);

            bool closeConnection = false;
            DataSet ds = new DataSet();
            try
            {
                if (!IsOpen())
                {
                    Open();
                    closeConnection = true;
                }

                using (SqliteCommand command = new SqliteCommand(TSqlRewriter.Rewrite(queryText), mNativeConnection))
                {
                    command.CommandType = CommandType.Text;
                    command.Transaction = mTransaction;

                    if (queryParams != null)
                    {
                        for (int i = queryParams.GetLowerBound(0); i <= queryParams.GetUpperBound(0); i++)
                        {
                            string name = Convert.ToString(queryParams[i, queryParams.GetLowerBound(1)]);
                            object value = queryParams[i, queryParams.GetLowerBound(1) + 1];
                            command.Parameters.Add(new SqliteParameter(name, value ?? DBNull.Value));
                        }
                    }

                    using (SqliteDataAdapter ad = new SqliteDataAdapter(command))
                    {
                        ad.Fill(ds);
                    }
                    NarrowIntegers(ds);
                }
            }
            catch (SqliteException ex)
            {
                throw new Exception("[DataConnection.ExecuteQuery]: Query: " + queryText + ": caused exception: " + ex.Message);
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
        /// Runs the body of the stored procedure shipped in CMS.sql, statement by statement in one
        /// transaction: DECLARE is skipped, SET @variable = expression adds the value as a parameter.
        /// </summary>
        private DataSet ExecuteProcedure(string name, object[,] queryParams)
        {
            string body = Database.GetProcedureBody(ConnectionString, name);
            if (body == null)
            {
                throw new NotSupportedException("[DataConnection.ExecuteQuery]: No stored procedure " + name + " in CMS.sql.");
            }

            var parameters = new System.Collections.Generic.Dictionary<string, object>();
            for (int i = 0; (queryParams != null) && (i <= queryParams.GetUpperBound(0)); i++)
            {
                parameters[Convert.ToString(queryParams[i, 0])] = queryParams[i, 1] ?? DBNull.Value;
            }

            bool ownTransaction = !IsTransaction();
            BeginTransaction(IsolationLevel.Serializable);
            try
            {
                foreach (string part in body.Split(';'))
                {
                    string statement = part.Trim();
                    var set = System.Text.RegularExpressions.Regex.Match(statement, @"^SET\s+(@\w+)\s*=\s*(.*)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                    if ((statement.Length == 0) || statement.StartsWith("DECLARE", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    using (var command = new SqliteCommand(TSqlRewriter.Rewrite(set.Success ? "SELECT " + set.Groups[2].Value : statement), mNativeConnection, mTransaction))
                    {
                        foreach (var parameter in parameters)
                        {
                            command.Parameters.Add(new SqliteParameter(parameter.Key, parameter.Value));
                        }
                        if (set.Success)
                        {
                            parameters[set.Groups[1].Value] = command.ExecuteScalar();
                        }
                        else
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                }
                if (ownTransaction)
                {
                    CommitTransaction();
                }
            }
            catch
            {
                if (ownTransaction)
                {
                    RollbackTransaction();
                    Close();
                }
                throw;
            }
            if (ownTransaction)
            {
                Close();
            }
            return new DataSet();
        }


        /// <summary>
        /// Returns the XML schema of the table (declared utf-8, as the SqlClient connection does).
        /// </summary>
        public string GetXmlSchema(string tableName)
        {
            bool closeConnection = false;
            try
            {
                if (!IsOpen())
                {
                    Open();
                    closeConnection = true;
                }

                using (SqliteCommand cmd = new SqliteCommand("SELECT * FROM " + QuoteTableName(tableName) + " LIMIT 1", mNativeConnection))
                using (SqliteDataAdapter ad = new SqliteDataAdapter(cmd))
                {
                    cmd.Transaction = mTransaction;
                    DataSet ds = new DataSet();
                    ad.FillSchema(ds, SchemaType.Mapped, tableName);
                    string schema = ds.GetXmlSchema();
                    return string.IsNullOrEmpty(schema) ? "" : schema.Replace("utf-16", "utf-8");
                }
            }
            finally
            {
                if (closeConnection)
                {
                    Close();
                }
            }
        }


        /// <summary>
        /// Quotes the table name as an identifier; a schema part such as "dbo." is dropped, as
        /// SQLite has none.
        /// </summary>
        private static string QuoteTableName(string tableName)
        {
            string[] parts = (tableName ?? "").Split('.');
            string name = parts[parts.Length - 1].Trim().TrimStart('[').TrimEnd(']');
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }


        public virtual bool IsOpen()
        {
            return (mNativeConnection != null) && (mNativeConnection.State == ConnectionState.Open);
        }


        public virtual void Open()
        {
            if (!IsOpen())
            {
                NativeConnection.ConnectionString = Database.Prepare(ConnectionString);
                NativeConnection.Open();
            }
        }


        public virtual void Close()
        {
            if (IsOpen())
            {
                mNativeConnection.Close();
            }
        }


        /// <summary>
        /// Begins a transaction unless one is open. SQLite knows two levels: Serializable takes
        /// the write lock at once (BEGIN IMMEDIATE), every other level begins a deferred one.
        /// </summary>
        public virtual void BeginTransaction(IsolationLevel isolation)
        {
            if (!IsTransaction() && AllowTransactions)
            {
                Open();
                IsolationLevel level = (isolation == IsolationLevel.Serializable) ? IsolationLevel.Serializable : IsolationLevel.ReadCommitted;
                mTransaction = (SqliteTransaction)mNativeConnection.BeginTransaction(level);
            }
        }


        public virtual void BeginTransaction()
        {
            BeginTransaction(CMS.CustomDataProvider.DataConnection.TransactionIsolationLevel);
        }


        public virtual void CommitTransaction()
        {
            if (mTransaction != null)
            {
                mTransaction.Commit();
                mTransaction = null;
            }
        }


        public virtual void RollbackTransaction()
        {
            if (mTransaction != null)
            {
                mTransaction.Rollback();
                mTransaction = null;
            }
        }


        public virtual bool IsTransaction()
        {
            return mTransaction != null;
        }


        /// <summary>
        /// SQLite keeps binary data as BLOB.
        /// </summary>
        public virtual object GetBlobType()
        {
            return DbType.Binary;
        }


        public void Dispose()
        {
            RollbackTransaction();
            Close();
            if (mNativeConnection != null)
            {
                mNativeConnection.Dispose();
                mNativeConnection = null;
            }
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// SQL Server reads int columns (IDENTITY keys too) as Int32, SQLite its INTEGER keys as Int64: the Int64 columns
        /// whose values all fit are given as Int32, as callers cast them to int.
        /// </summary>
        private static void NarrowIntegers(DataSet ds)
        {
            foreach (DataTable table in ds.Tables)
            {
                var wide = table.Columns.Cast<DataColumn>().Where(c => (c.DataType == typeof(long)) && table.Rows.Cast<DataRow>().All(r => (r[c] == DBNull.Value) || (((long)r[c] >= int.MinValue) && ((long)r[c] <= int.MaxValue)))).ToList();
                foreach (DataColumn column in wide)
                {
                    var values = table.Rows.Cast<DataRow>().Select(r => r[column]).ToList();
                    var narrow = new DataColumn(column.ColumnName + "\u0001", typeof(int));
                    table.Columns.Add(narrow);
                    for (int r = 0; r < values.Count; r++)
                    {
                        table.Rows[r][narrow] = (values[r] == DBNull.Value) ? (object)DBNull.Value : Convert.ToInt32(values[r]);
                    }
                    int ordinal = column.Ordinal;
                    string name = column.ColumnName;
                    table.Columns.Remove(column);
                    narrow.ColumnName = name;
                    narrow.SetOrdinal(ordinal);
                }
                table.AcceptChanges();
            }
        }
    }
}
