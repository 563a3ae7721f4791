using System.Collections.Specialized;
using System.Configuration;

using CMS.DataEngine;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Settings of the application configuration file.
    /// </summary>
    public static class SettingsHelper
    {
        /// <summary>
        /// The app settings of web.config.
        /// </summary>
        public static NameValueCollection AppSettings
        {
            get
            {
                return ConfigurationManager.AppSettings;
            }
        }


        /// <summary>
        /// The connection strings of web.config.
        /// </summary>
        public static ConnectionStringSettingsCollection ConnectionStrings
        {
            get
            {
                return ConfigurationManager.ConnectionStrings;
            }
        }


        /// <summary>
        /// True when any of the provider hashtables is not created yet, so that they must be (re)loaded.
        /// </summary>
        public static bool LoadTables(params ProviderHashtable[] tables)
        {
            foreach (ProviderHashtable table in tables)
            {
                if (table == null)
                {
                    return true;
                }
            }
            return false;
        }
    

        /// <summary>
        /// What the provider of the object type loads into its hashtables up front: the app setting
        /// CMSLoadHashtables (None or All) when set, else the default value.
        /// </summary>
        /// <param name="objectType">Object type of the provider</param>
        /// <param name="defaultValue">Value without the setting</param>
        public static LoadHashtableEnum LoadHashTables(string objectType, LoadHashtableEnum defaultValue = LoadHashtableEnum.All)
        {
            LoadHashtableEnum value;
            return System.Enum.TryParse(AppSettings["CMSLoadHashtables"], true, out value) ? value : defaultValue;
        }


        /// <summary>
        /// Empties the provider hashtables under the lock, so that they are loaded again.
        /// </summary>
        /// <param name="tableLock">Lock of the provider's loading</param>
        /// <param name="logTasks">Not used: there are no web farm tasks for the hashtables of other servers</param>
        /// <param name="tables">Hashtables, null ones are skipped</param>
        public static void ClearTables(object tableLock, bool logTasks, params ProviderHashtable[] tables)
        {
            lock (tableLock)
            {
                foreach (ProviderHashtable table in tables)
                {
                    if (table != null)
                    {
                        table.Clear();
                    }
                }
            }
        }
    }
}
