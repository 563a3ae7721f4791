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
    }
}
