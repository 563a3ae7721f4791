using System;
using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;
using CMS.SiteProvider;

namespace CMS.EmailEngine
{
    /// <summary>
    /// The e-mail queue (table CMS_Email): mails wait there (EmailStatus Waiting) until a thread
    /// sends them; a sent mail leaves the queue, a failed one stays Waiting with the error in
    /// EmailLastSendResult and is tried again with the next sending.
    /// </summary>
    public static class EmailQueueManager
    {
        /// <summary>
        /// Longest sender the queue stores.
        /// </summary>
        public const int MAX_SENDER_LENGTH = 254;

        private static readonly object mSendLock = new object();


        /// <summary>
        /// The sender, or only its address when the sender is longer than the queue stores.
        /// </summary>
        /// <param name="sender">Sender ("Name &lt;address&gt;")</param>
        /// <param name="senderEmail">Sender's address</param>
        public static string EnsureSenderLength(string sender, string senderEmail)
        {
            return ((sender != null) && (sender.Length > MAX_SENDER_LENGTH)) ? senderEmail : sender;
        }


        /// <summary>
        /// Stores the message in the queue as Waiting (attachments are not queued).
        /// </summary>
        internal static void AddEmail(string siteName, EmailMessage message)
        {
            int siteId = SiteInfoProvider.GetSiteID(siteName);
            SqlHelperClass.ExecuteQuery("INSERT INTO CMS_Email (EmailFrom, EmailTo, EmailCc, EmailBcc, EmailSubject, EmailBody, EmailPlainTextBody, EmailFormat, EmailStatus, EmailSiteID) VALUES (@From, @To, @Cc, @Bcc, @Subject, @Body, @PlainTextBody, @Format, @Status, @SiteID)",
                new object[,] { { "@From", message.From, null }, { "@To", message.Recipients, null }, { "@Cc", message.CcRecipients, null }, { "@Bcc", message.BccRecipients, null },
                    { "@Subject", message.Subject, null }, { "@Body", message.Body, null }, { "@PlainTextBody", message.PlainTextBody, null }, { "@Format", (int)message.EmailFormat, null },
                    { "@Status", (int)EmailStatusEnum.Waiting, null }, { "@SiteID", (siteId > 0) ? (object)siteId : null, null } }, QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Sends the waiting e-mails of the queue on a new thread.
        /// </summary>
        public static void SendAllEmails()
        {
            new CMSThread(SendWaiting, true, ThreadModeEnum.Async).Start();
        }


        private static void SendWaiting()
        {
            lock (mSendLock)
            {
                DataSet ds = SqlHelperClass.ExecuteQuery("SELECT * FROM CMS_Email WHERE EmailStatus = @Status ORDER BY EmailID", new object[,] { { "@Status", (int)EmailStatusEnum.Waiting, null } }, QueryTypeEnum.SQLQuery);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    int emailId = ValidationHelper.GetInteger(dr["EmailID"], 0);
                    EmailMessage message = new EmailMessage
                    {
                        From = ValidationHelper.GetString(dr["EmailFrom"], null),
                        Recipients = ValidationHelper.GetString(dr["EmailTo"], null),
                        CcRecipients = ValidationHelper.GetString(dr["EmailCc"], null),
                        BccRecipients = ValidationHelper.GetString(dr["EmailBcc"], null),
                        Subject = ValidationHelper.GetString(dr["EmailSubject"], null),
                        Body = ValidationHelper.GetString(dr["EmailBody"], null),
                        PlainTextBody = ValidationHelper.GetString(dr["EmailPlainTextBody"], null),
                        EmailFormat = (EmailFormatEnum)ValidationHelper.GetInteger(dr["EmailFormat"], 0)
                    };
                    try
                    {
                        EmailSender.Provider.SendEmail(SiteInfoProvider.GetSiteName(ValidationHelper.GetInteger(dr["EmailSiteID"], 0)), message.ToMailMessage());
                        SqlHelperClass.ExecuteQuery("DELETE FROM CMS_Email WHERE EmailID = @ID", new object[,] { { "@ID", emailId, null } }, QueryTypeEnum.SQLQuery);
                    }
                    catch (Exception ex)
                    {
                        SqlHelperClass.ExecuteQuery("UPDATE CMS_Email SET EmailLastSendResult = @Result WHERE EmailID = @ID", new object[,] { { "@Result", ex.Message, null }, { "@ID", emailId, null } }, QueryTypeEnum.SQLQuery);
                    }
                }
            }
        }
    }
}
