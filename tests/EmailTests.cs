using System;
using System.Linq;
using System.Net.Mail;
using System.Threading;

using CMS.EmailEngine;
using CMS.EventLog;
using CMS.GlobalHelper;
using CMS.IDataConnectionLibrary;
using CMS.IEmailEngine;
using CMS.SettingsProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// E-mail (023, 048, 050): the providers hand mails to the SMTP receiver, EmailSender one with an attachment;
    /// the asynchronous sender's callbacks and the queue.
    /// </summary>
    public class EmailTests
    {
        [Serializable]
        private class ProviderCase
        {
            public int Port;
            public bool Custom;
            public string To;

            public string Send()
            {
                IEmailProvider provider = Custom ? (IEmailProvider)new CMS.CustomEmailProvider.EmailProvider() : new CMS.EmailProvider.EmailProvider();
                var mail = new MailMessage { From = new MailAddress("site@localhost"), Subject = "Žluťoučký kůň " + Custom, Body = "<p>Příliš žluťoučký kůň</p>", IsBodyHtml = true };
                if (To != null)
                {
                    mail.To.Add(To);
                }
                try
                {
                    provider.SendEmail("Default", mail, "127.0.0.1:" + Port, null, null, null, false);
                    return "sent";
                }
                catch (Exception ex)
                {
                    return ex.GetType().Name;
                }
            }
        }


        [Fact]
        public void ProvidersDeliverSubjectAndUtf8Body()
        {
            using (var smtp = new SmtpReceiver())
            {
                var host = SiteHost.Create();
                Assert.Equal("sent", host.Eval(new ProviderCase { Port = smtp.Port }.Send));
                Assert.Equal("sent", host.Eval(new ProviderCase { Port = smtp.Port, To = "a@localhost" }.Send));
                Assert.Equal("sent", host.Eval(new ProviderCase { Port = smtp.Port, To = "b@localhost", Custom = true }.Send));
                Assert.Equal("SmtpException", host.Eval(new ProviderCase { Port = SmtpReceiver.FreePort(), To = "c@localhost" }.Send));

                Assert.Equal(new[] { "a@localhost|Žluťoučký kůň False|<p>Příliš žluťoučký kůň</p>", "b@localhost|Žluťoučký kůň True|<p>Příliš žluťoučký kůň</p>" }, smtp.Mails(3));
            }
        }


        [Serializable]
        private class AsyncCase
        {
            public string Dir;

            public string Send()
            {
                var done = new ManualResetEvent(false);
                string result = null;
                var message = new EmailMessage { From = "site@localhost", Recipients = "async@localhost", Subject = "Async", Body = "<p>async</p>" };
                AsyncEmailSender.SendEmail("Default", message, true, p => { result = "sent " + System.IO.Directory.GetFiles(Dir + "/new").Length; done.Set(); }, (p, ex) => { result = ex.GetType().Name; done.Set(); });
                done.WaitOne(20000);
                return result + " " + new EventLogProvider().GetObjectQuery().WhereEquals("Source", "Email").WhereEquals("EventCode", "ERROR").Count();
            }

            public string Attach()
            {
                var message = new EmailMessage { From = "site@localhost", Recipients = "attached@localhost", Subject = "Attached", Body = "<p>attached</p>" };
                message.Attachments.Add(new Attachment(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes("report text")), "report.txt"));
                try
                {
                    EmailSender.SendEmail("Default", message);
                    return "sent";
                }
                catch (Exception ex)
                {
                    return ex.GetType().Name;
                }
            }

            public string Queue()
            {
                EmailSender.SendEmail("Default", new EmailMessage { From = "site@localhost", Recipients = "queued@localhost", Subject = "Queued", Body = "<p>queued</p>" });
                string state = "";
                for (int i = 0; i < 100; i++)
                {
                    Thread.Sleep(100);
                    var rows = SqlHelperClass.ExecuteQuery("SELECT EmailStatus, EmailLastSendResult FROM CMS_Email", null, QueryTypeEnum.SQLQuery).Tables[0].Rows.Cast<System.Data.DataRow>();
                    state = string.Join(",", rows.Select(r => r[0] + ":" + (ValidationHelper.GetString(r[1], "") != "")));
                    if ((state == "") || state.EndsWith("True"))
                    {
                        break;
                    }
                }
                return "[" + state + "]";
            }
        }


        [Fact]
        public void AsyncSenderCallsBackAndTheQueueSendsWaitingMails()
        {
            using (var smtp = new SmtpReceiver())
            {
                var host = SiteHost.Create();
                Keys.Set(host, "CMSSMTPServer", "127.0.0.1:" + smtp.Port);
                Assert.Equal("sent 1 0", host.Eval(new AsyncCase { Dir = smtp.Dir }.Send));
                Assert.Equal("sent", host.Eval(new AsyncCase().Attach));

                Keys.Set(host, "CMSEmailQueueEnabled", "True");
                Assert.Equal("[]", host.Eval(new AsyncCase().Queue));
                // Mono starts the body part of a mail with attachments with a byte order mark
                Assert.Equal(new[] { "async@localhost|Async|<p>async</p>", "attached@localhost|Attached|<p>attached</p>", "queued@localhost|Queued|<p>queued</p>" }, smtp.Mails(3).Select(m => m.Replace("\uFEFF", "")));
                string attached = System.IO.Directory.GetFiles(smtp.Dir + "/new").Select(System.IO.File.ReadAllText).Single(m => m.Contains("Subject: Attached"));
                Assert.Contains("report.txt", attached);
                Assert.Contains(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("report text")), attached);

                // Receiver down: the failed callback and an event; a queued mail stays Waiting with its error
                Keys.Set(host, "CMSSMTPServer", "127.0.0.1:" + SmtpReceiver.FreePort());
                Assert.Equal("SmtpException 1", host.Eval(new AsyncCase { Dir = smtp.Dir }.Send));
                Assert.Equal("[1:True]", host.Eval(new AsyncCase().Queue));
            }
        }
    }
}
