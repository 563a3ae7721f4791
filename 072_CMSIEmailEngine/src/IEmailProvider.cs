using System.Net.Mail;

namespace CMS.IEmailEngine
{
    /// <summary>
    /// Provider that hands e-mail messages to the mail server; the app setting CMSEmailProviderClass
    /// names the class used.
    /// </summary>
    public interface IEmailProvider
    {
        /// <summary>
        /// Sends the message with the connection settings of the site.
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="message">Message to send</param>
        void SendEmail(string siteName, MailMessage message);


        /// <summary>
        /// Sends the message with the given connection settings (empty ones from the site settings).
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="message">Message to send</param>
        /// <param name="server">SMTP server (host[:port])</param>
        /// <param name="username">SMTP user name</param>
        /// <param name="password">SMTP password</param>
        /// <param name="encoding">Encoding name</param>
        /// <param name="useSSL">Use SSL</param>
        void SendEmail(string siteName, MailMessage message, string server, string username, string password, string encoding, bool useSSL);
    }
}
