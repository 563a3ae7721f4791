using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.Newsletter
{
    /// <summary>
    /// Subscription of a subscriber to a newsletter (table Newsletter_SubscriberNewsletter, class newsletter.subscribernewsletter).
    /// </summary>
    [Serializable]
    public class SubscriberNewsletterInfo : AbstractInfo<SubscriberNewsletterInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(SubscriberNewsletterInfoProvider), "newsletter.subscribernewsletter", "newsletter.subscribernewsletter", null, null, null, null, null, null, null, "NewsletterID", "newsletter.newsletter");


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public SubscriberNewsletterInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public SubscriberNewsletterInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }

        /// <summary>
        /// Subscriber ID.
        /// </summary>
        public virtual int SubscriberID
        {
            get { return GetIntegerValue("SubscriberID", 0); }
            set { SetValue("SubscriberID", value); }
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
        /// When the subscriber subscribed.
        /// </summary>
        public virtual DateTime SubscribedWhen
        {
            get { return GetDateTimeValue("SubscribedWhen", DateTime.MinValue); }
            set { SetValue("SubscribedWhen", (value == DateTime.MinValue) ? null : (object)value); }
        }

        /// <summary>
        /// True once the subscription is approved.
        /// </summary>
        public virtual bool SubscriptionApproved
        {
            get { return GetBooleanValue("SubscriptionApproved", false); }
            set { SetValue("SubscriptionApproved", value); }
        }

        /// <summary>
        /// When the subscription was approved.
        /// </summary>
        public virtual DateTime SubscriptionApprovedWhen
        {
            get { return GetDateTimeValue("SubscriptionApprovedWhen", DateTime.MinValue); }
            set { SetValue("SubscriptionApprovedWhen", (value == DateTime.MinValue) ? null : (object)value); }
        }

        /// <summary>
        /// Hash of the double opt-in link.
        /// </summary>
        public virtual string SubscriptionApprovalHash
        {
            get { return GetStringValue("SubscriptionApprovalHash", ""); }
            set { SetValue("SubscriptionApprovalHash", value); }
        }
    }
}
