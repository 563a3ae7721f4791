using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.Newsletter
{
    /// <summary>
    /// Newsletter issue (table Newsletter_NewsletterIssue, class newsletter.issue).
    /// </summary>
    [Serializable]
    public class Issue : AbstractInfo<Issue>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(IssueProvider), "newsletter.issue", "newsletter.issue", "IssueID", "IssueLastModified", "IssueGUID", null, "IssueSubject", null, "IssueSiteID", "IssueNewsletterID", "newsletter.newsletter");


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public Issue()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public Issue(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }

        /// <summary>
        /// Issue ID.
        /// </summary>
        public virtual int IssueID
        {
            get { return GetIntegerValue("IssueID", 0); }
            set { SetValue("IssueID", value); }
        }

        /// <summary>
        /// Subject.
        /// </summary>
        public virtual string IssueSubject
        {
            get { return GetStringValue("IssueSubject", ""); }
            set { SetValue("IssueSubject", value); }
        }

        /// <summary>
        /// Text: the contents of the template's editable regions.
        /// </summary>
        public virtual string IssueText
        {
            get { return GetStringValue("IssueText", ""); }
            set { SetValue("IssueText", value); }
        }

        /// <summary>
        /// Newsletter ID.
        /// </summary>
        public virtual int IssueNewsletterID
        {
            get { return GetIntegerValue("IssueNewsletterID", 0); }
            set { SetValue("IssueNewsletterID", value); }
        }

        /// <summary>
        /// Template ID.
        /// </summary>
        public virtual int IssueTemplateID
        {
            get { return GetIntegerValue("IssueTemplateID", 0); }
            set { SetValue("IssueTemplateID", (value > 0) ? (object)value : null); }
        }

        /// <summary>
        /// Site ID.
        /// </summary>
        public virtual int IssueSiteID
        {
            get { return GetIntegerValue("IssueSiteID", 0); }
            set { SetValue("IssueSiteID", value); }
        }

        /// <summary>
        /// GUID.
        /// </summary>
        public virtual Guid IssueGUID
        {
            get { return GetGuidValue("IssueGUID", Guid.Empty); }
            set { SetValue("IssueGUID", value); }
        }

        /// <summary>
        /// When the issue is (was) sent.
        /// </summary>
        public virtual DateTime IssueMailoutTime
        {
            get { return GetDateTimeValue("IssueMailoutTime", DateTime.MinValue); }
            set { SetValue("IssueMailoutTime", (value == DateTime.MinValue) ? null : (object)value); }
        }

        /// <summary>
        /// Number of sent mails.
        /// </summary>
        public virtual int IssueSentEmails
        {
            get { return GetIntegerValue("IssueSentEmails", 0); }
            set { SetValue("IssueSentEmails", value); }
        }

        /// <summary>
        /// Number of opened mails.
        /// </summary>
        public virtual int IssueOpenedEmails
        {
            get { return GetIntegerValue("IssueOpenedEmails", 0); }
            set { SetValue("IssueOpenedEmails", value); }
        }

        /// <summary>
        /// Number of unsubscriptions from the issue.
        /// </summary>
        public virtual int IssueUnsubscribed
        {
            get { return GetIntegerValue("IssueUnsubscribed", 0); }
            set { SetValue("IssueUnsubscribed", value); }
        }

        /// <summary>
        /// Number of bounced mails.
        /// </summary>
        public virtual int IssueBounces
        {
            get { return GetIntegerValue("IssueBounces", 0); }
            set { SetValue("IssueBounces", value); }
        }

        /// <summary>
        /// Last change.
        /// </summary>
        public virtual DateTime IssueLastModified
        {
            get { return GetDateTimeValue("IssueLastModified", DateTime.MinValue); }
            set { SetValue("IssueLastModified", (value == DateTime.MinValue) ? null : (object)value); }
        }
    }
}
