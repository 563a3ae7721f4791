using System;
using System.Collections.Generic;
using System.Data;

using CMS.DataEngine;
using CMS.EmailEngine;
using CMS.GlobalHelper;
using CMS.Scheduler;
using CMS.SettingsProvider;
using CMS.SiteProvider;

namespace CMS.Newsletter
{
    /// <summary>
    /// Scheduled task of a mailout (made by IssueProvider.SendIssue): mails the issue (GUID in
    /// TaskData) to each approved subscriber of its newsletter, role and contact group subscribers
    /// expanded to their members, and adds the number of mails to the issue.
    /// </summary>
    public class QueueSender : ITask
    {
        /// <summary>
        /// Sends the issue of the task; returns null, or the error.
        /// </summary>
        public string Execute(TaskInfo task)
        {
            // By the GUID alone: a task made outside a request has no site
            Issue issue = new ObjectQuery<Issue>().WhereEquals("IssueGUID", ValidationHelper.GetGuid(task.TaskData, Guid.Empty)).TopN(1);
            if (issue == null)
            {
                return "Issue '" + task.TaskData + "' not found.";
            }
            Newsletter newsletter = NewsletterProvider.GetNewsletter(issue.IssueNewsletterID);
            string siteName = SiteInfoProvider.GetSiteName(issue.IssueSiteID);
            EmailTemplate template = EmailTemplateProvider.GetEmailTemplate(issue.IssueTemplateID);
            DateTime mailoutTime = DateTime.Now;
            // Subscribers blocked by bounces get nothing, as role and contact-group members
            bool monitorBounces = SettingsKeyProvider.GetBoolValue(siteName + ".CMSMonitorBouncedEmails");
            int bounceLimit = SettingsKeyProvider.GetIntValue(siteName + ".CMSBouncedEmailsLimit");

            int sent = 0;
            foreach (Subscriber subscriber in SubscriberProvider.GetApprovedSubscribersOfNewsletter(newsletter.NewsletterID, 0))
            {
                Subscriber stored = SubscriberProvider.GetSubscriber(subscriber.SubscriberID);
                if (monitorBounces && (bounceLimit > 0) && (stored.SubscriberBounces >= bounceLimit))
                {
                    continue;
                }
                foreach (Subscriber member in SubscriberProvider.GetSubscribers(stored, 0, 0, newsletter.NewsletterID).Values)
                {
                    SendIssueEmail(issue, newsletter, template, (member.SubscriberID == 0) && (stored.SubscriberRelatedID <= 0) ? stored : member, siteName, member.SubscriberEmail ?? stored.SubscriberEmail);
                    sent++;
                }
            }
            IssueProvider.AddSentEmails(issue.IssueID, sent, mailoutTime);
            return null;
        }


        /// <summary>
        /// Mails the issue to the recipients, with the dynamic fields of the subscriber (none when null).
        /// </summary>
        internal static void SendIssueEmail(Issue issue, Newsletter newsletter, EmailTemplate template, Subscriber subscriber, string siteName, string recipients)
        {
            EmailMessage message = new EmailMessage();
            message.EmailFormat = EmailFormatEnum.Html;
            message.From = EmailQueueManager.EnsureSenderLength(String.Format("{0} <{1}>", newsletter.NewsletterSenderName, newsletter.NewsletterSenderEmail), newsletter.NewsletterSenderEmail);
            message.Recipients = recipients;
            message.Subject = issue.IssueSubject;
            message.Body = IssueProvider.GetEmailBody(issue, newsletter, template, subscriber, subscriber == null, siteName, null, null, URLHelper.GetFullApplicationUrl());
            if (template != null)
            {
                MetaFileInfoProvider.ResolveMetaFileImages(message, template.TemplateID, "newsletter.emailtemplate", "Template");
            }
            EmailSender.SendEmail(siteName, message);
        }
    }
}
