using System;
using System.Data;

using CMS.GlobalHelper;
using CMS.IDataConnectionLibrary;

namespace CMS.DataEngine
{
    /// <summary>
    /// Connections of the data provider named by the app setting CMSDataProviderClass
    /// ("Namespace.Class, Assembly"; default the SqlClient provider of CMS.CustomDataProvider).
    /// </summary>
    public static class ConnectionHelper
    {
        private static IDataProvider mDataProvider = null;


        /// <summary>
        /// Connection returned by GetConnection while set (null: a new connection each time).
        /// </summary>
        public static GeneralConnection GlobalConnection { get; set; }


        /// <summary>
        /// The data provider, created on first use.
        /// </summary>
        private static IDataProvider DataProvider
        {
            get
            {
                if (mDataProvider == null)
                {
                    string setting = ValidationHelper.GetString(SettingsHelper.AppSettings["CMSDataProviderClass"], "CMS.CustomDataProvider.DataProvider, CMS.CustomDataProvider");
                    string[] parts = setting.Split(',');
                    string assemblyName = (parts.Length > 1) ? parts[1].Trim() : "";
                    IDataProvider provider = ClassHelper.GetClass(assemblyName, parts[0].Trim()) as IDataProvider;
                    if (provider == null)
                    {
                        throw new Exception("[ConnectionHelper.DataProvider]: The data provider class '" + setting + "' couldn't be loaded.");
                    }
                    mDataProvider = provider;
                }
                return mDataProvider;
            }
        }


        /// <summary>
        /// True when the connection string of the data provider is set.
        /// </summary>
        public static bool IsConnectionStringInitialized
        {
            get
            {
                return !string.IsNullOrEmpty(DataProvider.ConnectionString);
            }
        }


        /// <summary>
        /// The global connection when set, otherwise a new connection with the data provider's connection string.
        /// </summary>
        public static GeneralConnection GetConnection()
        {
            GeneralConnection global = GlobalConnection;
            if (global != null)
            {
                return global;
            }
            return new GeneralConnection(DataProvider.GetNewConnection(DataProvider.ConnectionString));
        }


        public static DataSet ExecuteQuery(string queryName, object[,] parameters)
        {
            return GetConnection().ExecuteQuery(queryName, parameters);
        }


        public static DataSet ExecuteQuery(string queryName, object[,] parameters, string where)
        {
            return GetConnection().ExecuteQuery(queryName, parameters, where);
        }


        public static DataSet ExecuteQuery(string queryName, object[,] parameters, string where, string orderBy, int topN, string columns)
        {
            return GetConnection().ExecuteQuery(queryName, parameters, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Runs the stored procedure of the name (QueryTypeEnum.StoredProcedure), else the named query.
        /// </summary>
        /// <param name="queryName">Procedure or query name</param>
        /// <param name="parameters">Parameters</param>
        /// <param name="queryType">Query type</param>
        /// <param name="requiresTransaction">Not used: a procedure runs as one statement batch</param>
        public static DataSet ExecuteQuery(string queryName, object[,] parameters, QueryTypeEnum queryType, bool requiresTransaction)
        {
            if (queryType == QueryTypeEnum.StoredProcedure)
            {
                return GetConnection().DataConnection.ExecuteQuery(queryName, parameters, queryType);
            }
            return ExecuteQuery(queryName, parameters);
        }
    }
}
