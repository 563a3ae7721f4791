using System;

using CMS.GlobalHelper;
using CMS.IEmailEngine;
using CMS.SettingsProvider;

namespace CMS.EmailEngine
{
    /// <summary>
    /// Sends e-mails through the e-mail provider, at once or through the queue (table CMS_Email)
    /// when the site's setting CMSEmailQueueEnabled is on.
    /// </summary>
    public static class EmailSender
    {
        private static IEmailProvider mProvider;


        /// <summary>
        /// The e-mail provider named by the app setting CMSEmailProviderClass ("Namespace.Class, Assembly").
        /// </summary>
        public static IEmailProvider Provider
        {
            get
            {
                if (mProvider == null)
                {
                    string setting = ValidationHelper.GetString(SettingsHelper.AppSettings["CMSEmailProviderClass"], "CMS.EmailProvider.EmailProvider, CMS.EmailProvider");
                    string[] parts = setting.Split(',');
                    mProvider = ClassHelper.GetClass((parts.Length > 1) ? parts[1].Trim() : "", parts[0].Trim()) as IEmailProvider;
                    if (mProvider == null)
                    {
                        throw new Exception("[EmailSender.Provider]: The e-mail provider class '" + setting + "' couldn't be loaded.");
                    }
                }
                return mProvider;
            }
        }


        /// <summary>
        /// Sends the e-mail, through the queue when the site uses it.
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="message">Message</param>
        public static void SendEmail(string siteName, EmailMessage message)
        {
            SendEmail(siteName, message, false);
        }


        /// <summary>
        /// Sends the e-mail: at once when sendImmediately is true or the site does not use the
        /// queue, otherwise it is stored in the queue (Waiting) and the queue is sent on a thread.
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="message">Message</param>
        /// <param name="sendImmediately">Send at once</param>
        public static void SendEmail(string siteName, EmailMessage message, bool sendImmediately)
        {
            if (message == null)
            {
                return;
            }
            if (!sendImmediately && SettingsKeyProvider.GetBoolValue(siteName + ".CMSEmailQueueEnabled"))
            {
                EmailQueueManager.AddEmail(siteName, message);
                EmailQueueManager.SendAllEmails();
            }
            else
            {
                Provider.SendEmail(siteName, message.ToMailMessage());
            }
        }
    }
}
