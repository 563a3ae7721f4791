/*
 * Sends a MailMessage over SMTP, with connection details filled in from per-site settings. The
 * two-argument overload reads the site's SSL flag and passes nulls for everything else, so the
 * full overload then looks up server, username, password and encoding under keys made of the site
 * name and a fixed suffix. The full overload sets body and subject encoding on the message and
 * builds an SmtpClient. It takes an optional port from a trailing ":number" on the server, sets
 * credentials, sends the message and finally disposes it.
 */
using System;
using System.Net.Mail;
using System.Text;

using CMS.SettingsProvider;
using CMS.GlobalHelper;
using CMS.IEmailEngine;


namespace CMS.EmailProvider
{
    /// <summary>
    /// Provides sending email messages functionality.
    /// </summary>
    public class EmailProvider : IEmailProvider
    {
        /// <summary>
        /// Send email message under site context.
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="message">Mail message to send</param>
        public void SendEmail(string siteName, MailMessage message)
        {
            bool useSSL = SettingsKeyProvider.GetBoolValue(siteName + ".CMSUseSSL");

            // Passing nulls makes the full overload read every connection value from the site's
            // settings.
            this.SendEmail(siteName, message, null, null, null, null, useSSL);
        }


        /// <summary>
        /// Send email message from given settings
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="message">Mail message to send</param>
        /// <param name="server">SMTP server address</param>
        /// <param name="username">SMTP server username</param>
        /// <param name="password">SMTP server password</param>
        /// <param name="encoding">Email encoding</param>
        /// <param name="useSSL">Use SSL connection</param>
        public void SendEmail(string siteName, MailMessage message, string server, string username, string password, string encoding, bool useSSL)
        {
            if (message != null)
            {
                // A message with no recipient in To, CC or Bcc is not sent, but it still reaches
                // the Dispose call below.
                if ((message.To.Count > 0) || (message.CC.Count > 0) || (message.Bcc.Count > 0))
                {
                    // Prepare the connection data
                    if (String.IsNullOrEmpty(server))
                    {
                        // A non-empty argument always wins, and the setting is read only when the
                        // argument is null or empty. The same holds for the three values that
                        // follow.
                        server = SettingsKeyProvider.GetStringValue(siteName + ".CMSSMTPServer");
                    }
                    if (String.IsNullOrEmpty(username))
                    {
                        username = SettingsKeyProvider.GetStringValue(siteName + ".CMSSMTPServerUser");
                    }
                    if (String.IsNullOrEmpty(password))
                    {
                        password = SettingsKeyProvider.GetStringValue(siteName + ".CMSSMTPServerPassword");
                    }
                    if (String.IsNullOrEmpty(encoding))
                    {
                        // Get the email encoding
                        encoding = SettingsKeyProvider.GetStringValue(siteName + ".CMSEmailEncoding");
                    }

                    // Get the message data
                    bool HTMLContent = message.IsBodyHtml;

                    // Prepare encoding
                    if (!String.IsNullOrEmpty(encoding))
                    {
                        // Encoding.GetEncoding throws for an unknown name, so a bad encoding
                        // setting stops the send before any client is built.
                        message.BodyEncoding = Encoding.GetEncoding(encoding);
                        message.SubjectEncoding = Encoding.GetEncoding(encoding);
                    }
                    else
                    {
                        message.BodyEncoding = Encoding.UTF8;
                        message.SubjectEncoding = Encoding.UTF8;
                    }

                    SmtpClient client = new SmtpClient();

                    // Set the SMTP server
                    if (!string.IsNullOrEmpty(server))
                    {
                        // Set custom port
                        int i = server.LastIndexOf(":");
                        // For "mailhost:587" the port is 587 and the host becomes "mailhost". For
                        // "mailhost:abc" the text after the last colon gives 0, so the whole
                        // string stays the host and the client keeps its default port.
                        int port = 0;
                        if (i >= 0)
                        {
                            string tempPort = server.Substring(i + 1);
                            port = ValidationHelper.GetInteger(tempPort, 0);
                            if (port > 0)
                            {
                                server = server.Substring(0, i);
                                client.Port = port;
                            }
                        }
                        client.Host = server;
                        // SSL is applied only when a server is configured, so the localhost
                        // fallback never enables it.
                        if (useSSL)
                        {
                            client.EnableSsl = true;
                        }
                    }
                    else
                    {
                        // With no server argument and no server setting, mail goes to the local
                        // machine.
                        client.Host = "localhost";
                    }
                    if (!string.IsNullOrEmpty(username))
                    {
                        // Credentials are built whenever a username exists, even if the password
                        // is empty.
                        System.Net.NetworkCredential credentials = new System.Net.NetworkCredential(username, password);
                        client.Credentials = credentials;
                    }
                    else
                    {
                        // With no username, default credentials depend on the application setting,
                        // which falls back to false when it is missing or cannot be read as a
                        // boolean.
                        client.UseDefaultCredentials = ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSEmailUseDefaultCredentials"], false);
                    }

                     // Send the message
                    client.Send(message);
                }

                // The message is disposed here whether or not it was sent, so callers must not
                // reuse it after this call.
                message.Dispose();
            }
        }
    }
}
