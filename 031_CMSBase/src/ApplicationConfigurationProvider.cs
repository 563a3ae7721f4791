using System;
using System.Configuration;

using Microsoft.Extensions.Configuration;

namespace CMS.Base
{
    /// <summary>
    /// Represents the application configuration provider.
    /// </summary>
    internal class ApplicationConfigurationProvider:ConfigurationProvider,IConfigurationSource
    {
        private const string CONNECTION_STRINGS_SECTION = "ConnectionStrings";

        /// <summary>
        /// Loads key's value to the instance provided the key is found.
        /// </summary>
        /// <param name="key">Key to be fetched.</param>
        /// <param name="value">Value if key is found, passed from the source.</param>
        /// <returns>True if key is found or false if not.</returns>
        public override bool TryGet(string key, out string value)
        {
            var applicationKey = GetApplicationKey(key, out string section);
            // Both branches can yield null: a missing connection string entry is caught by the
            // null-conditional, and a missing app setting comes back as null, so TryGet reports
            // false.
            value = IsConnectionStringSection(section) ? ConfigurationManager.ConnectionStrings[applicationKey]?.ConnectionString : ConfigurationManager.AppSettings[applicationKey];
            return value != null;
        }

        /// <summary>
        /// Nothing happens here!
        /// </summary>
        /// <param name="key">Key to be set.</param>
        /// <param name="value">Value to be set.</param>
        public override void Set(string key, string value)
        {
        }

        /// <summary>
        /// Get the configuration
        /// </summary>
        /// <param name="builder">Configuration builder.</param>
        /// <returns>This provider.</returns>
        public IConfigurationProvider Build(IConfigurationBuilder builder)
        {
            // The provider is its own source, so every build returns this same instance.
            return this;
        }

        /// <summary>
        /// Gets key from configuration path.
        /// </summary>
        /// <remarks>
        /// Configuration path contains keys with Key delimiter separator.
        /// Eg. ConnectionStrings:WebStoreDBConnectionString is a configuration path where
        /// ConnectionStrings is Section and WebStoreDBConnectionString is the key in
        /// the appsettings.json file
        /// </remarks>
        /// <param name="configurationPath">Configuration path.</param>
        /// <param name="section">Section</param>
        /// <returns>The key, or null if the configuration path contains no key.</returns>
        private static string GetApplicationKey(string configurationPath, out string section)
        {
            // Splitting on the key delimiter with empty entries removed means
            // "ConnectionStrings:Main" yields ["ConnectionStrings", "Main"], and stray delimiters
            // such as "::Main" still yield just ["Main"].
            var keys = configurationPath.Split(new string[] { ConfigurationPath.KeyDelimiter }, StringSplitOptions.RemoveEmptyEntries);
            // Only the segment directly before the last one counts as the section, so
            // "A:ConnectionStrings:Main" is also read as a connection string lookup.
            section = keys.Length > 1 ? keys[keys.Length - 2] : null;

            // An empty path or one made only of delimiters has no key; returning null leaves the
            // section null as well.
            if (keys.Length == 0)
            {
                return null;
            }

            // as app settings doesn't have section in the key name.
            return keys[keys.Length - 1];
        }

        /// <summary>
        /// Checks if settings section is Connection strings section.
        /// </summary>
        /// <param name="settingsSection">Settings section.</param>
        /// <returns>True if settings section is connection strings section.</returns>
        private static bool IsConnectionStringSection(string settingsSection)
        {
            // A null section means a plain app setting, and the match ignores case, so
            // "connectionstrings" also selects connection strings.
            return settingsSection?.Equals(CONNECTION_STRINGS_SECTION, StringComparison.OrdinalIgnoreCase) ?? false;
        }
    }
}
