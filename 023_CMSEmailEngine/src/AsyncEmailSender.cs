using System;
using System.Security.Principal;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.EventLog;

namespace CMS.EmailEngine
{
    /// <summary>
    /// Class for asynchronous email sending.
    /// </summary>
    public class AsyncEmailSender
    {
        #region "Delegates and events"

        /// <summary>
        /// Email failed event.
        /// </summary>
        public event EmailFailedEventHandler OnEmailFailed;

        /// <summary>
        /// Email failed handler.
        /// </summary>
        /// <param name="parameter">Parameter</param>
        /// <param name="ex">Exception</param>
        public delegate void EmailFailedEventHandler(object parameter, Exception ex);

        
        /// <summary>
        /// Email sent event.
        /// </summary>
        public event EmailSentEventHandler OnEmailSent;

        /// <summary>
        /// Email sent handler.
        /// </summary>
        /// <param name="parameter">Parameter</param>
        public delegate void EmailSentEventHandler(object parameter);
        
        #endregion
        

        #region "Private variables"

        private string mSiteName = null;
        private EmailMessage mMessage = null;
        private object mParameter = null;
        private bool mSendImmediatelly = false;
        private WindowsIdentity mWindowsIdentity = null;
        
        #endregion


        #region "Public properties"

        /// <summary>
        /// Name of the site.
        /// </summary>
        public string SiteName
        {
            get
            {
                return this.mSiteName;
            }
            set
            {
                this.mSiteName = value;
            }
        }


        /// <summary>
        /// Email message.
        /// </summary>
        public EmailMessage Message
        {
            get
            {
                return this.mMessage;
            }
            set
            {
                this.mMessage = value;
            }
        }


        /// <summary>
        /// True if the e-mail should be sent immediately.
        /// </summary>
        public bool SendImmediately
        {
            get
            {
                return this.mSendImmediatelly;
            }
            set
            {
                this.mSendImmediatelly = value;
            }
        }


        /// <summary>
        /// Parameter.
        /// </summary>
        public object Parameter
        {
            get
            {
                return this.mParameter;
            }
            set
            {
                this.mParameter = value;
            }
        }
        
        #endregion


        #region "Public methods"

        /// <summary>
        /// Sends the email.
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="message">Message to send</param>
        public static void SendEmail(string siteName, EmailMessage message)
        {
            // Queues the mail instead of sending it at once, with no callbacks.
            SendEmail(siteName, message, false, null, null);
        }


        /// <summary>
        /// Sends the email with callbacks.
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="message">Message to send</param>
        /// <param name="sendImmediately">If true, e-mail is sent immediately</param>
        /// <param name="sentCallback">Sent event callback</param>
        /// <param name="failedCallback">Failed event handler</param>
        public static void SendEmail(string siteName, EmailMessage message, bool sendImmediately, EmailSentEventHandler sentCallback, EmailFailedEventHandler failedCallback)
        {
            AsyncEmailSender sender = new AsyncEmailSender();
            sender.SiteName = siteName;
            sender.Message = message;
            sender.SendImmediately = sendImmediately;

            // Null callbacks are skipped, so the events stay unsubscribed and Send does not raise
            // them.
            if (sentCallback != null)
            {
                sender.OnEmailSent += sentCallback;
            }

            if (failedCallback != null)
            {
                sender.OnEmailFailed += failedCallback;
            }

            // Captured on the calling thread because the worker thread runs under the process
            // identity. Each sender keeps its own identity, which its thread reads when it starts.
            sender.mWindowsIdentity = WindowsIdentity.GetCurrent();

            // Send runs on its own thread, so SendEmail returns before the mail is handed over.
            CMSThread thread = new CMSThread(sender.Send);
            thread.Start();
        }
        
        #endregion


        #region "Private methods"

        private void Send()
        {
            // Impersonate user
            WindowsImpersonationContext impersonationContext = null;

            try
            {
                // Sending runs as the caller so that mail settings, files and the SMTP connection
                // are reached with the caller's rights. If Impersonate throws, the context stays
                // null and the failure goes through the same logging and callback path.
                impersonationContext = mWindowsIdentity.Impersonate();

                // Perform sending
                EmailSender.SendEmail(this.SiteName, this.Message, this.SendImmediately);

                // Run callback
                if (this.OnEmailSent != null)
                {
                    // This runs only when EmailSender.SendEmail returned without throwing. An
                    // exception thrown by the handler itself is caught below, so the failed
                    // callback can then also run.
                    this.OnEmailSent(this.Parameter);
                }
            }
            catch (Exception ex)
            {
                // Log error
                EventLogProvider elp = new EventLogProvider();
                // Failures are only logged and reported to the callback, because no caller is
                // waiting on the background thread to receive an exception.
                elp.LogEvent("Email", "ERROR", ex);

                // Run callback
                if (this.OnEmailFailed != null)
                {
                    // The static SendEmail overloads never set Parameter, so callbacks they
                    // register receive null here.
                    this.OnEmailFailed(this.Parameter, ex);
                }
            }
            finally
            {
                if (impersonationContext != null)
                {
                    // Undo runs in finally so that the pooled or reused thread never keeps the
                    // caller's identity, even after a failure or a throwing callback.
                    impersonationContext.Undo();
                }
            }
        }

        #endregion
    }
}
