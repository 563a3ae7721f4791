using System;
using System.Linq;
using System.Web;
using System.IO;
using System.Configuration;
using System.Data.SqlClient;

using CMS.GlobalHelper;
using DirectoryHelper = CMS.IO.DirectoryHelper;

namespace CMS.CustomDataProvider
{
    public static class SqlHelper
    {
        /// <summary>
        /// Read once from appSettings when the class is first used; a missing or unparsable value
        /// leaves logging off.
        /// </summary>
        public static bool mLogQueries = ValidationHelper.GetBoolean(ConfigurationManager.AppSettings["CMSLogSQLQueries"], false);
        private static TextWriter mLogWriter = null;
        private static string mConnectionString = null;


        /// <summary>
        /// Logs the query
        /// </summary>
        /// <param name="queryText">Query to log</param>
        public static void LogQuery(string queryText)
        {
            if (!mLogQueries)
            {
                return;
            }

            // Initialize the text log writer
            if ((mLogWriter == null) && (HttpContext.Current != null))
            {
                try
                {
                    string logFilePath = HttpContext.Current.Server.MapPath("~/App_Data/");
                    DirectoryHelper.EnsureDiskPath(logFilePath, HttpContext.Current.Server.MapPath("~/"));

                    // The writer is opened once and reused for the life of the process, so the
                    // file stays open between queries.
                    StreamWriter sw = File.AppendText(logFilePath + "logsql.log");
                    // Wrapped as synchronized because all requests share the one static writer.
                    mLogWriter = TextWriter.Synchronized(sw);
                }
                catch
                {
                }
            }

            if (mLogWriter != null)
            {
                mLogWriter.WriteLine(queryText + "\r\n");
                mLogWriter.Flush();
            }
        }


        /// <summary>
        /// Returns value of the CMSConnectionString connection string
        /// </summary>
        public static string GetSqlConnectionString()
        {
            return ConnectionString;
        }


        /// <summary>
        /// Gets value of the CMSConnectionString connection string or initializes the value
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                // Null means not yet read; a missing CMSConnectionString entry is cached as empty
                // so config is not read again.
                if (mConnectionString == null)
                {
                    // If not initialized use single read/write CMSConnectionString
                    if (ConfigurationManager.ConnectionStrings["CMSConnectionString"] == null)
                    {
                        mConnectionString = "";
                    }
                    else
                    {
                        mConnectionString = ConfigurationManager.ConnectionStrings["CMSConnectionString"].ConnectionString.Trim();
                    }
                }

                return mConnectionString;
            }
            set
            {
                mConnectionString = value;
            }
        }


        /// <summary>
        /// Returns true if the connection string was initialized
        /// </summary>
        public static bool IsConnectionStringInitialized
        {
            get
            {
                return (ConnectionString != "");
            }
        }
        
        #region "IsolationLevel"

        /// <summary>
        /// Returns the isolation level from the string.
        /// </summary>
        /// <param name="value">Value of the isolation level</param>
        /// <param name="defaultValue">Default value of the isolation level in case there is no string kept</param>
        public static System.Data.IsolationLevel GetIsolationLevel(string value, System.Data.IsolationLevel defaultValue)
        {
            // Matching ignores case, e.g. "ReadCommitted" and "readcommitted" both give
            // ReadCommitted; unknown names give defaultValue.
            if (value == null)
            {
                return defaultValue;
            }

            switch (value.ToLowerCSafe())
            {
                case "chaos": return System.Data.IsolationLevel.Chaos;
                case "readcommitted": return System.Data.IsolationLevel.ReadCommitted;
                case "readuncommitted": return System.Data.IsolationLevel.ReadUncommitted;
                case "repeatableread": return System.Data.IsolationLevel.RepeatableRead;
                case "serializable": return System.Data.IsolationLevel.Serializable;
                case "snapshot": return System.Data.IsolationLevel.Snapshot;
                default: return defaultValue;
            }
        }

        #endregion
    }
}
