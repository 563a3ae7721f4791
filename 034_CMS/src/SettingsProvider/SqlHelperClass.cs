using System;
using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.IDataConnectionLibrary;

namespace CMS.SettingsProvider
{
    /// <summary>
    /// Queries given as text and helpers for SQL.
    /// </summary>
    public static class SqlHelperClass
    {
        /// <summary>
        /// Runs the query text (or stored procedure) over a connection of ConnectionHelper.
        /// </summary>
        public static DataSet ExecuteQuery(string queryText, object[,] parameters, QueryTypeEnum queryType)
        {
            return ConnectionHelper.GetConnection().DataConnection.ExecuteQuery(queryText, parameters, queryType);
        }


        /// <summary>
        /// Runs the named query and returns the page of maxRecords rows (all for 0) from the offset;
        /// totalRecords gets the number of all rows.
        /// </summary>
        public static DataSet ExecuteQuery(string queryName, QueryDataParameters parameters, string columns, string where, string orderBy, int topN, int offset, int maxRecords, ref int totalRecords)
        {
            DataSet ds = ConnectionHelper.GetConnection().ExecuteQuery(queryName, parameters, where, orderBy, topN, columns);
            if (ds.Tables.Count > 0)
            {
                DataTable table = ds.Tables[0];
                totalRecords = table.Rows.Count;
                for (int i = table.Rows.Count - 1; i >= 0; i--)
                {
                    if ((i < offset) || ((maxRecords > 0) && (i >= offset + maxRecords)))
                    {
                        table.Rows.RemoveAt(i);
                    }
                }
            }
            return ds;
        }


        /// <summary>
        /// True when the connection string is set and a connection opens.
        /// </summary>
        public static bool IsDatabaseAvailable
        {
            get
            {
                if (!ConnectionHelper.IsConnectionStringInitialized)
                {
                    return false;
                }
                try
                {
                    IDataConnection conn = ConnectionHelper.GetConnection().DataConnection;
                    if (!conn.IsOpen())
                    {
                        conn.Open();
                        conn.Close();
                    }
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }


        /// <summary>
        /// True when both values are equal; null and DBNull count as the same.
        /// </summary>
        public static bool ObjectsEqual(object obj1, object obj2)
        {
            bool null1 = (obj1 == null) || (obj1 == DBNull.Value);
            bool null2 = (obj2 == null) || (obj2 == DBNull.Value);
            if (null1 || null2)
            {
                return null1 && null2;
            }
            return obj1.Equals(obj2);
        }


        /// <summary>
        /// The two where conditions joined by AND.
        /// </summary>
        public static string AddWhereCondition(string original, string condition)
        {
            return AddWhereCondition(original, condition, "AND");
        }


        /// <summary>
        /// The two where conditions joined by the operator; an empty one gives the other.
        /// </summary>
        public static string AddWhereCondition(string original, string condition, string op)
        {
            if (string.IsNullOrEmpty(condition))
            {
                return original;
            }
            if (string.IsNullOrEmpty(original))
            {
                return condition;
            }
            return "(" + original + ") " + op + " (" + condition + ")";
        }


        /// <summary>
        /// The text safe inside an N'...' SQL string literal: quotes doubled; with escapeLikePatterns also
        /// "_", "%" and "[" escaped for a LIKE pattern.
        /// </summary>
        public static string GetSafeQueryString(string text, bool escapeLikePatterns)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            text = text.Replace("'", "''");
            return escapeLikePatterns ? CMS.SiteProvider.SecurityHelper.EscapeLikeQueryPatterns(text, true, true, true) : text;
        }


        /// <summary>
        /// Database schema of the site's objects: settings key CMSDatabaseSchema of the site (else the
        /// global one), "dbo" when none is set.
        /// </summary>
        public static string GetDBSchemaOrDefault(string siteName)
        {
            string schema = SettingsKeyProvider.GetStringValue((string.IsNullOrEmpty(siteName) ? "" : siteName + ".") + "CMSDatabaseSchema");
            return string.IsNullOrWhiteSpace(schema) ? "dbo" : schema.Trim();
        }


        /// <summary>
        /// Name of this server (the machine name), as it is logged with events and web farm tasks.
        /// </summary>
        public static string MachineName
        {
            get
            {
                return Environment.MachineName;
            }
        }


        /// <summary>
        /// Queries running now (health monitoring counter).
        /// </summary>
        public static CMSPerformanceCounter RunningQueries { get; } = new CMSPerformanceCounter();
    }
}
