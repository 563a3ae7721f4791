using CMS.DataEngine;
using CMS.Helpers;

namespace CMS.SalesForce
{
    /// <summary>
    /// Represents a SalesForce authentication session provider that creates a new SalesForce authentication session with global credentials from settings.
    /// </summary>
    /// <seealso cref="ISessionProvider" />
    /// <seealso cref="RefreshTokenSessionProvider" />
    public sealed class ConfigurationSessionProvider : ISessionProvider
    {
        /// <summary>
        /// Gets or sets the name of the site.
        /// </summary>
        public string SiteName
        {
            get;
            set;
        }


        /// <summary>
        /// Creates a <see cref="Session" /> object containing user authentication data.
        /// </summary>
        public Session CreateSession()
        {
            // The credentials are one global setting; no site name is passed.
            string serializedAccessSettings = SettingsKeyInfoProvider.GetValue("CMSSalesForceCredentials");

            // A missing or empty setting is reported before any decryption is attempted.
            if (string.IsNullOrEmpty(serializedAccessSettings))
            {
                throw new System.Exception($"[{nameof(ConfigurationSessionProvider)}.{nameof(CreateSession)}]: SalesForce organization access is not enabled.");
            }

            // Trailing '\0' characters are stripped from the decrypted text before parsing,
            // because the JSON reader would reject them.
            var organizationCredentials = OrganizationCredentials.Deserialize(EncryptionHelper.DecryptData(serializedAccessSettings).TrimEnd('\0'));
            // Only client id, client secret and refresh token are needed to open a session; the
            // other stored fields are ignored.
            var refreshTokenProvider = new RefreshTokenSessionProvider
            {
                ClientId = organizationCredentials.ClientId,
                ClientSecret = organizationCredentials.ClientSecret,
                RefreshToken = organizationCredentials.RefreshToken
            };

            // Every call opens a new session through the refresh token; nothing is cached here.
            return refreshTokenProvider.CreateSession();
        }
    }
}
