using System.Collections.Generic;
using System.IO;
using System.Net.Mail;

namespace CMS.EmailEngine
{
    /// <summary>
    /// E-mail message to send; recipients are lists of addresses separated by ';' or ','.
    /// </summary>
    public class EmailMessage
    {
        private readonly List<Attachment> mAttachments = new List<Attachment>();


        /// <summary>
        /// Sender address ("Name &lt;address&gt;" or the address).
        /// </summary>
        public string From { get; set; }

        /// <summary>
        /// Recipients.
        /// </summary>
        public string Recipients { get; set; }

        /// <summary>
        /// Carbon copy recipients.
        /// </summary>
        public string CcRecipients { get; set; }

        /// <summary>
        /// Blind carbon copy recipients.
        /// </summary>
        public string BccRecipients { get; set; }

        /// <summary>
        /// Subject.
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// HTML body.
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// Plain text body.
        /// </summary>
        public string PlainTextBody { get; set; }

        /// <summary>
        /// Format of the body.
        /// </summary>
        public EmailFormatEnum EmailFormat { get; set; }

        /// <summary>
        /// Attachments (inline ones have a content ID).
        /// </summary>
        public List<Attachment> Attachments
        {
            get
            {
                return mAttachments;
            }
        }


        /// <summary>
        /// A new mail message with the data of this one; the attachments are copied, so disposing it leaves this message whole.
        /// </summary>
        public MailMessage ToMailMessage()
        {
            MailMessage mail = new MailMessage();
            mail.From = new MailAddress(From);
            AddAddresses(mail.To, Recipients);
            AddAddresses(mail.CC, CcRecipients);
            AddAddresses(mail.Bcc, BccRecipients);
            mail.Subject = Subject ?? "";
            if (EmailFormat == EmailFormatEnum.PlainText)
            {
                mail.Body = PlainTextBody ?? "";
            }
            else
            {
                mail.Body = Body ?? "";
                mail.IsBodyHtml = true;
                if ((EmailFormat == EmailFormatEnum.Both) && !string.IsNullOrEmpty(PlainTextBody))
                {
                    mail.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(PlainTextBody, System.Text.Encoding.UTF8, "text/plain"));
                }
            }
            foreach (Attachment attachment in mAttachments)
            {
                MemoryStream data = new MemoryStream();
                attachment.ContentStream.Position = 0;
                attachment.ContentStream.CopyTo(data);
                data.Position = 0;
                Attachment copy = new Attachment(data, attachment.ContentType) { ContentDisposition = { Inline = attachment.ContentDisposition.Inline } };
                if (!string.IsNullOrEmpty(attachment.ContentId))
                {
                    // Mono's ContentId setter refuses null, which an ordinary attachment has
                    copy.ContentId = attachment.ContentId;
                }
                mail.Attachments.Add(copy);
            }
            return mail;
        }


        private static void AddAddresses(MailAddressCollection addresses, string list)
        {
            foreach (string address in (list ?? "").Split(new[] { ';', ',' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                if (address.Trim() != "")
                {
                    addresses.Add(address.Trim());
                }
            }
        }
    }
}
