using System.Collections.Specialized;
using System.Configuration;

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
    }
}
