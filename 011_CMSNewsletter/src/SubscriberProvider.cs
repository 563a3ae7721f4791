using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Text;

using CMS.DataEngine;
using CMS.EventLog;
using CMS.GlobalHelper;
using CMS.IDataConnectionLibrary;
using CMS.LicenseProvider;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.EmailEngine;

namespace CMS.Newsletter
{
    /// <summary>
    /// Class providing SubscriberInfo management.
    /// </summary>
    public class SubscriberProvider : AbstractInfoProvider<Subscriber, SubscriberProvider>
    {
        #region "Constructor"

        /// <summary>
        /// Constructor.
        /// </summary>
        public SubscriberProvider()
            : base(false, false, false, LoadHashtableEnum.None)
        {
        }

        #endregion


        #region "Private variables"

        /// <summary>
        /// Subscriber provider LicenseVersionCheck hashtable (for domain validation in license).
        /// </summary>
        private static Hashtable licSubscribers = new Hashtable();

        #endregion


        #region "Approval types"

        /// <summary>
        /// Approval result codes.
        /// </summary>
        public enum ApprovalResult
        {
            /// <summary>
            /// Approval was successful.
            /// </summary>
            Success,

            /// <summary>
            /// Approval failed due to data modification.
            /// </summary>
            Failed,

            /// <summary>
            /// Item was not found.
            /// </summary>
            NotFound,

            /// <summary>
            /// Approval failed due to exceeded time limit.
            /// </summary>
            TimeExceeded
        }

        #endregion


        #region "Public static methods"

        /// <summary>
        /// Returns subscriber record identified by ID.
        /// </summary>
        /// <param name="subscriberId">Subscriber ID</param>
        public static Subscriber GetSubscriber(int subscriberId)
        {
            // Looks up by primary key only; unlike the GUID and type lookups, no licence check
            // runs here.
            return ProviderObject.GetSubscriberInternal(subscriberId);
        }


        /// <summary>
        /// Returns specified subscriber.
        /// </summary>
        /// <param name="subscriberGuid">Subscriber GUID</param>
        /// <param name="siteId">Subscriber site ID</param>
        public static Subscriber GetSubscriber(Guid subscriberGuid, int siteId)
        {
            // When the site's subscriber count exceeds the licence limit, all available keys are
            // reloaded for the Newsletters feature. The lookup below still runs whether or not the
            // check passes.
            if (!LicenseVersionCheck(URLHelper.GetCurrentDomain(), FeatureEnum.Newsletters, VersionActionEnum.Edit))
            {
                LicenseHelper.GetAllAvailableKeys(FeatureEnum.Newsletters);
            }

            return ProviderObject.GetSubscriberInternal(subscriberGuid, siteId);
        }


        /// <summary>
        /// Returns subscriber by subscriber type, related ID and site ID. Returns null, if no subscriber is found.
        /// </summary>
        /// <param name="subscriberType">Type of the subscriber</param>
        /// <param name="subscriberRelatedId">Related ID</param>
        /// <param name="siteId">Site ID</param>
        public static Subscriber GetSubscriber(string subscriberType, int subscriberRelatedId, int siteId)
        {
            if (!LicenseVersionCheck(URLHelper.GetCurrentDomain(), FeatureEnum.Newsletters, VersionActionEnum.Edit))
            {
                LicenseHelper.GetAllAvailableKeys(FeatureEnum.Newsletters);
            }

            return ProviderObject.GetSubscriberInternal(subscriberType, subscriberRelatedId, siteId);
        }


        /// <summary>
        /// Returns specified subscriber.
        /// </summary>
        /// <param name="email">Subscriber email</param>
        /// <param name="siteId">Subscriber site ID</param>
        public static Subscriber GetSubscriber(string email, int siteId)
        {
            return ProviderObject.GetSubscriberInternal(email, siteId);
        }


        /// <summary>
        /// Gets the subscriber by its email.
        /// </summary>
        /// <param name="email">Subscriber email</param>
        /// <param name="siteId">Site ID</param>
        /// <returns>Instance of Subscriber class</returns>
        [Obsolete("Please use SubscriberProvider.GetSubscriber")]
        public static Subscriber GetSubscriberByEmail(string email, int siteId)
        {
            // Validation
            if ((email == null) || (email.Trim() == string.Empty) || (!ValidationHelper.IsEmail(email)) || (siteId <= 0))
            {
                return null;
            }

            DataSet ds = GetSubscribersFromView(email, siteId);

            // Test if data source is empty
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                return new Subscriber(ds.Tables[0].Rows[0]);
            }

            return null;
        }


        /// <summary>
        /// Gets user and member subscribers from view which were moved from document module.
        /// Filters records by e-mail and SiteID.
        /// </summary>
        /// <param name="email">E-mail to search for</param>
        /// <param name="siteId">Site ID</param>
        public static DataSet GetSubscribersFromView(string email, int siteId)
        {
            return ProviderObject.GetSubscribersFromViewInternal(email, siteId);
        }


        /// <summary>
        /// Returns DataSet with all subscribers from view.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by condition</param>
        /// <param name="topN">Top N records</param>
        /// <param name="columns">Columns returned by the query</param>
        public static DataSet GetSubscribersFromView(string where, string orderBy, int topN, string columns)
        {
            if (!LicenseVersionCheck(URLHelper.GetCurrentDomain(), FeatureEnum.Newsletters, VersionActionEnum.Edit))
            {
                LicenseHelper.GetAllAvailableKeys(FeatureEnum.Newsletters);
            }

            return ProviderObject.GetSubscribersFromViewInternal(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Sets (updates or inserts) specified subscriber.
        /// </summary>
        /// <param name="subscriber">Subscriber to set</param>
        public static void SetSubscriber(Subscriber subscriber)
        {
            CheckLicense();

            ProviderObject.SetSubscriberInternal(subscriber);
        }


        /// <summary>
        /// Deletes specified subscriber.
        /// </summary>
        /// <param name="subscriberObj">Subscriber object</param>
        public static void DeleteSubscriber(Subscriber subscriberObj)
        {
            ProviderObject.DeleteSubscriberInternal(subscriberObj);
        }


        /// <summary>
        /// Deletes specified subscriber.
        /// </summary>
        /// <param name="subscriberId">Subscriber id</param>
        public static void DeleteSubscriber(int subscriberId)
        {
            Subscriber subscriberObj = GetSubscriber(subscriberId);
            DeleteSubscriber(subscriberObj);
        }


        /// <summary>
        /// Subscribes a specified subscriber (adds him/her to specified newsletter).
        /// </summary>
        /// <param name="subscriberGuid">Subscriber guid</param>
        /// <param name="newsletterId">Newsletter id</param>
        /// <param name="siteId">Site id og subscriber and newsletter</param>
        public static void Subscribe(Guid subscriberGuid, int newsletterId, int siteId)
        {
            Subscribe(subscriberGuid, newsletterId, siteId, true);
        }
        
        
        /// <summary>
        /// Subscribes a specified subscriber (adds him/her to specified newsletter).
        /// </summary>
        /// <param name="subscriberGuid">Subscriber guid</param>
        /// <param name="newsletterId">Newsletter id</param>
        /// <param name="siteId">Site id of subscriber and newsletter</param>
        /// <param name="sendConfirmationEmail">Send confirmation email</param>
        public static void Subscribe(Guid subscriberGuid, int newsletterId, int siteId, bool sendConfirmationEmail)
        {
            // A subscriber that is not found on the given site is skipped silently. Nothing is
            // subscribed and no e-mail is sent.
            Subscriber subscriber = GetSubscriber(subscriberGuid, siteId);

            if (subscriber != null)
            {
                Subscribe(subscriber.SubscriberID, newsletterId, DateTime.Now, sendConfirmationEmail);
            }
        }


        /// <summary>
        /// Subscribes a specified subscriber (adds him/her to specified newsletter).
        /// </summary>
        /// <param name="subscriberId">Subscriber id</param>
        /// <param name="newsletterId">Newsletter id</param>
        /// <param name="when">Time when to send a newsletter (for 'send later than used')</param>
        public static void Subscribe(int subscriberId, int newsletterId, DateTime when)
        {
            Subscribe(subscriberId, newsletterId, when, true);
        }


        /// <summary>
        /// Subscribes a specified subscriber (adds him/her to specified newsletter).
        /// </summary>
        /// <param name="subscriberId">Subscriber id</param>
        /// <param name="newsletterId">Newsletter id</param>
        /// <param name="when">Time when to send a newsletter (for 'send later than used')</param>
        /// <param name="sendConfirmationEmail">Send confirmation email</param>
        public static void Subscribe(int subscriberId, int newsletterId, DateTime when, bool sendConfirmationEmail)
        {
            Subscribe(subscriberId, newsletterId, when, sendConfirmationEmail, true);
        }


        /// <summary>
        /// Subscribes a specified subscriber (adds him/her to specified newsletter).
        /// </summary>
        /// <param name="subscriberId">Subscriber id</param>
        /// <param name="newsletterId">Newsletter id</param>
        /// <param name="when">Time when to send a newsletter (for 'send later than used')</param>
        /// <param name="sendConfirmationEmail">Send confirmation email</param>
        /// <param name="sendOptInEmail">Send opt in email if needed</param>
        public static void Subscribe(int subscriberId, int newsletterId, DateTime when, bool sendConfirmationEmail, bool sendOptInEmail)
        {
            Subscriber subscriber = GetSubscriber(subscriberId);
            Newsletter newsletter = NewsletterProvider.GetNewsletter(newsletterId);
            if ((subscriber != null) && (newsletter != null))
            {
                // The site is taken from the newsletter, not from the subscriber. A newsletter
                // whose site record is missing throws, even when both objects were found.
                SiteInfo si = SiteInfoProvider.GetSiteInfo(newsletter.NewsletterSiteID);
                if (si == null)
                {
                    throw new Exception("[SubscriberProvider.Subscribe]: Subscriber site name not found.");
                }

                // The subscription counts as finished unless an opt-in e-mail will be sent.
                // Passing sendOptInEmail false skips double opt-in even for newsletters that
                // require it.
                bool finished = true;
                if (sendOptInEmail && newsletter.NewsletterEnableOptIn)
                {
                    finished = false;
                }

                // Add to subscription list
                SubscriberNewsletterInfoProvider.AddSubscriberToNewsletter(subscriber.SubscriberID, newsletter.NewsletterID, DateTime.Now, finished);

                // An unfinished subscription gets only the double opt-in e-mail. In that case the
                // confirmation e-mail is sent later, from ApproveSubscription.
                if (!finished)
                {
                    IssueProvider.SendDoubleOptInEmail(subscriberId, newsletterId);                    
                }
                else if (sendConfirmationEmail)
                {
                    // Finished, just send confirmation
                    IssueProvider.SendConfirmationEmail(true, subscriberId, newsletterId);
                }
            }
        }


        /// <summary>
        /// Approves the subscriber subscription.
        /// </summary>
        /// <param name="subscriberId">Subscriber ID</param>
        /// <param name="newsletterId">Newsletter ID</param>
        /// <param name="sendConfirmationEmail">Send confirmation email</param>
        public static ApprovalResult ApproveSubscription(int subscriberId, int newsletterId, bool sendConfirmationEmail)
        {
            SubscriberNewsletterInfo sni = SubscriberNewsletterInfoProvider.GetSubscriberNewsletterInfo(subscriberId, newsletterId);

            return ApproveSubscription(sni, sendConfirmationEmail);
        }


        /// <summary>
        /// Approves the subscriber subscription.
        /// </summary>
        /// <param name="subscriptionHash">Hashtable representing the subscription</param>
        /// <param name="sendConfirmationEmail">Send confirmation email</param>
        /// <param name="siteName">Site name</param>
        /// <param name="datetime">Date and time of creation of the hash</param>
        public static ApprovalResult ApproveSubscription(string subscriptionHash, bool sendConfirmationEmail, string siteName, DateTime datetime)
        {
            SubscriberNewsletterInfo sni = SubscriberNewsletterInfoProvider.GetSubscriberNewsletterInfo(subscriptionHash);

            // The hash is looked up first and then checked against the newsletter and subscriber
            // GUIDs and its creation time. A hash that matches no record yields NotFound.
            ApprovalResult result = ValidateHash(sni, subscriptionHash, siteName, datetime);

            if (result == ApprovalResult.Success)
            {
                return ApproveSubscription(sni, sendConfirmationEmail);
            }
            else
            {
                return result;
            }
        }


        /// <summary>
        /// Adds a new subscription for specified subscriber and newsletter.
        /// </summary>
        /// <param name="subscriberId">Subscriber ID</param>
        /// <param name="newsletterId">Newsletter ID</param>
        /// <param name="when">When newsletter should be sent</param>
        public static void AddSubscription(int subscriberId, int newsletterId, DateTime when)
        {
            SubscriberNewsletterInfoProvider.AddSubscriberToNewsletter(subscriberId, newsletterId, when);
        }


        /// <summary>
        /// Unsubscribes a subscriber from a specified newsletter.
        /// </summary>
        /// <param name="subscriberId">Subscriber id</param>
        /// <param name="newsletterId">Newsletter id</param>
        public static void Unsubscribe(int subscriberId, int newsletterId)
        {
            Unsubscribe(subscriberId, newsletterId, true);
        }


        /// <summary>
        /// Unsubscribes a subscriber from a specified newsletter.
        /// </summary>
        /// <param name="subscriberId">Subscriber id</param>
        /// <param name="newsletterId">Newsletter id</param>
        /// <param name="sendConfirmationEmail">Send confirmation email</param>
        public static void Unsubscribe(int subscriberId, int newsletterId, bool sendConfirmationEmail)
        {
            // Zero or negative IDs do nothing at all, so no confirmation e-mail is sent for them.
            if ((subscriberId > 0) && (newsletterId > 0))
            {
                RemoveSubscription(subscriberId, newsletterId);

                // Send confirmation email
                if (sendConfirmationEmail)
                {
                    IssueProvider.SendConfirmationEmail(false, subscriberId, newsletterId);
                }
            }
        }


        /// <summary>
        /// Unsubscribes a subscriber from a specified newsletter.
        /// </summary>
        /// <param name="subscriptionHash">Hashtable representing the subscription</param>
        /// <param name="sendConfirmationEmail">Send confirmation email</param>
        /// <param name="siteName">Site name</param>
        /// <param name="datetime">Date and time of creation of the hash</param>
        public static ApprovalResult Unsubscribe(string subscriptionHash, bool sendConfirmationEmail, string siteName, DateTime datetime)
        {
            SubscriberNewsletterInfo sni = SubscriberNewsletterInfoProvider.GetSubscriberNewsletterInfo(subscriptionHash);

            ApprovalResult result = ValidateHash(sni, subscriptionHash, siteName, datetime);

            if (result == ApprovalResult.Success)
            {
                // The subscription is removed only after the hash has passed validation. The
                // result returned is the validation result, so Success is returned even when the
                // subscriber is missing or nothing was removed.
                Subscriber sub = GetSubscriber(sni.SubscriberID);
                if (sub != null)
                {
                    // Do not unsubscribe contact groups unsubscribed by email
                    if (String.IsNullOrEmpty(sub.SubscriberType) || 
                        !sub.SubscriberType.Equals("om.contactgroup", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Unsubscribe(sni, sendConfirmationEmail);
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Unsubscribes a subscriber from a specified newsletter.
        /// </summary>
        /// <param name="sni">SubscriberNewsletterInfo</param>
        /// <param name="sendConfirmationEmail">Send confirmation email</param>
        public static void Unsubscribe(SubscriberNewsletterInfo sni, bool sendConfirmationEmail)
        {
            if (sni != null)
            {
                // The record is deleted before the e-mail is sent, and the e-mail uses the IDs
                // kept on the deleted object.
                SubscriberNewsletterInfoProvider.DeleteSubscriberNewsletterInfo(sni);

                // Send confirmation email
                if (sendConfirmationEmail)
                {
                    IssueProvider.SendConfirmationEmail(false, sni.SubscriberID, sni.NewsletterID);
                }
            }
        }


        /// <summary>
        /// Unsubscribes a subscriber from a specified newsletter.
        /// </summary>
        /// <param name="subscriberGuid">Subscriber GUID</param>
        /// <param name="newsletterGuid">Newsletter GUID</param>
        /// <param name="siteId">Site ID</param>
        public static void Unsubscribe(Guid subscriberGuid, Guid newsletterGuid, int siteId)
        {
            Unsubscribe(subscriberGuid, newsletterGuid, siteId, true);
        }


        /// <summary>
        /// Unsubscribes a subscriber from a specified newsletter.
        /// </summary>
        /// <param name="subscriberGuid">Subscriber GUID</param>
        /// <param name="newsletterGuid">Newsletter GUID</param>
        /// <param name="siteId">Site ID</param>
        /// <param name="sendConfirmationEmail">Send confirmation email</param>
        public static void Unsubscribe(Guid subscriberGuid, Guid newsletterGuid, int siteId, bool sendConfirmationEmail)
        {
            Newsletter newsletter = NewsletterProvider.GetNewsletter(newsletterGuid, siteId);
            Subscriber subscriber = GetSubscriber(subscriberGuid, siteId);
            if (newsletter != null && subscriber != null)
            {
                Unsubscribe(subscriber.SubscriberID, newsletter.NewsletterID, sendConfirmationEmail);
            }
        }

        
        /// <summary>
        /// Removes the subscriber from all newsletters.
        /// </summary>
        /// <param name="subscriberId">Subscriber ID</param>
        /// <param name="sendConfirmationEmail">If true, confirmation email is sent</param>
        public static void UnsubscribeAll(int subscriberId, bool sendConfirmationEmail)
        {
            // Reads only the NewsletterID column. Each newsletter goes through the ID-based
            // Unsubscribe, so each sends its own confirmation e-mail when sendConfirmationEmail is
            // true.
            DataSet ds = SubscriberNewsletterInfoProvider.GetSubscriberNewsletters(subscriberId, null, -1, "NewsletterID");
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                int newsletterId = 0;
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Unsubscribe from the given newsletter
                    newsletterId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(dr, "NewsletterID"), 0);
                    // A row whose NewsletterID is missing or unreadable gives 0 and is skipped by
                    // the guard in Unsubscribe.
                    Unsubscribe(subscriberId, newsletterId, sendConfirmationEmail);         
                }
            }
        }


        /// <summary>
        /// Gets sorted hashtable with subscribers for specified subscriber type.
        /// </summary>
        /// <param name="subscriber">Subscriber object</param>
        /// <returns>Hashtable with sorted subscribers for current role - keystring=memberid, value=subscriber
        /// Hashtable is sorted according to keystring: memberid</returns>
        public static SortedDictionary<int, Subscriber> GetSubscribers(Subscriber subscriber)
        {
            return GetSubscribers(subscriber, 0, 0, 0);
        }


        /// <summary>
        /// Gets a sorted hashtable with subscribers for specified subscriber type.
        /// </summary>
        /// <param name="subscriber">Subscriber object</param>
        /// <param name="topN">Top N most recent subscribers</param>
        /// <param name="lastMemberID">Last member id</param>
        /// <returns>Hashtable with sorted subscribers for current role - keystring=memberid, value=subscriber
        /// Hashtable is sorted according to keystring: memberid</returns>
        public static SortedDictionary<int, Subscriber> GetSubscribers(Subscriber subscriber, int topN, int lastMemberID)
        {
            return GetSubscribers(subscriber, topN, lastMemberID, 0);
        }


        /// <summary>
        /// Gets a sorted hashtable with subscribers for specified subscriber type.
        /// </summary>
        /// <param name="subscriber">Subscriber object</param>
        /// <param name="topN">Top N most recent subscribers</param>
        /// <param name="lastMemberID">Last member id</param>
        /// <param name="newsletterID">Newsletter ID</param>
        /// <returns>Hashtable with sorted subscribers for current subscriber - keystring=SubscriberId, value=subscriber
        /// Hashtable is sorted according to keystring: memberid</returns>
        public static SortedDictionary<int, Subscriber> GetSubscribers(Subscriber subscriber, int topN, int lastMemberID, int newsletterID)
        {
            // The dictionary is keyed by member ID. A plain user is stored under key 0, role
            // members under their UserID and contact-group members under their ContactID.
            // SortedDictionary keeps the keys in ascending order.
            SortedDictionary<int, Subscriber> subscribers = new SortedDictionary<int, Subscriber>();

            if (subscriber == null)
            {
                return subscribers;
            }

            if (subscriber.SubscriberRelatedID <= 0)
            {
                // A subscriber with no related ID is returned as a single placeholder entry with
                // SubscriberID 0 under key 0. This holds for every type, plain e-mail subscribers
                // included.
                subscribers.Add(0, new Subscriber(subscriber.Generalized.DataClass) { SubscriberID = 0 });

                return subscribers;
            }

            // Initialize variables
            Subscriber member = null;

            // Types other than the three handled here fall through and give an empty dictionary.
            switch (subscriber.SubscriberType)
            {
                // Get all users
                case "cms.user":
                    member = CreateSubscriber(subscriber.SubscriberRelatedID, subscriber);
                    if (member != null)
                    {
                        // The expanded user takes the parent's GUID, so links built from it point
                        // back to the stored subscriber. CreateSubscriber has already copied it as
                        // well.
                        member.SubscriberGUID = subscriber.SubscriberGUID;
                        subscribers.Add(0, member);
                    }
                    break;

                // Get all users of a selected role
                case "cms.role":
                    string siteName = SiteInfoProvider.GetSiteName(subscriber.SubscriberSiteID);
                    // topN and lastMemberID are passed on to the query so callers can read role
                    // members in pages. The site name is used to read the bounce settings.
                    DataSet dsUsers = GetRoleUsers(subscriber.SubscriberRelatedID, topN, lastMemberID, siteName);

                    if (DataHelper.DataSourceIsEmpty(dsUsers))
                    {
                        return subscribers;
                    }

                    int userId = 0;
                    member = null;
                    foreach (DataRow dr in dsUsers.Tables[0].Rows)
                    {
                        userId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(dr, "UserID"), 0);
                        member = CreateSubscriber(userId, subscriber);
                        if (member != null)
                        {
                            // Users with no e-mail get null from CreateSubscriber and are left
                            // out. If a UserID came back twice, Add would throw on the duplicate
                            // key.
                            subscribers.Add(userId, member);
                        }
                    }

                    break;

                // Get all members of a contact group
                case "om.contactgroup":
                    string siteNameBounced = SiteInfoProvider.GetSiteName(subscriber.SubscriberSiteID);
                    // The contact-group query is also given the newsletter ID and the site's
                    // bounce settings. For the two-argument and three-argument overloads,
                    // newsletterID is 0.
                    DataSet nsMembers = GetCGMembers(subscriber.SubscriberRelatedID, topN, lastMemberID, siteNameBounced, newsletterID);

                    if (DataHelper.DataSourceIsEmpty(nsMembers))
                    {
                        return subscribers;
                    }

                    int contactId = 0;
                    member = null;
                    foreach (DataRow dr in nsMembers.Tables[0].Rows)
                    {
                        contactId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(dr, "ContactID"), 0);
                        member = CreateSubscriberFromContact(contactId, subscriber);
                        if (member != null)
                        {
                            subscribers.Add(contactId, member);
                        }
                    }

                    break;
            }

            return subscribers;
        }


        /// <summary>
        /// Checks if a specified subscriber is subscribed to specified newsletter.
        /// </summary>
        /// <param name="subscriberGuid">Subscriber GUID</param>
        /// <param name="newsletterGuid">Newsletter GUID</param>
        /// <param name="siteId">Site ID</param>
        /// <returns>Returns true if subscirber is subscribed</returns>
        public static bool IsSubscribed(Guid subscriberGuid, Guid newsletterGuid, int siteId)
        {
            Subscriber subscriber = GetSubscriber(subscriberGuid, siteId);
            Newsletter newsletter = NewsletterProvider.GetNewsletter(newsletterGuid, siteId);

            if ((subscriber == null) || (newsletter == null))
            {
                return false;
            }

            return IsSubscribed(subscriber.SubscriberID, newsletter.NewsletterID);
        }


        /// <summary>
        /// Checks if a specified subscriber is subscribed to specified newsletter.
        /// </summary>
        /// <param name="subscriberId">Subscriber ID</param>
        /// <param name="newsletterId">Newsletter ID</param>/// <returns>True if subscirber is subscribed</returns>
        public static bool IsSubscribed(int subscriberId, int newsletterId)
        {
            SubscriberNewsletterInfo subscriberNewsletter = SubscriberNewsletterInfoProvider.GetSubscriberNewsletterInfo(subscriberId, newsletterId);

            // A subscription still waiting for opt-in approval also counts as subscribed, because
            // only the record's existence is checked.
            return !(subscriberNewsletter == null);
        }


        /// <summary>
        /// Determines whether subscriber's email exists primary according to email and SiteID.
        /// </summary>
        /// <param name="email">Subscriber email</param>
        /// <returns>True if subscriber's email exists</returns>
        public static bool EmailExists(string email)
        {
            // The site comes from the current request, not from a parameter, so this depends on a
            // current site being present.
            return ProviderObject.EmailExistsInternal(email);
        }


        /// <summary>
        /// Gets all subscribers of specific newsletter who have recieved at least one issue of specfied newsletter.
        /// </summary>
        /// <param name="newsletterId">Newsletter ID</param>
        public static InfoDataSet<Subscriber> GetAllSubscribersOfNewsletter(int newsletterId)
        {
            return GetAllSubscribersOfNewsletter(newsletterId, 0);
        }


        /// <summary>
        /// Gets all subscribers of specific newsletter who have recieved at least one issue of specfied newsletter.
        /// </summary>
        /// <param name="newsletterId">Newsletter ID</param>
        /// <param name="topN">Top N records</param>
        public static InfoDataSet<Subscriber> GetAllSubscribersOfNewsletter(int newsletterId, int topN)
        {
            return ProviderObject.GetNewsletterSubscribersInternal(newsletterId, null, null, topN, "SubscriberID");
        }


        /// <summary>
        /// Gets approved subscribers of specific newsletter who have recieved at least one issue of specfied newsletter.
        /// </summary>
        /// <param name="newsletterId">Newsletter ID</param>
        /// <param name="topN">Top N records</param>
        public static InfoDataSet<Subscriber> GetApprovedSubscribersOfNewsletter(int newsletterId, int topN)
        {
            // A NULL approval flag is treated as approved, the same as 1.
            return ProviderObject.GetNewsletterSubscribersInternal(newsletterId, "(SubscriptionApproved = 1 OR SubscriptionApproved IS NULL)", null, topN, "SubscriberID");
        }


        /// <summary>
        /// Returns DataSet with all subscribers.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by condition</param>
        /// <remarks>This method is configured as query named 'general.selectall'.</remarks>
        public static InfoDataSet<Subscriber> GetSubscribers(string where, string orderBy)
        {
            return ProviderObject.GetSubscribersInternal(where, orderBy, -1, null);
        }


        /// <summary>
        /// Returns dataset with all subscribers.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by condition</param>
        /// <param name="topN">Top N records</param>
        /// <param name="columns">Columns returned by the query</param>
        /// <remarks>This method is configured as query named 'general.selectall'.</remarks>
        public static InfoDataSet<Subscriber> GetSubscribers(string where, string orderBy, int topN, string columns)
        {
            return ProviderObject.GetSubscribersInternal(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Imports subscribers from given string (expected e-nrewsletter export) to the site.
        /// </summary>
        /// <param name="importString">String with subscribers to import</param>
        /// <param name="newsletterIds">New subscribers are subscribed to these newsletters</param>
        /// <param name="siteId">Site ID</param>
        /// <param name="overwriteExisting">If subscribers with same email exists - overwrite them, etc.</param>
        /// <param name="sendEmail">If true, emails asking to approve subscription are sent to all newly added subscribers</param>
        public static ArrayList ImportSubscribersToSite(string importString, ArrayList newsletterIds, int siteId, bool overwriteExisting, bool sendEmail)
        {
            return ImportSubscribersToSite(importString, newsletterIds, siteId, overwriteExisting, sendEmail, false);
        }


        /// <summary>
        /// Imports subscribers from given string (expected e-nrewsletter export) to the site.
        /// </summary>
        /// <param name="importString">String with subscribers to import</param>
        /// <param name="newsletterIds">New subscribers are subscribed to these newsletters</param>
        /// <param name="siteId">Site ID</param>
        /// <param name="overwriteExisting">If subscribers with same email exists - overwrite them, etc.</param>
        /// <param name="sendEmail">If true, emails asking to approve subscription are sent to all newly added subscribers</param>
        /// <param name="doNotSubscribeExisting">If true already existing subscribers are not subscribed again (if not already subscribed). Default value is false, existing subscribers are always subscribed.</param>
        public static ArrayList ImportSubscribersToSite(string importString, ArrayList newsletterIds, int siteId, bool overwriteExisting, bool sendEmail, bool doNotSubscribeExisting)
        {
            return ImportSubscribersToSite(importString, newsletterIds, siteId, overwriteExisting, sendEmail, doNotSubscribeExisting, false);
        }


        /// <summary>
        /// Imports subscribers from given string (expected e-nrewsletter export) to the site.
        /// </summary>
        /// <param name="importString">String with subscribers to import</param>
        /// <param name="newsletterIds">New subscribers are subscribed to these newsletters</param>
        /// <param name="siteId">Site ID</param>
        /// <param name="overwriteExisting">If subscribers with same email exists - overwrite them, etc.</param>
        /// <param name="sendEmail">If true, emails asking to approve subscription are sent to all newly added subscribers</param>
        /// <param name="doNotSubscribeExisting">If true already existing subscribers are not subscribed again (if not already subscribed). Default value is false, existing subscribers are always subscribed.</param>
        /// <param name="requireOptIn">Switch to requre opt-in regardless of the newsletter settings (if true, opt-in is required)</param>
        public static ArrayList ImportSubscribersToSite(string importString, ArrayList newsletterIds, int siteId, bool overwriteExisting, bool sendEmail, bool doNotSubscribeExisting, bool requireOptIn)
        {
            ArrayList result = new ArrayList();

            // Both CRLF and LF line endings are turned into one marker before splitting, so either
            // style works. Empty lines are dropped, but lines holding only spaces remain and are
            // skipped below.
            string[] lines = importString.Replace("\r\n", "<##>").Replace("\n", "<##>").Split(new string[] { "<##>" }, StringSplitOptions.RemoveEmptyEntries);

            SiteInfo si = SiteInfoProvider.GetSiteInfo(siteId);
            if (si != null)
            {
                // A limit of 0 means unlimited. The cached count is used for the check only if it
                // is already present.
                int licSubscribers = LicenseKeyInfoProvider.VersionLimitations(si.DomainName, FeatureEnum.Newsletters, false);
                // Called for its effect of filling the cached count for this domain before it is
                // read below. The returned result is ignored.
                LicenseVersionCheck(si.DomainName, FeatureEnum.Newsletters, VersionActionEnum.Insert);
                if (licSubscribers != 0)
                {
                    // The import is refused when the line count alone exceeds the limit, or when
                    // the cached count plus the line count exceeds it. For example, with a limit
                    // of 100, a cached count of 90 and 20 lines, 90 + 20 = 110 > 100, so the
                    // import is refused. Lines that update existing subscribers are counted too,
                    // and so are lines with only spaces.
                    if ((licSubscribers < lines.Length) || 
                       ((SubscriberProvider.licSubscribers[si.DomainName.ToLower()] != null) &&
                        (Convert.ToInt32(SubscriberProvider.licSubscribers[si.DomainName.ToLower()]) + lines.Length > licSubscribers)))
                    {
                        result.Add(ResHelper.GetAPIString("LicenseVersionCheck.SubscribersImport", "Subscribers could not be imported due to license limitations."));
                        return result;
                    }
                }
            }

            string[] split = null;
            string email = null;

            // Check for errors
            foreach (string line in lines)
            {
                if (line.Trim() != string.Empty)
                {
                    split = line.Split(';');

                    // Split never returns fewer than one part, so in practice only four or more
                    // fields are rejected.
                    if ((split.Length < 1) || (split.Length > 3))
                    {
                        result.Add(string.Format(ResHelper.GetAPIString("ImportSubscribers.ErrorFormat", "Wrong format on line '{0}'. Please use format e-mail;firstname;lastname."), HTMLHelper.HTMLEncode(line)));
                    }
                    else
                    {
                        email = split[0].Trim();

                        // Check e-mail
                        if (!ValidationHelper.IsEmail(email))
                        {
                            result.Add(string.Format(ResHelper.GetAPIString("ImportSubscribers.ErrorEmail", "Wrong e-mail format for subscriber '{0}'."), HTMLHelper.HTMLEncode(email)));
                        }
                    }
                }
            }


            // Validation covers every line first, and nothing is written if any line fails. A line
            // that fails only later, when the subscriber already exists and overwriting is off,
            // throws partway through, so the earlier lines remain saved.
            if (result.Count == 0)
            {
                string firstName = null;
                string lastName = null;
                bool subExists = false;
                Subscriber newSubscriber = null;
                // One timestamp is shared by the whole batch.
                DateTime when = DateTime.Now;

                foreach (string line in lines)
                {
                    if (!string.IsNullOrEmpty(line.Trim()))
                    {
                        split = line.Split(';');
                        email = split[0].Trim();
                        firstName = (split.Length > 1) ? split[1].Trim() : string.Empty;
                        lastName = (split.Length > 2) ? split[2].Trim() : string.Empty;
                        subExists = false;

                        // Get subscriber
                        newSubscriber = GetSubscriberByEmail(email, siteId);

                        if ((newSubscriber != null) && !overwriteExisting)
                        {
                            throw new Exception(string.Format(ResHelper.GetAPIString("ImportSubscribers.SubscriberExists", "Subscriber '{0}' already exists!"), email));
                        }

                        // If already exists edit it, otherwise create new
                        if (newSubscriber == null)
                        {
                            newSubscriber = new Subscriber();
                            newSubscriber.SubscriberGUID = Guid.NewGuid();
                        }
                        else
                        {
                            subExists = true;
                        }

                        // If provided firstname and/or lastname, use them
                        if (!string.IsNullOrEmpty(firstName))
                        {
                            newSubscriber.SubscriberFirstName = firstName;
                        }
                        if (!string.IsNullOrEmpty(lastName))
                        {
                            newSubscriber.SubscriberLastName = lastName;
                        }
                        newSubscriber.SubscriberFullName = newSubscriber.SubscriberFirstName + " " + newSubscriber.SubscriberLastName;

                        // Update subscriber
                        newSubscriber.SubscriberEmail = email;
                        newSubscriber.SubscriberSiteID = siteId;
                        // Each save clears the cached licence count, so the limit checked before
                        // the loop is not checked again per line.
                        SetSubscriber(newSubscriber);

                        // Subscribe if already exists (or subscribers are not treated differently) by email and subscriber is not already subscribed
                        // or doNotSubscribeExisting was set to false
                        if ((doNotSubscribeExisting && !subExists) || !doNotSubscribeExisting)
                        {
                            foreach (int newsletterId in newsletterIds)
                            {
                                if (!IsSubscribed(newSubscriber.SubscriberID, (int)newsletterId))
                                {
                                    // When requireOptIn is true, opt-in is required even if the
                                    // newsletter itself has it disabled. Otherwise the newsletter
                                    // settings decide.
                                    Newsletter importNewsletter = NewsletterProvider.GetNewsletter((int)newsletterId);
                                    if (requireOptIn && (importNewsletter != null) && !importNewsletter.NewsletterEnableOptIn)
                                    {
                                        SubscriberNewsletterInfoProvider.AddSubscriberToNewsletter(newSubscriber.SubscriberID, importNewsletter.NewsletterID, DateTime.Now, false);
                                        IssueProvider.SendDoubleOptInEmail(newSubscriber.SubscriberID, importNewsletter.NewsletterID);
                                    }
                                    else
                                    {
                                        Subscribe(newSubscriber.SubscriberID, (int)newsletterId, when, sendEmail, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;            
        }


        /// <summary>
        /// Exports subscribers belonging to given newsletters into string (e-newsletter format).
        /// </summary>
        /// <param name="newsletterIds">Newsletters IDs</param>
        /// <param name="siteId">Site id of subscribers to export</param>
        /// <param name="emptyMeansAll">If no newsletter specified and this param is true, all active subscribers from given siteId are exported</param>
        /// <returns>String with exported subscribers</returns>
        public static string ExportSubscribersFromSite(ArrayList newsletterIds, int siteId, bool emptyMeansAll)
        {
            return ExportSubscribersFromSite(newsletterIds, siteId, emptyMeansAll, 0);
        }
        
        
        /// <summary>
        /// Exports subscribers belonging to given newsletters into string (e-newsletter format).
        /// </summary>
        /// <param name="newsletterIds">Newsletters IDs</param>
        /// <param name="siteId">Site id of subscribers to export</param>
        /// <param name="emptyMeansAll">If no newsletter specified and this param is true, all active subscribers from given siteId are exported</param>
        /// <param name="subscriptionApproved">Subscriber status (1=approved, 2=not approved, other=any)</param>
        /// <returns>String with exported subscribers</returns>
        public static string ExportSubscribersFromSite(ArrayList newsletterIds, int siteId, bool emptyMeansAll, int subscriptionApproved)
        {
            return ProviderObject.ExportSubscribersFromSiteInternal(newsletterIds, siteId, emptyMeansAll, subscriptionApproved);
        }


        /// <summary>
        /// LicenseVersionCheck for Subscribers.
        /// </summary>
        /// <param name="domain">Domain name</param>
        /// <param name="feature">Feature</param>
        /// <param name="action">Action</param>
        public static bool LicenseVersionCheck(String domain, FeatureEnum feature, VersionActionEnum action)
        {
            // Insert checks across the whole domain (siteCheck false). Edit and other actions
            // check only the site.
            if (action == VersionActionEnum.Insert)
            {
                return LicenseVersionCheck(domain, feature, action, false);
            }
            
            return LicenseVersionCheck(domain, feature, action, true);
        }


        /// <summary>
        /// LicenseVersionCheck for Subscribers.
        /// </summary>
        /// <param name="domain">Domain name</param>
        /// <param name="feature">Feature</param>
        /// <param name="action">Action</param>
        /// <param name="siteCheck">If true, check only subscribers on specific site</param>
        public static bool LicenseVersionCheck(String domain, FeatureEnum feature, VersionActionEnum action, bool siteCheck)
        {
            int versionLimitation = 0;
            
            if (domain != null)
            {
                domain = LicenseKeyInfoProvider.ParseDomainName(domain);
            }

            // License limitations
            versionLimitation = LicenseKeyInfoProvider.VersionLimitations(domain, feature, siteCheck);
            if (versionLimitation == 0)
            {
                return true;
            }

            // Get num of subscribers
            if (feature == FeatureEnum.Newsletters)
            {
                // The count is cached per parsed domain in a static table. Saves and deletes clear
                // the whole table, so it is read again afterwards.
                if (licSubscribers[domain] == null)
                {
                    DataSet ds = SqlHelperClass.ExecuteQuery("SELECT COUNT (*) AS NUM FROM Newsletter_Subscriber WHERE SubscriberSiteID = " + LicenseHelper.GetSiteIDbyDomain(domain), null, QueryTypeEnum.SQLQuery);

                    if (!DataHelper.DataSourceIsEmpty(ds))
                    {
                        licSubscribers[domain] = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(ds.Tables[0].Rows[0], "Num"), 0);
                    }
                }

                try
                {
                    // For an insert the new record counts as well. For example, with a limit of
                    // 100 and 100 stored, 100 < 101, so the insert fails. A missing count becomes
                    // -1 and passes.
                    if ((action == VersionActionEnum.Insert) && (versionLimitation < ValidationHelper.GetInteger(licSubscribers[domain], -1) + 1))
                    {
                        return false;
                    }
                    // For an edit, the site may hold exactly the limit. It fails only when the
                    // stored count is above it.
                    if ((action == VersionActionEnum.Edit) && (versionLimitation < ValidationHelper.GetInteger(licSubscribers[domain], 0)))
                    {
                        return false;
                    }
                }
                catch
                {
                    // Any failure while reading the cache clears every cached count and rejects
                    // the action.
                    ClearLicSubscribers();
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Checks if xe are under the license and if not, shows not valid license message.
        /// </summary>
        public static void CheckLicense()
        {
            if (!LicenseVersionCheck(URLHelper.GetCurrentDomain(), FeatureEnum.Newsletters, VersionActionEnum.Edit))
            {
                LicenseHelper.GetAllAvailableKeys(FeatureEnum.Newsletters);
            }
        }


        /// <summary>
        /// Unsubscribes subscribers (imported string specifies which) from newsletters (newsletterIds specifies which).
        /// </summary>
        /// <param name="importString">String with subscribers to unsubscribe (format: email;firstname;lastname)</param>
        /// <param name="newsletterIds">New subscribers are subscribed to these newsletters</param>
        /// <param name="siteId">Site ID</param>
        /// <param name="sendEmail">If true, email is sent to those subscribers who were unsubscribed</param>
        public static ArrayList UnsubscribeFromNewsletters(string importString, ArrayList newsletterIds, int siteId, bool sendEmail)
        {
            ArrayList result = new ArrayList();

            // An empty newsletter list gives only the message below; the lines are not parsed at
            // all.
            if (newsletterIds.Count > 0)
            {
                // Split by lines
                string[] lines = importString.Replace("\r\n", "<##>").Replace("\n", "<##>").Split(new string[] { "<##>" }, StringSplitOptions.RemoveEmptyEntries);

                // Split parts
                string[] split = null;

                Subscriber subscriber = null;

                foreach (string line in lines)
                {
                    if (!string.IsNullOrEmpty(line.Trim()))
                    {
                        split = line.Split(';');

                        // Check format
                        if ((split.Length < 1) || (split.Length > 3))
                        {
                            result.Add(string.Format(ResHelper.GetAPIString("ImportSubscribers.ErrorFormat", "Wrong format on line '{0}'. Please use format e-mail;firstname;lastname."), HTMLHelper.HTMLEncode(line)));
                        }
                        else
                        {
                            // Get subscriber
                            subscriber = GetSubscriberByEmail(split[0].Trim(), siteId);

                            if (subscriber != null)
                            {
                                // Unsubscribe
                                foreach (int newsletterId in newsletterIds)
                                {
                                    // The ID-based Unsubscribe sends an e-mail per newsletter even
                                    // when the subscriber was not subscribed to it.
                                    Unsubscribe(subscriber.SubscriberID, newsletterId, sendEmail);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                result.Add(ResHelper.GetAPIString("ImportSubscribers.NoNewslettersSelected", "Please select some newsletter."));
            }

            return result;
        }


        /// <summary>
        /// Deletes subscribers (imported string specifies which).
        /// </summary>
        /// <param name="importString">String with subscribers to delete (format: email;firstname;lastname)</param>
        /// <param name="siteId">Site ID</param>
        public static ArrayList DeleteSubscribers(string importString, int siteId)
        {
            ArrayList result = new ArrayList();

            // Split by lines
            string[] lines = importString.Replace("\r\n", "<##>").Replace("\n", "<##>").Split(new string[] { "<##>" }, StringSplitOptions.RemoveEmptyEntries);

            // Split parts
            string[] split = null;
            Subscriber subscriber = null;

            foreach (string line in lines)
            {
                if (!string.IsNullOrEmpty(line.Trim()))
                {
                    split = line.Split(';');

                    // Check format
                    if ((split.Length < 1) || (split.Length > 3))
                    {
                        // A line in the wrong format is reported, but the loop goes on and still
                        // deletes the subscribers on the valid lines.
                        result.Add(string.Format(ResHelper.GetAPIString("ImportSubscribers.ErrorFormat", "Wrong format on line '{0}'. Please use format e-mail;firstname;lastname."), HTMLHelper.HTMLEncode(line)));
                    }
                    else
                    {
                        // Get subscriber
                        subscriber = GetSubscriberByEmail(split[0].Trim(), siteId);

                        if (subscriber != null)
                        {
                            DeleteSubscriber(subscriber);
                        }
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Blockes all subscriber's sent emails.
        /// </summary>
        /// <param name="subscriberId">Subscriber ID</param>
        public static void BlockSubscriber(int subscriberId)
        {
            // The int.MaxValue bounce count is above any configurable bounce limit, so the address
            // stays excluded while monitoring is enabled. Writing 0 clears the block.
            SetSubscriberBounces(subscriberId, int.MaxValue);
        }


        /// <summary>
        /// Unblockes all subscriber's sent emails.
        /// </summary>
        /// <param name="subscriberId">Subscriber ID</param>
        public static void UnblockSubscriber(int subscriberId)
        {
            SetSubscriberBounces(subscriberId, 0);
        }


        /// <summary>
        /// Blockes all user's sent emails.
        /// </summary>
        /// <param name="userId">User ID</param>
        public static void BlockUser(int userId)
        {
            SetUserBounces(userId, int.MaxValue);
        }


        /// <summary>
        /// Unblockes all user's sent emails.
        /// </summary>
        /// <param name="userId">User ID</param>
        public static void UnblockUser(int userId)
        {
            SetUserBounces(userId, 0);
        }


        /// <summary>
        /// Blockes all contact's sent emails.
        /// </summary>
        /// <param name="contactId">Contact ID</param>
        public static void BlockContact(int contactId)
        {
            ModuleCommands.OnlineMarketingSetContactBounces(contactId, int.MaxValue);
        }


        /// <summary>
        /// Unblockes all contact's sent emails.
        /// </summary>
        /// <param name="contactId">Contact ID</param>
        public static void UnblockContact(int contactId)
        {
            ModuleCommands.OnlineMarketingSetContactBounces(contactId, 0);
        }

        #endregion


        #region "Private methods"

        /// <summary>
        /// Sets bounces for specific subscriber.
        /// </summary>
        /// <param name="subscriberId">Subscriber ID</param>
        /// <param name="bounces">Number of bounces</param>
        private static void SetSubscriberBounces(int subscriberId, int bounces)
        {
            if (subscriberId > 0)
            {
                // Get subscriber object
                Subscriber oSubscriber = GetSubscriber(subscriberId);
                if (oSubscriber != null)
                {
                    // The save is skipped when the value is unchanged, which also avoids clearing
                    // the licence cache for nothing.
                    if (oSubscriber.SubscriberBounces != bounces)
                    {
                        // Set bounces
                        oSubscriber.SubscriberBounces = bounces;

                        // Save subscriber object
                        SetSubscriber(oSubscriber);
                    }
                }
            }
        }


        /// <summary>
        /// Sets bounces for specific user.
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="bounces">Number of bounces</param>
        private static void SetUserBounces(int userId, int bounces)
        {
            if (userId > 0)
            {
                // Get subscriber object
                UserSettingsInfo oUserSettings = UserSettingsInfoProvider.GetUserSettingsInfoByUser(userId);
                if (oUserSettings != null)
                {
                    if (oUserSettings.UserBounces != bounces)
                    {
                        // Set bounces
                        oUserSettings.UserBounces = bounces;

                        // Save subscriber object
                        UserSettingsInfoProvider.SetUserSettingsInfo(oUserSettings);
                    }
                }
            }
        }

        
        #region "Subscriber type methods"

        /// <summary>
        /// Returns subscriber created from the user.
        /// </summary>
        /// <param name="userId">User ID which is converted to subscriber</param>
        /// <param name="original">Subscriber to read metadata from</param>
        /// <returns>Instance of created Subscriber</returns>
        private static Subscriber CreateSubscriber(int userId, Subscriber original)
        {
            UserInfo ui = null;

            // Get user info detail
            DataSet ds = UserInfoProvider.GetUsers("UserID=" + userId + " AND NOT (Email IS NULL OR Email LIKE '')", null, 1, "FirstName, LastName, FullName, Email");
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                ui = new UserInfo(ds.Tables[0].Rows[0]);
            }

            // Return null if subscribers is not valid subscriber
            // Users does not have to have email
            if (ui == null)
            {
                return null;
            }

            Subscriber sub = new Subscriber()
            {
                SubscriberEmail = ui.Email,
                SubscriberFullName = ui.FullName,
                SubscriberGUID = original.SubscriberGUID,
                SubscriberType = original.SubscriberType,
                SubscriberSiteID = original.SubscriberSiteID,
                SubscriberRelatedID = original.SubscriberRelatedID,
                SubscriberLastModified = original.SubscriberLastModified
            };
            sub.SetValue("SubscriberCustomData", original.GetValue("SubscriberCustomData"));

            // If either name part is missing, the full name goes into the first name and the last
            // name stays unset.
            if (String.IsNullOrEmpty(ui.FirstName) || String.IsNullOrEmpty(ui.LastName))
            {
                sub.SubscriberFirstName = ui.FullName;
            }
            else
            {
                sub.SubscriberFirstName = ui.FirstName;
                sub.SubscriberLastName = ui.LastName;
            }

            return sub;
        }


        /// <summary>
        /// Returns subscriber created from the contact.
        /// </summary>
        /// <param name="contactId">Contact ID which is converted to subscriber</param>
        /// <param name="original">Subscriber to read metadata from</param>
        /// <returns>Instance of created Subscriber</returns>
        private static Subscriber CreateSubscriberFromContact(int contactId, Subscriber original)
        {
            // The e-mail is not checked here. A contact without one becomes a subscriber with an
            // empty address.
            DataSet contacts = ModuleCommands.OnlineMarketingGetContactForNewsletters(contactId, "ContactFirstName,ContactLastName,ContactEmail");
            if (DataHelper.DataSourceIsEmpty(contacts))
            {
                return null;
            }

            DataRow dr = contacts.Tables[0].Rows[0];

            Subscriber sub = new Subscriber()
            {
                SubscriberEmail = ValidationHelper.GetString(DataHelper.GetDataRowValue(dr, "ContactEmail"), string.Empty),
                SubscriberFirstName = ValidationHelper.GetString(DataHelper.GetDataRowValue(dr, "ContactFirstName"), string.Empty),
                SubscriberLastName = ValidationHelper.GetString(DataHelper.GetDataRowValue(dr, "ContactLastName"), string.Empty),
                SubscriberGUID = original.SubscriberGUID,
                SubscriberType = original.SubscriberType,
                SubscriberSiteID = original.SubscriberSiteID,
                SubscriberRelatedID = original.SubscriberRelatedID,
                SubscriberLastModified = original.SubscriberLastModified
            };
            sub.SetValue("SubscriberCustomData", original.GetValue("SubscriberCustomData"));

            return sub;
        }

        #endregion

        #region "License methods"

        /// <summary>
        /// Clears hashtable with number of subscribers per site (licence).
        /// </summary>
        private static void ClearLicSubscribers()
        {
            licSubscribers.Clear();
        }

        #endregion

        #region "Approval methods"

        /// <summary>
        /// Approves the subscriber's subscription.
        /// </summary>
        /// <param name="sni">Subscriber/newsletter connection object</param>
        /// <param name="sendConfirmationEmail">Send confirmation email</param>
        private static ApprovalResult ApproveSubscription(SubscriberNewsletterInfo sni, bool sendConfirmationEmail)
        {
            if (sni == null)
            {
                return ApprovalResult.NotFound;
            }
            // A subscription that is already approved returns Failed, so a reused approval link
            // never sends the confirmation again.
            if (sni.SubscriptionApproved)
            {
                return ApprovalResult.Failed;
            }

            // Approve the subscription
            sni.SubscriptionApproved = true;
            sni.SubscriptionApprovedWhen = DateTime.Now;
            SubscriberNewsletterInfoProvider.SetSubscriberNewsletterInfo(sni);
            
            // Send conformation email when option is enabled or approval is required for newsletter
            Newsletter nl = NewsletterProvider.GetNewsletter(sni.NewsletterID);
            // A confirmation is sent when the caller asks for one or when the newsletter's opt-in
            // confirmation setting requires it.
            if (sendConfirmationEmail || ((nl != null) && nl.NewsletterSendOptInConfirmation))
            {
                IssueProvider.SendConfirmationEmail(true, sni.SubscriberID, sni.NewsletterID);
            }

            return ApprovalResult.Success;
        }

        #endregion

        #region "Subscription methods"

        /// <summary>
        /// Removes subscription.
        /// </summary>
        /// <param name="subscriberId">Subscriber id</param>
        /// <param name="newsletterId">Newsletter id</param>
        private static void RemoveSubscription(int subscriberId, int newsletterId)
        {
            SubscriberNewsletterInfoProvider.RemoveSubscriberFromNewsletter(subscriberId, newsletterId);
        }

        #endregion

        #region "Contact group methods"

        /// <summary>
        /// Gets role users - ID and email.
        /// </summary>
        /// <param name="roleId">Role ID</param>
        /// <param name="topN">Top N records</param>
        /// <param name="lastUserId">Last user ID</param>
        /// <param name="siteName">Site name</param>
        private static InfoDataSet<UserInfo> GetRoleUsers(int roleId, int topN, int lastUserId, string siteName)
        {
            QueryDataParameters parameters = new QueryDataParameters();
            parameters.Add("@RoleID", roleId);
            parameters.Add("@TopN", topN);
            parameters.Add("@LastUserID", lastUserId);
            // Bounce limits are read per site through the "siteName." setting prefix. An unknown
            // site name gives the settings' defaults.
            parameters.Add("@MonitoringEnabled", SettingsKeyProvider.GetBoolValue(siteName + ".CMSMonitorBouncedEmails"));
            parameters.Add("@BounceLimit", SettingsKeyProvider.GetIntValue(siteName + ".CMSBouncedEmailsLimit"));

            return UserInfoProvider.ExecuteQuery("newsletter.subscriber.getroleusers", parameters);
        }


        /// <summary>
        /// Gets contact group members - ID and email address of a contact.
        /// </summary>
        /// <param name="contactGroupId">Contact group ID</param>
        /// <param name="topN">Top n records</param>
        /// <param name="lastMemberId">Last member ID</param>
        /// <param name="siteName">Site name</param>
        /// <param name="newsletterId">Newsletter ID</param>
        private static DataSet GetCGMembers(int contactGroupId, int topN, int lastMemberId, string siteName, int newsletterId)
        {
            bool monitoringEnabled = SettingsKeyProvider.GetBoolValue(siteName + ".CMSMonitorBouncedEmails");
            int bounceLimit = SettingsKeyProvider.GetIntValue(siteName + ".CMSBouncedEmailsLimit");

            return ModuleCommands.OnlineMarketingGetContactGroupMemberIDs(contactGroupId, topN, lastMemberId, monitoringEnabled, bounceLimit, newsletterId);
        }

        #endregion


        #region "Hash validation"

        /// <summary>
        /// Validates the confirmation email hash.
        /// </summary>
        /// <param name="sni">Subscriber/newsletter connection object</param>
        /// <param name="requestHash">Confirmation email hash from the client</param>
        /// <param name="siteName">Newsletter site name</param>
        /// <param name="datetime">Date and time of creation of the hash</param>
        private static ApprovalResult ValidateHash(SubscriberNewsletterInfo sni, string requestHash, string siteName, DateTime datetime)
        {
            if (sni == null)
            {
                return ApprovalResult.NotFound;
            }

            Newsletter nl = NewsletterProvider.GetNewsletter(sni.NewsletterID);
            Subscriber subr = GetSubscriber(sni.SubscriberID);

            // If the newsletter or subscriber no longer exists, neither the hash nor the expiry is
            // checked, and Success is returned.
            if ((nl != null) && (subr != null))
            {
                // Validate the hash
                if (!SecurityHelper.ValidateConfirmationEmailHash(requestHash, nl.NewsletterGUID.ToString() + "|" + subr.SubscriberGUID.ToString(), datetime))
                {
                    return ApprovalResult.Failed;
                }

                // Get the time settings
                DateTime now = DateTime.Now;
                TimeSpan hoursPassed = now.Subtract(datetime);
                // CMSOptInInterval is in hours, and 0 or less means links never expire. For
                // example, with 24 a link created 30 hours ago gives TimeExceeded. A future
                // datetime gives a negative span and passes.
                double optInInterval = SettingsKeyProvider.GetDoubleValue(siteName + ".CMSOptInInterval");

                // Make sure the confirmation email has expired
                if ((optInInterval > 0) && (hoursPassed.TotalHours > optInInterval))
                {
                    return ApprovalResult.TimeExceeded;
                }
            }

            return ApprovalResult.Success;
        }

        #endregion

        #endregion


        #region "Protected methods"

        /// <summary>
        /// Returns subscriber record identified by ID.
        /// </summary>
        /// <param name="subscriberId">Subscriber ID</param> 
        protected virtual Subscriber GetSubscriberInternal(int subscriberId)
        {
            return GetInfoById(subscriberId);
        }


        /// <summary>
        /// Returns specified subscriber.
        /// </summary>
        /// <param name="subscriberGuid">Subscriber GUID</param>
        /// <param name="siteId">Subscriber site ID</param>
        protected virtual Subscriber GetSubscriberInternal(Guid subscriberGuid, int siteId)
        {
            return GetInfoByGuid(subscriberGuid, siteId);
        }


        /// <summary>
        /// Returns subscriber by subscriber type, related ID and site ID.
        /// </summary>
        /// <param name="subscriberType">Type of the subscriber</param>
        /// <param name="subscriberRelatedId">Subscriber's related ID</param>
        /// <param name="siteId">Site ID</param>
        protected virtual Subscriber GetSubscriberInternal(string subscriberType, int subscriberRelatedId, int siteId)
        {
            if (string.IsNullOrEmpty(subscriberType) || (subscriberRelatedId <= 0) || (siteId <= 0))
            {
                return null;
            }

            string where = String.Format("(SubscriberType = '{0}' AND SubscriberRelatedID = {1} AND SubscriberSiteID = {2})", SqlHelperClass.GetSafeQueryString(subscriberType, false), subscriberRelatedId, siteId);

            DataSet ds = GetData(null, where, null, -1, null, true);

            // Test if data source is empty
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                return new Subscriber(ds.Tables[0].Rows[0]);
            }

            return null;
        }


        /// <summary>
        /// Returns specified subscriber.
        /// </summary>
        /// <param name="email">Subscriber email</param>
        /// <param name="siteId">Subscriber site ID</param>
        protected virtual Subscriber GetSubscriberInternal(string email, int siteId)
        {
            // Validation
            if ((email == null) || (email.Trim() == string.Empty) || (!ValidationHelper.IsEmail(email)) || (siteId <= 0))
            {
                return null;
            }

            // Only subscribers with no type (plain e-mail ones) match. User, role and
            // contact-group subscribers are never returned here.
            string where = String.Format("SubscriberEmail = '{0}' AND SubscriberSiteID = {1} AND SubscriberType IS NULL", SqlHelperClass.GetSafeQueryString(email, false), siteId);

            DataSet ds = GetData(null, where, null, -1, null, true);

            // Test if data source is empty
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                return new Subscriber(ds.Tables[0].Rows[0]);
            }

            return null;
        }


        /// <summary>
        /// Gets user and member subscribers from view which were moved from document module.
        /// Filters records by e-mail and SiteID.
        /// </summary>
        /// <param name="email">E-mail to search for</param>
        /// <param name="siteId">Site ID</param>
        protected virtual DataSet GetSubscribersFromViewInternal(string email, int siteId)
        {
            if (string.IsNullOrEmpty(email))
            {
                return null;
            }

            email = SqlHelperClass.GetSafeQueryString(email, false);

            // Matches either the subscriber's own e-mail or the linked user's Email column in the
            // view.
            string where = String.Format("(SubscriberEmail = '{0}' OR Email = '{0}') AND SubscriberSiteID = {1}", email, siteId);

            return GetSubscribersFromViewInternal(where, null, -1, null);
        }


        /// <summary>
        /// Returns DataSet with all subscribers from view.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by condition</param>
        /// <param name="topN">Top N records</param>
        /// <param name="columns">Columns returned by the query</param>
        protected virtual DataSet GetSubscribersFromViewInternal(string where, string orderBy, int topN, string columns)
        {
            return ConnectionHelper.ExecuteQuery("newsletter.subscriber.selectview", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Sets (updates or inserts) specified subscriber.
        /// </summary>
        /// <param name="subscriber">Subscriber to set</param>
        protected virtual void SetSubscriberInternal(Subscriber subscriber)
        {
            if (subscriber != null)
            {
                // Stores the raw custom data when a value is set; otherwise the serialized data is
                // stored.
                if (subscriber.SubscriberCustomData.Value != null)
                {
                    subscriber.SetValue("SubscriberCustomData", subscriber.SubscriberCustomData.Value);
                }
                else
                {
                    subscriber.SetValue("SubscriberCustomData", subscriber.SubscriberCustomData.GetData());
                }
                SetInfo(subscriber);

                // Clear hashtables
                ClearLicSubscribers();
            }
            else
            {
                throw new Exception("[SubscriberProvider.SetSubscriber]: No Subscriber object set.");
            }
        }


        /// <summary>
        /// Deletes specified subscriber.
        /// </summary>
        /// <param name="subscriberObj">Subscriber object</param>
        protected virtual void DeleteSubscriberInternal(Subscriber subscriberObj)
        {
            DeleteInfo(subscriberObj);

            ClearLicSubscribers();
        }


        /// <summary>
        /// Determines whether subscriber's email exists primary according to email and SiteID.
        /// </summary>
        /// <param name="email">Subscriber email</param>
        /// <returns>True if subscriber's email exists</returns>
        protected virtual bool EmailExistsInternal(string email)
        {
            if (!String.IsNullOrEmpty(email))
            {
                // Get subscriber site
                SiteInfo si = SiteInfoProvider.GetCurrentSite();

                DataSet ds = GetData(null, "SubscriberEmail = '" + SqlHelperClass.GetSafeQueryString(email, false) + "' AND SubscriberSiteID = " + si.SiteID, null, -1, null, true);

                // Test if data source is empty
                return !DataHelper.DataSourceIsEmpty(ds);
            }
            return false;
        }


        /// <summary>
        /// Gets all subscribers of specific newsletter who have recieved at least one issue of specfied newsletter.
        /// </summary>
        /// <param name="newsletterId">Newsletter ID</param>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by condition</param>
        /// <param name="topN">Top N records</param>
        /// <param name="columns">Columns returned by the query</param>
        protected virtual InfoDataSet<Subscriber> GetNewsletterSubscribersInternal(int newsletterId, string where, string orderBy, int topN, string columns)
        {
            if (newsletterId > 0)
            {
                where = SqlHelperClass.AddWhereCondition(where, "NewsletterID = " + newsletterId);

                return AbstractInfoProvider<Subscriber, SubscriberProvider>.ExecuteQuery("newsletter.subscribernewsletter.selectall", null, where, orderBy, topN, columns);
            }

            return null;
        }


        /// <summary>
        /// Returns dataset with all subscribers.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by condition</param>
        /// <param name="topN">Top N records</param>
        /// <param name="columns">Columns returned by the query</param>
        /// <remarks>This method is configured as query named 'general.selectall'.</remarks>
        protected virtual InfoDataSet<Subscriber> GetSubscribersInternal(string where, string orderBy, int topN, string columns)
        {
            return GetData(null, where, orderBy, topN, columns, true);
        }


        /// <summary>
        /// Exports subscribers belonging to given newsletters into string (e-nrewsletter format).
        /// </summary>
        /// <param name="newsletterIds">Newsletters IDs</param>
        /// <param name="siteId">Site id of subscribers to export</param>
        /// <param name="emptyMeansAll">If no newsletter specified and this param is true, all active subscribers from given siteId are exported</param>
        /// <param name="subscriptionApproved">Subscriber status (1=approved, 2=not approved, other=any)</param>
        /// <returns>String with exported subscribers</returns>
        protected virtual string ExportSubscribersFromSiteInternal(ArrayList newsletterIds, int siteId, bool emptyMeansAll, int subscriptionApproved)
        {
            StringBuilder whereCond = new StringBuilder();
            string sourceQuery = "newsletter.subscriber.SelectForSubExport";
            QueryDataParameters parameters = null;

            // If no newsletter IDs specified, export all
            if (newsletterIds.Count == 0)
            {
                if (!emptyMeansAll)
                {
                    // "0 = 1" matches nothing, so an empty list exports nothing unless
                    // emptyMeansAll is set.
                    whereCond.Append("0 = 1");
                }
                else
                {
                    sourceQuery = "newsletter.subscriber.SelectAllForSubExport";
                    parameters = new QueryDataParameters();
                    parameters.Add("@SiteID", siteId);
                }
            }
            else
            {
                foreach (int newsletterId in newsletterIds)
                {
                    if (whereCond.Length > 0)
                    {
                        whereCond.Append(" OR ");
                    }
                    whereCond.Append("NewsletterID=" + newsletterId);
                }
            }

            // Add parenthesis
            if (whereCond.Length > 0)
            {
                // Parentheses keep the OR list together before the approval condition is appended
                // with AND.
                whereCond.Insert(0, "(").Append(")");
            }

            // Add condition for approval status
            if (sourceQuery == "newsletter.subscriber.SelectForSubExport")
            {
                switch (subscriptionApproved)
                {
                    case 1:
                        whereCond.Append(" AND (SubscriptionApproved = 1 OR SubscriptionApproved IS NULL)");
                        break;

                    case 2:
                        whereCond.Append(" AND (SubscriptionApproved = 0)");
                        break;
                }
            }
            else
            {
                // In the all-subscribers query, whereCond is empty at this point. The clause is
                // appended without AND, so it stands alone as the condition.
                switch (subscriptionApproved)
                {
                    case 1:
                        whereCond.Append(" SubscriberID IN (SELECT SubscriberID FROM Newsletter_SubscriberNewsletter WHERE SubscriptionApproved = 1 OR SubscriptionApproved IS NULL)");
                        break;

                    case 2:
                        whereCond.Append(" SubscriberID IN (SELECT SubscriberID FROM Newsletter_SubscriberNewsletter WHERE SubscriptionApproved = 0)");
                        break;
                }
            }

            // Select subscribers
            DataSet ds = ConnectionHelper.ExecuteQuery(sourceQuery, parameters, whereCond.ToString());
            StringBuilder sb = new StringBuilder();

            // Add subscribers to string
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Writes email;firstname;lastname per line, the same three-field format the
                    // import reads. Null names become empty fields.
                    sb.Append(dr["SubscriberEmail"]).Append(";");
                    sb.Append(ValidationHelper.GetString(DataHelper.GetDataRowValue(dr, "SubscriberFirstName"), string.Empty)).Append(";");
                    sb.AppendLine(ValidationHelper.GetString(DataHelper.GetDataRowValue(dr, "SubscriberLastName"), string.Empty));
                }
            }

            return sb.ToString();
        }

        #endregion
    }
}
