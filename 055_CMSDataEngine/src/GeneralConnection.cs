using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

using CMS.IDataConnectionLibrary;

namespace CMS.DataEngine
{
    /// <summary>
    /// Runs named queries ("classname.queryname") over a connection of the data provider. The
    /// standard queries select, selectall, insert, update, delete, updateall (the columns given are the
    /// SET part) and deleteall (rows matching the
    /// where condition, all rows without one) are generated from the class
    /// structure; any other query is read from the query table CMS_Query, where ##WHERE##,
    /// ##ORDERBY##, ##TOPN## and ##COLUMNS## stand for the caller's parts.
    /// </summary>
    public class GeneralConnection
    {
        private readonly IDataConnection mDataConnection;


        /// <summary>
        /// The connection of the data provider.
        /// </summary>
        public IDataConnection DataConnection
        {
            get
            {
                return mDataConnection;
            }
        }


        public GeneralConnection(IDataConnection dataConnection)
        {
            mDataConnection = dataConnection;
        }


        public DataSet ExecuteQuery(string queryName, object[,] parameters)
        {
            return ExecuteQuery(queryName, parameters, null, null, -1, null);
        }


        public DataSet ExecuteQuery(string queryName, object[,] parameters, string where)
        {
            return ExecuteQuery(queryName, parameters, where, null, -1, null);
        }


        public DataSet ExecuteQuery(string queryName, object[,] parameters, string where, string orderBy)
        {
            return ExecuteQuery(queryName, parameters, where, orderBy, -1, null);
        }


        /// <summary>
        /// Runs the named query with the where condition, order, top N rows (when above 0) and columns given.
        /// </summary>
        public DataSet ExecuteQuery(string queryName, object[,] parameters, string where, string orderBy, int topN)
        {
            return ExecuteQuery(queryName, parameters, where, orderBy, topN, null);
        }


        public DataSet ExecuteQuery(string queryName, object[,] parameters, string where, string orderBy, int topN, string columns)
        {
            return ExecuteQuery(queryName, parameters, where, orderBy, topN, columns, null);
        }


        /// <summary>
        /// Runs the named query; the joins (##SOURCE## for the class's table) extend the table a selectall reads.
        /// </summary>
        public DataSet ExecuteQuery(string queryName, object[,] parameters, string where, string orderBy, int topN, string columns, string sourceJoins)
        {
            string text = GetQueryText(queryName, where, orderBy, topN, columns, HasIdParameter(parameters), sourceJoins);
            parameters = ResolveQueryMacros(ref text, parameters);
            return mDataConnection.ExecuteQuery(text, parameters, QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Puts the values of the macro parameters (named ##NAME##, QueryDataParameters.AddMacro) into the query text
        /// and returns the text; the parameters keep only the other ones.
        /// </summary>
        private static object[,] ResolveQueryMacros(ref string text, object[,] parameters)
        {
            if (parameters == null)
            {
                return null;
            }
            var kept = new System.Collections.Generic.List<int>();
            for (int i = 0; i < parameters.GetLength(0); i++)
            {
                string name = Convert.ToString(parameters[i, 0]);
                if (name.StartsWith("##"))
                {
                    text = text.Replace(name, Convert.ToString(parameters[i, 1]));
                }
                else
                {
                    kept.Add(i);
                }
            }
            if (kept.Count == parameters.GetLength(0))
            {
                return parameters;
            }
            var result = new object[kept.Count, parameters.GetLength(1)];
            for (int i = 0; i < kept.Count; i++)
            {
                for (int j = 0; j < parameters.GetLength(1); j++)
                {
                    result[i, j] = parameters[kept[i], j];
                }
            }
            return result;
        }


        /// <summary>
        /// Runs the query text (or stored procedure) with the parameters; in a transaction of its own when requiresTransaction.
        /// </summary>
        public DataSet ExecuteQuery(string queryText, object[,] parameters, QueryTypeEnum queryType, bool requiresTransaction)
        {
            if (!requiresTransaction)
            {
                return mDataConnection.ExecuteQuery(queryText, parameters, queryType);
            }
            mDataConnection.BeginTransaction();
            try
            {
                DataSet result = mDataConnection.ExecuteQuery(queryText, parameters, queryType);
                mDataConnection.CommitTransaction();
                return result;
            }
            catch
            {
                mDataConnection.RollbackTransaction();
                throw;
            }
        }


        /// <summary>
        /// Runs the named query and returns the first value of its first result with rows, or null.
        /// </summary>
        public object ExecuteScalar(string queryName, object[,] parameters)
        {
            DataSet ds = ExecuteQuery(queryName, parameters);
            foreach (DataTable table in ds.Tables)
            {
                if (table.Rows.Count > 0)
                {
                    return table.Rows[0][0];
                }
            }
            return null;
        }


        public void ExecuteNonQuery(string queryName, object[,] parameters)
        {
            ExecuteQuery(queryName, parameters);
        }


        public void BeginTransaction()
        {
            mDataConnection.BeginTransaction();
        }


        public void CommitTransaction()
        {
            mDataConnection.CommitTransaction();
        }


        public void RollbackTransaction()
        {
            mDataConnection.RollbackTransaction();
        }


        /// <summary>
        /// The row of the query table (CMS_Query) with the query's text, if any.
        /// </summary>
        private DataSet GetWrittenQuery(string queryName)
        {
            return mDataConnection.ExecuteQuery("SELECT QueryText FROM CMS_Query WHERE QueryName = @QueryName", new object[,] { { "@QueryName", queryName, null } }, QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// True when the parameters include @ID, which the generated select and delete queries take.
        /// </summary>
        private static bool HasIdParameter(object[,] parameters)
        {
            if (parameters != null)
            {
                for (int i = 0; i < parameters.GetLength(0); i++)
                {
                    if (string.Equals(parameters[i, 0] as string, "@ID", StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Text of the named query: the generated standard query of the class, except a select or delete
        /// called without @ID that has a query of its own (CMS_Query), like the other names.
        /// </summary>
        private string GetQueryText(string queryName, string where, string orderBy, int topN, string columns, bool idParameter, string sourceJoins)
        {
            int dot = queryName.LastIndexOf('.');
            if (dot <= 0)
            {
                throw new Exception("[GeneralConnection.ExecuteQuery]: Query name '" + queryName + "' is not in the form classname.queryname.");
            }

            string className = queryName.Substring(0, dot);
            string top = (topN > 0) ? "TOP " + topN + " " : "";
            string cols = string.IsNullOrEmpty(columns) ? "*" : columns;

            string standardName = queryName.Substring(dot + 1).ToLowerInvariant();
            DataSet ds = null;
            if (!idParameter && ((standardName == "select") || (standardName == "delete")))
            {
                ds = GetWrittenQuery(queryName);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    standardName = "";
                }
            }

            switch (standardName)
            {
                case "select":
                    {
                        ClassStructureInfo info = ClassStructureInfo.GetClassInfo(className, this);
                        return "SELECT * FROM [" + info.TableName + "] WHERE [" + info.IDColumn + "] = @ID";
                    }

                case "selectall":
                    {
                        ClassStructureInfo info = ClassStructureInfo.GetClassInfo(className, this);
                        string text = "SELECT " + top + cols + " FROM [" + info.TableName + "]" + (sourceJoins ?? "").Replace("##SOURCE##", "[" + info.TableName + "]");
                        if (!string.IsNullOrEmpty(where))
                        {
                            text += " WHERE " + where;
                        }
                        if (!string.IsNullOrEmpty(orderBy))
                        {
                            text += " ORDER BY " + orderBy;
                        }
                        return text;
                    }

                case "insert":
                    {
                        ClassStructureInfo info = ClassStructureInfo.GetClassInfo(className, this);
                        var names = new StringBuilder();
                        var values = new StringBuilder();
                        for (int i = 1; i < info.ColumnNames.Length; i++)
                        {
                            names.Append((i > 1) ? ", " : "").Append("[").Append(info.ColumnNames[i]).Append("]");
                            values.Append((i > 1) ? ", " : "").Append("@").Append(info.ColumnNames[i]);
                        }
                        return "INSERT INTO [" + info.TableName + "] (" + names + ") VALUES (" + values + "); SELECT SCOPE_IDENTITY() AS [" + info.IDColumn + "]";
                    }

                case "update":
                    {
                        ClassStructureInfo info = ClassStructureInfo.GetClassInfo(className, this);
                        var set = new StringBuilder();
                        for (int i = 1; i < info.ColumnNames.Length; i++)
                        {
                            set.Append((i > 1) ? ", " : "").Append("[").Append(info.ColumnNames[i]).Append("] = @").Append(info.ColumnNames[i]);
                        }
                        return "UPDATE [" + info.TableName + "] SET " + set + " WHERE [" + info.IDColumn + "] = @" + info.IDColumn;
                    }

                case "updateall":
                    {
                        ClassStructureInfo info = ClassStructureInfo.GetClassInfo(className, this);
                        return "UPDATE [" + info.TableName + "] SET " + columns + (string.IsNullOrEmpty(where) ? "" : " WHERE " + where);
                    }

                case "delete":
                    {
                        ClassStructureInfo info = ClassStructureInfo.GetClassInfo(className, this);
                        return "DELETE FROM [" + info.TableName + "] WHERE [" + info.IDColumn + "] = @ID";
                    }

                case "deleteall":
                    {
                        ClassStructureInfo info = ClassStructureInfo.GetClassInfo(className, this);
                        return "DELETE FROM [" + info.TableName + "]" + (string.IsNullOrEmpty(where) ? "" : " WHERE " + where);
                    }
            }

            ds = ds ?? GetWrittenQuery(queryName);
            if ((ds.Tables.Count == 0) || (ds.Tables[0].Rows.Count == 0))
            {
                throw new Exception("[GeneralConnection.ExecuteQuery]: Query '" + queryName + "' not found.");
            }

            string query = Convert.ToString(ds.Tables[0].Rows[0][0]);
            query = Regex.Replace(query, @"\s*ORDER\s+BY\s+##ORDERBY##", string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ##ORDERBY##", RegexOptions.IgnoreCase);
            return query.Replace("##WHERE##", string.IsNullOrEmpty(where) ? "1 = 1" : where)
                        .Replace("##ORDERBY##", orderBy)
                        .Replace("##TOPN##", top)
                        .Replace("##COLUMNS##", cols);
        }
    }
}
