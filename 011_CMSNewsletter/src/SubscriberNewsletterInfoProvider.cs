using System;
using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;
using CMS.SiteProvider;

namespace CMS.Newsletter
{
    /// <summary>
    /// Subscriptions of subscribers to newsletters (table Newsletter_SubscriberNewsletter, one row per subscriber and newsletter).
    /// </summary>
    public class SubscriberNewsletterInfoProvider : AbstractInfoProvider<SubscriberNewsletterInfo, SubscriberNewsletterInfoProvider>
    {
        /// <summary>
        /// The subscription of the subscriber to the newsletter, or null.
        /// </summary>
        public static SubscriberNewsletterInfo GetSubscriberNewsletterInfo(int subscriberId, int newsletterId)
        {
            return First(ConnectionHelper.ExecuteQuery("newsletter.subscribernewsletter.selectall", new object[,] { { "@SubscriberID", subscriberId, null }, { "@NewsletterID", newsletterId, null } }, "SubscriberID = @SubscriberID AND NewsletterID = @NewsletterID"));
        }


        /// <summary>
        /// The subscription with the approval hash, or null.
        /// </summary>
        public static SubscriberNewsletterInfo GetSubscriberNewsletterInfo(string subscriptionHash)
        {
            if (string.IsNullOrEmpty(subscriptionHash))
            {
                return null;
            }
            return First(ConnectionHelper.ExecuteQuery("newsletter.subscribernewsletter.selectall", new object[,] { { "@Hash", subscriptionHash, null } }, "SubscriptionApprovalHash = @Hash"));
        }


        /// <summary>
        /// The subscriptions of the subscriber.
        /// </summary>
        public static DataSet GetSubscriberNewsletters(int subscriberId, string orderBy, int topN, string columns)
        {
            return ConnectionHelper.ExecuteQuery("newsletter.subscribernewsletter.selectall", new object[,] { { "@SubscriberID", subscriberId, null } }, "SubscriberID = @SubscriberID", orderBy, topN, columns);
        }


        /// <summary>
        /// Subscribes the subscriber to the newsletter, approved.
        /// </summary>
        public static void AddSubscriberToNewsletter(int subscriberId, int newsletterId, DateTime when)
        {
            AddSubscriberToNewsletter(subscriberId, newsletterId, when, true);
        }


        /// <summary>
        /// Subscribes the subscriber to the newsletter; a subscription not approved gets the hash
        /// of its double opt-in link (newsletter GUID|subscriber GUID, made at the time when).
        /// </summary>
        public static void AddSubscriberToNewsletter(int subscriberId, int newsletterId, DateTime when, bool approved)
        {
            string hash = null;
            if (!approved)
            {
                Newsletter newsletter = NewsletterProvider.GetNewsletter(newsletterId);
                Subscriber subscriber = SubscriberProvider.GetSubscriber(subscriberId);
                hash = SecurityHelper.GetConfirmationEmailHash(newsletter.NewsletterGUID + "|" + subscriber.SubscriberGUID, when);
            }
            SqlHelperClass.ExecuteQuery("INSERT INTO Newsletter_SubscriberNewsletter (SubscriberID, NewsletterID, SubscribedWhen, SubscriptionApproved, SubscriptionApprovalHash) VALUES (@SubscriberID, @NewsletterID, @When, @Approved, @Hash)",
                new object[,] { { "@SubscriberID", subscriberId, null }, { "@NewsletterID", newsletterId, null }, { "@When", when, null }, { "@Approved", approved ? 1 : 0, null }, { "@Hash", hash, null } }, QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Stores the approval of the subscription.
        /// </summary>
        public static void SetSubscriberNewsletterInfo(SubscriberNewsletterInfo info)
        {
            SqlHelperClass.ExecuteQuery("UPDATE Newsletter_SubscriberNewsletter SET SubscriptionApproved = @Approved, SubscriptionApprovedWhen = @ApprovedWhen WHERE SubscriberID = @SubscriberID AND NewsletterID = @NewsletterID",
                new object[,] { { "@Approved", info.SubscriptionApproved ? 1 : 0, null }, { "@ApprovedWhen", info.GetValue("SubscriptionApprovedWhen"), null }, { "@SubscriberID", info.SubscriberID, null }, { "@NewsletterID", info.NewsletterID, null } }, QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Deletes the subscription.
        /// </summary>
        public static void DeleteSubscriberNewsletterInfo(SubscriberNewsletterInfo info)
        {
            if (info != null)
            {
                RemoveSubscriberFromNewsletter(info.SubscriberID, info.NewsletterID);
            }
        }


        /// <summary>
        /// Deletes the subscription of the subscriber to the newsletter.
        /// </summary>
        public static void RemoveSubscriberFromNewsletter(int subscriberId, int newsletterId)
        {
            SqlHelperClass.ExecuteQuery("DELETE FROM Newsletter_SubscriberNewsletter WHERE SubscriberID = @SubscriberID AND NewsletterID = @NewsletterID",
                new object[,] { { "@SubscriberID", subscriberId, null }, { "@NewsletterID", newsletterId, null } }, QueryTypeEnum.SQLQuery);
        }


        private static SubscriberNewsletterInfo First(DataSet ds)
        {
            return DataHelper.DataSourceIsEmpty(ds) ? null : new SubscriberNewsletterInfo(ds.Tables[0].Rows[0]);
        }
    }
}
