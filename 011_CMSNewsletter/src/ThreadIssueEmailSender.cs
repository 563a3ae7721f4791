using CMS.DataEngine;

namespace CMS.Newsletter
{
    /// <summary>
    /// Sends an issue to the given recipients (a test of the issue) on a new thread, one mail per
    /// recipient, without the dynamic fields of a subscriber.
    /// </summary>
    public class ThreadIssueEmailSender
    {
        private readonly string mRecipients;
        private readonly string mSiteName;
        private readonly Newsletter mNewsletter;
        private readonly Issue mIssue;


        /// <summary>
        /// Starts the sending.
        /// </summary>
        /// <param name="recipients">Addresses separated by ';'</param>
        /// <param name="culture">Culture of the site (the mail has no culture dependent text)</param>
        /// <param name="siteName">Site name</param>
        /// <param name="newsletter">Newsletter</param>
        /// <param name="issue">Issue</param>
        public ThreadIssueEmailSender(string recipients, string culture, string siteName, Newsletter newsletter, Issue issue)
        {
            mRecipients = recipients;
            mSiteName = siteName;
            mNewsletter = newsletter;
            mIssue = issue;
            new CMSThread(Send, true, ThreadModeEnum.Async).Start();
        }


        private void Send()
        {
            EmailTemplate template = EmailTemplateProvider.GetEmailTemplate(mIssue.IssueTemplateID);
            foreach (string recipient in mRecipients.Split(';'))
            {
                if (recipient.Trim() != "")
                {
                    QueueSender.SendIssueEmail(mIssue, mNewsletter, template, null, mSiteName, recipient.Trim());
                }
            }
        }
    }
}
