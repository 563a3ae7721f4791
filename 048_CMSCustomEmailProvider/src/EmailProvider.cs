using System.Net.Mail;

using CMS.IEmailEngine;
using CMS.SettingsProvider;

namespace CMS.CustomEmailProvider
{
    /// <summary>
    /// Custom email provider which passes the e-mails to the original provider functionality.
    /// </summary>
    public class EmailProvider : IEmailProvider
    {
        #region "Methods"

        /// <summary>
        /// Sends the specified e-mail message. The SSL setting is taken from the settings key of the specified site.
        /// </summary>
        /// <param name="siteName">Codename of the site in the context of which the email is being sent. Transfers the context of the site to the email service.</param>
        /// <param name="message">E-mail message to send</param>
        public void SendEmail(string siteName, MailMessage message)
        {
            // The setting key is built as the site code name followed by ".CMSUseSSL", so the SSL
            // flag is read per site; a different site name reads a different key.
            bool useSSL = SettingsKeyProvider.GetBoolValue(siteName + ".CMSUseSSL");

            // Server, user name, password and encoding are all passed as null, so the standard
            // sender falls back to its own defaults for them; only the SSL flag comes from the
            // site settings.
            SendEmail(siteName, message, null, null, null, null, useSSL);
        }


        /// <summary>
        /// Sends the specified e-mail message with the specified encoding.
        /// </summary>
        /// <param name="siteName">Codename of the site in the context of which the email is being sent. Transfers the context of the site to the email service. </param>
        /// <param name="message">E-mail message to send</param>
        /// <param name="server">Mail server</param>
        /// <param name="username">User name to logon to mail server</param>
        /// <param name="password">Password to logon to mail server</param>
        /// <param name="encoding">Encoding of the mail</param>
        /// <param name="useSSL">Indicates whether SSL should be used for communication</param>
        public void SendEmail(string siteName, MailMessage message, string server, string username, string password, string encoding, bool useSSL)
        {
            // Use the original provider functionality
            CMS.EmailProvider.EmailProvider prov = new CMS.EmailProvider.EmailProvider();
            // A new standard provider is created for every message and is not kept between calls.
            prov.SendEmail(siteName, message, server, username, password, encoding, useSSL);
        }

        #endregion
    }
}
