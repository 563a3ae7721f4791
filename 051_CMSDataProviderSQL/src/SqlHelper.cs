/*
 * Supplies the database connection string, read lazily from the "CMSConnectionString" entry of the
 * settings connection strings and cached in a static field. A missing entry is cached as an empty
 * string, which the initialization check reports as not configured. The setter replaces the cached
 * value.
 */
using System;
using System.Data.SqlClient;
using System.Timers;
using System.Security.Principal;

using CMS.GlobalHelper;
using CMS.SettingsProvider;

namespace CMS.DataProviderSQL
{
    /// <summary>
    /// Helper methods for database queries.
    /// </summary>
    public static class SqlHelper
    {
        #region "Variables"

        private static string mConnectionString = null;

        #endregion


        #region "Properties"

        /// <summary>
        /// Connection string.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                if (mConnectionString == null)
                {
                    if (SettingsHelper.ConnectionStrings["CMSConnectionString"] == null)
                    {
                        // Caching "" stops later reads from rechecking the settings, so an entry
                        // added afterwards is only seen after the setter resets the field.
                        mConnectionString = "";
                    }
                    else
                    {
                        mConnectionString = SettingsHelper.ConnectionStrings["CMSConnectionString"].ConnectionString.Trim();
                    }
                }

                return mConnectionString;
            }
            set
            {
                // Assigning null makes the next read reload from settings.
                mConnectionString = value;
            }
        }


        /// <summary>
        /// Returns true, if the connection string contains some value
        /// </summary>
        public static bool IsConnectionStringInitialized
        {
            get
            {
                // A whitespace-only entry trims to "" and also counts as uninitialized.
                return (ConnectionString != "");
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Returns the connection string.
        /// </summary>
        public static string GetSqlConnectionString()
        {
            return ConnectionString;
        }

        #endregion
    }
}
