using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.Newsletter
{
    /// <summary>
    /// Newsletter (table Newsletter_Newsletter, class newsletter.newsletter).
    /// </summary>
    [Serializable]
    public class Newsletter : AbstractInfo<Newsletter>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(NewsletterProvider), "newsletter.newsletter", "newsletter.newsletter", "NewsletterID", "NewsletterLastModified", "NewsletterGUID", "NewsletterName", "NewsletterDisplayName", null, "NewsletterSiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public Newsletter()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public Newsletter(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }

        /// <summary>
        /// Newsletter ID.
        /// </summary>
        public virtual int NewsletterID
        {
            get { return GetIntegerValue("NewsletterID", 0); }
            set { SetValue("NewsletterID", value); }
        }

        /// <summary>
        /// Code name.
        /// </summary>
        public virtual string NewsletterName
        {
            get { return GetStringValue("NewsletterName", ""); }
            set { SetValue("NewsletterName", value); }
        }

        /// <summary>
        /// Display name.
        /// </summary>
        public virtual string NewsletterDisplayName
        {
            get { return GetStringValue("NewsletterDisplayName", ""); }
            set { SetValue("NewsletterDisplayName", value); }
        }

        /// <summary>
        /// Site ID.
        /// </summary>
        public virtual int NewsletterSiteID
        {
            get { return GetIntegerValue("NewsletterSiteID", 0); }
            set { SetValue("NewsletterSiteID", value); }
        }

        /// <summary>
        /// GUID.
        /// </summary>
        public virtual Guid NewsletterGUID
        {
            get { return GetGuidValue("NewsletterGUID", Guid.Empty); }
            set { SetValue("NewsletterGUID", value); }
        }

        /// <summary>
        /// Sender name.
        /// </summary>
        public virtual string NewsletterSenderName
        {
            get { return GetStringValue("NewsletterSenderName", ""); }
            set { SetValue("NewsletterSenderName", value); }
        }

        /// <summary>
        /// Sender address.
        /// </summary>
        public virtual string NewsletterSenderEmail
        {
            get { return GetStringValue("NewsletterSenderEmail", ""); }
            set { SetValue("NewsletterSenderEmail", value); }
        }

        /// <summary>
        /// Template of the issues.
        /// </summary>
        public virtual int NewsletterTemplateID
        {
            get { return GetIntegerValue("NewsletterTemplateID", 0); }
            set { SetValue("NewsletterTemplateID", (value > 0) ? (object)value : null); }
        }

        /// <summary>
        /// Template of the subscription confirmation.
        /// </summary>
        public virtual int NewsletterSubscriptionTemplateID
        {
            get { return GetIntegerValue("NewsletterSubscriptionTemplateID", 0); }
            set { SetValue("NewsletterSubscriptionTemplateID", (value > 0) ? (object)value : null); }
        }

        /// <summary>
        /// Template of the unsubscription confirmation.
        /// </summary>
        public virtual int NewsletterUnsubscriptionTemplateID
        {
            get { return GetIntegerValue("NewsletterUnsubscriptionTemplateID", 0); }
            set { SetValue("NewsletterUnsubscriptionTemplateID", (value > 0) ? (object)value : null); }
        }

        /// <summary>
        /// Template of the double opt-in mail.
        /// </summary>
        public virtual int NewsletterOptInTemplateID
        {
            get { return GetIntegerValue("NewsletterOptInTemplateID", 0); }
            set { SetValue("NewsletterOptInTemplateID", (value > 0) ? (object)value : null); }
        }

        /// <summary>
        /// True if a subscription must be approved from the double opt-in mail.
        /// </summary>
        public virtual bool NewsletterEnableOptIn
        {
            get { return GetBooleanValue("NewsletterEnableOptIn", false); }
            set { SetValue("NewsletterEnableOptIn", value); }
        }

        /// <summary>
        /// True if an approved subscription gets a confirmation.
        /// </summary>
        public virtual bool NewsletterSendOptInConfirmation
        {
            get { return GetBooleanValue("NewsletterSendOptInConfirmation", false); }
            set { SetValue("NewsletterSendOptInConfirmation", value); }
        }

        /// <summary>
        /// Page that approves subscriptions (the opt-in link).
        /// </summary>
        public virtual string NewsletterOptInApprovalURL
        {
            get { return GetStringValue("NewsletterOptInApprovalURL", ""); }
            set { SetValue("NewsletterOptInApprovalURL", value); }
        }

        /// <summary>
        /// Page that unsubscribes (the unsubscription link).
        /// </summary>
        public virtual string NewsletterUnsubscribeUrl
        {
            get { return GetStringValue("NewsletterUnsubscribeUrl", ""); }
            set { SetValue("NewsletterUnsubscribeUrl", value); }
        }

        /// <summary>
        /// Base URL of the links of the mails, empty for the site's.
        /// </summary>
        public virtual string NewsletterBaseUrl
        {
            get { return GetStringValue("NewsletterBaseUrl", ""); }
            set { SetValue("NewsletterBaseUrl", value); }
        }

        /// <summary>
        /// Scheduled task of a dynamic newsletter.
        /// </summary>
        public virtual int NewsletterDynamicScheduledTaskID
        {
            get { return GetIntegerValue("NewsletterDynamicScheduledTaskID", 0); }
            set { SetValue("NewsletterDynamicScheduledTaskID", (value > 0) ? (object)value : null); }
        }

        /// <summary>
        /// Last change.
        /// </summary>
        public virtual DateTime NewsletterLastModified
        {
            get { return GetDateTimeValue("NewsletterLastModified", DateTime.MinValue); }
            set { SetValue("NewsletterLastModified", (value == DateTime.MinValue) ? null : (object)value); }
        }
    }
}
