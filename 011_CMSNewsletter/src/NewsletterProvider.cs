using System;
using System.ComponentModel;
using System.Data;
using System.Collections;
using System.Collections.Generic;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.IDataConnectionLibrary;
using CMS.LicenseProvider;
using CMS.SettingsProvider;
using CMS.Scheduler;
using CMS.SiteProvider;

namespace CMS.Newsletter
{
    /// <summary>
    /// Class providing NewsletterInfo management.
    /// </summary>
    public class NewsletterProvider : AbstractInfoProvider<Newsletter, NewsletterProvider>
    {
        #region "Variables"

        /// <summary>
        /// Hashtable storing the current number of newsletters in the object bound to the Hashtable key
        /// </summary>
        private static Hashtable licNews = new Hashtable();

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public NewsletterProvider()
            : base(true, true, false, 0)
        {
        }

        #endregion


        #region "Public methods - Basic"

        /// <summary>
        /// Clears the hashtable.
        /// </summary>
        public static void Clear(bool logTasks)
        {
            // This clears only the provider's own hashtables. The licence counts in licNews are
            // left in place.
            ProviderObject.ClearHashtables(logTasks);
        }


        /// <summary>
        /// Returns the newsletter with the specified ID.
        /// </summary>
        /// <param name="newsletterId">Newsletter ID</param>
        public static Newsletter GetNewsletter(int newsletterId)
        {
            // Lookups check the licence first. Listing methods do not.
            CheckLicense();

            return ProviderObject.GetNewsletterInternal(newsletterId);
        }


        /// <summary>
        /// Returns the newsletter with the specified name.
        /// </summary>
        /// <param name="newsletterName">Newsletter name</param>
        /// <param name="siteId">Site ID</param>
        public static Newsletter GetNewsletter(string newsletterName, int siteId)
        {
            CheckLicense();

            return ProviderObject.GetNewsletterInternal(newsletterName, siteId);
        }


        /// <summary>
        /// Returns the newsletter with the specified guid.
        /// </summary>
        /// <param name="newsletterGuid">Newsletter guid</param>
        /// <param name="siteId">Site ID</param>
        public static Newsletter GetNewsletter(Guid newsletterGuid, int siteId)
        {
            CheckLicense();

            return ProviderObject.GetNewsletterInternal(newsletterGuid, siteId);
        }


        /// <summary>
        /// Sets (updates or inserts) specified newsletter.
        /// </summary>
        /// <param name="newsletter">Newsletter to set</param>
        public static void SetNewsletter(Newsletter newsletter)
        {
            CheckLicense();

            ProviderObject.SetNewsletterInternal(newsletter);
        }


        /// <summary>
        /// Clears the hashtable for updated newsletter license
        /// </summary>
        private static void ClearLicNewsletter()
        {
            // This empties the counts for every domain, not only the one whose newsletters
            // changed.
            licNews.Clear();
        }


        /// <summary>
        /// Deletes specified newsletter.
        /// </summary>
        /// <param name="newsletterObj">Newsletter object</param>
        public static void DeleteNewsletter(Newsletter newsletterObj)
        {
            ProviderObject.DeleteNewsletterInternal(newsletterObj);
        }


        /// <summary>
        /// Deletes specified newsletter.
        /// </summary>
        /// <param name="newsletterId">Newsletter id</param>
        public static void DeleteNewsletter(int newsletterId)
        {
            // Going through GetNewsletter runs the licence check, which the object overload skips.
            // An unknown ID passes whatever GetNewsletter returns on to the delete.
            Newsletter newsletter = GetNewsletter(newsletterId);
            DeleteNewsletter(newsletter);
        }


        /// <summary>
        /// Gets all newsletters in the system.
        /// <para />
        /// Data: NewsletterID, NewsletterDisplayName, NewsletterDescription, NewsletterSenderName, NewsletterSenderEmail, NewsletterUnsubscription, NewsletterLunchDate. 
        /// </summary>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY condition</param>
        /// <param name="topN">Returns only topN items. If 0 all items are returned.</param>
        /// <param name="columns">Columns to be returned. Null = all.</param>
        public static InfoDataSet<Newsletter> GetNewsletters(string where, string orderBy, int topN, string columns)
        {
            return ProviderObject.GetNewslettersInternal(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Gets all newsletters in the system.
        /// <para />
        /// Data: NewsletterID, NewsletterDisplayName, NewsletterDescription, NewsletterSenderName, NewsletterSenderEmail, NewsletterUnsubscription, NewsletterLunchDate.
        /// </summary>
        public static InfoDataSet<Newsletter> GetAllNewsletters()
        {
            // topN 0 and null columns return every row and column, with no filter or ordering.
            return GetNewsletters(null, null, 0, null);
        }


        /// <summary>
        /// Returns all newsletters for the given site.
        /// <para />
        /// Data: NewsletterID, NewsletterDisplayName, NewsletterDescription, NewsletterSenderName, NewsletterSenderEmail, NewsletterUnsubscription, NewsletterLunchDate.
        /// </summary>
        /// <param name="siteId">Site ID</param>
        public static InfoDataSet<Newsletter> GetAllNewslettersForSite(int siteId)
        {
            // The site ID is an int, so the condition always has the form "NewsletterSiteID = 5".
            return GetNewsletters("NewsletterSiteID = " + siteId, null, 0, null);
        }


        /// <summary>
        /// Returns all newsletters for the given site.
        /// </summary>
        /// <param name="siteId">Site ID</param>
        /// <param name="orderBy">Order by condition</param>
        /// <param name="topN">Selects only specified number of items from all items</param>
        /// <param name="columns">List of columns which will be selected (empty string means all columns)</param>
        public static InfoDataSet<Newsletter> GetAllNewslettersForSite(int siteId, string orderBy, int topN, string columns)
        {
            return GetNewsletters("NewsletterSiteID = " + siteId, orderBy, topN, columns);
        }

        #endregion


        #region "Public methods - License"

        /// <summary>
        /// Returns true if specified versionAction is available for domain.
        /// </summary>
        /// <param name="domain">Domain</param>
        /// <param name="feature">Feature</param>
        /// <param name="action">Action</param>
        public static bool LicenseVersionCheck(string domain, FeatureEnum feature, VersionActionEnum action)
        {
            // Only Insert checks the limit without siteCheck. Every other action, including the
            // Decrement used by CheckLicense, checks with siteCheck set.
            if (action == VersionActionEnum.Insert)
            {
                return LicenseVersionCheck(domain, feature, action, false);
            }
            else
            {
                return LicenseVersionCheck(domain, feature, action, true); 
            }
        }


        /// <summary>
        /// Returns true if specified versionAction is available for domain.
        /// </summary>
        /// <param name="domain">Domain</param>
        /// <param name="feature">Feature</param>
        /// <param name="action">Action</param>
        /// <param name="siteCheck">True if version check is to be performed for objects related to site (like media libraries etc.)</param> 
        public static bool LicenseVersionCheck(string domain, FeatureEnum feature, VersionActionEnum action, bool siteCheck)
        {
            int versionLimitation = 0;
            if (domain != null)
            {
                // The limit lookup and the count cache must both use the parsed domain, so they
                // agree on the key. A null domain is passed on unchanged.
                domain = LicenseKeyInfoProvider.ParseDomainName(domain);
            }

            // Get the license limitations for the domain
            versionLimitation = LicenseKeyInfoProvider.VersionLimitations(domain, feature, siteCheck);

            // If 0 (unlimited) no check is needed
            if (versionLimitation == 0)
            {
                return true;
            }

            // Select the actual license values
            if (feature == FeatureEnum.Newsletters)
            {
                // Newsletter counts are cached per parsed domain and queried only when no entry
                // exists. Saving or deleting a newsletter, or a failed comparison, empties the
                // whole cache, so the next check queries again. When the query returns no rows,
                // nothing is stored.
                if (licNews[domain] == null)
                {
                    // The domain is mapped to a site ID, and only newsletters of that site are
                    // counted.
                    DataSet ds = SqlHelperClass.ExecuteQuery("SELECT COUNT(*) AS NUM FROM Newsletter_Newsletter WHERE NewsletterSiteID = " + LicenseHelper.GetSiteIDbyDomain(domain), null, QueryTypeEnum.SQLQuery);
                    if (!DataHelper.DataSourceIsEmpty(ds))
                    {
                        licNews[domain] = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(ds.Tables[0].Rows[0], "Num"), 0);
                    }
                }

                try
                {
                    // Inserting needs room for one more, so the stored count plus one must not
                    // exceed the limit. With a limit of 5 and 5 newsletters, 5 < 6 refuses the
                    // insert; with 4, 5 < 5 allows it. The -1 fallback becomes 0 after adding one.
                    if ((action == VersionActionEnum.Insert) && (versionLimitation < ValidationHelper.GetInteger(licNews[domain], -1) + 1))
                    {
                        return false;
                    }
                    else if ((action == VersionActionEnum.Decrement) && (versionLimitation < ValidationHelper.GetInteger(licNews[domain], 0)))
                    {
                        return false;
                    }
                }
                catch
                {
                    // Any exception during the comparison drops every cached count, so the next
                    // call reads fresh values. The action is refused in that case.
                    ClearLicNewsletter();
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Checks the license version for the newsletter handling and tries to obtain some if none are present.
        /// </summary>
        public static void CheckLicense()
        {
            // Check the license
            if (!LicenseVersionCheck(URLHelper.GetCurrentDomain(), FeatureEnum.Newsletters, VersionActionEnum.Decrement))
            {
                // This method neither throws nor returns a result. When the check fails it only
                // asks for the available keys, and the caller carries on either way.
                LicenseHelper.GetAllAvailableKeys(FeatureEnum.Newsletters);
            }
        }

        #endregion


        #region "Public methods - Other"

        /// <summary>
        /// Determines whether the Online marketing module is enabled
        /// </summary>
        /// <param name="siteName">The site name of the website, for which the enabled features should be determined</param> 
        public static bool OnlineMarketingEnabled(string siteName)
        {
            // The setting key is the site name, a dot and the key name, for example
            // "MySite.CMSEnableOnlineMarketing".
            return SettingsKeyProvider.GetBoolValue(siteName + ".CMSEnableOnlineMarketing");
        }


        /// <summary>
        /// Returns true if external datasource mode is activated for dynamic newsletters.
        /// </summary>
        /// <param name="siteName">Site name</param>
        public static bool UseExternalServiceForDynamicNewsletters(string siteName)
        {
            // This uses the same site-prefixed key form as OnlineMarketingEnabled.
            return SettingsKeyProvider.GetBoolValue(siteName + ".CMSNewsletterUseExternalService");
        }

        #endregion


        #region "Protected methods"

        /// <summary>
        /// Returns the newsletter with the specified ID.
        /// </summary>
        /// <param name="newsletterId">Newsletter ID</param>
        protected Newsletter GetNewsletterInternal(int newsletterId)
        {
            return GetInfoById(newsletterId, true);
        }


        /// <summary>
        /// Returns the newsletter with the specified name.
        /// </summary>
        /// <param name="newsletterName">Newsletter name</param> 
        /// <param name="siteId">Site ID</param>
        protected Newsletter GetNewsletterInternal(string newsletterName, int siteId)
        {
            return GetInfoByCodeName(newsletterName, siteId, true);
        }


        /// <summary>
        /// Returns the newsletter with the specified guid.
        /// </summary>
        /// <param name="newsletterGuid">Newsletter guid</param>
        /// <param name="siteId">Site ID</param>
        protected Newsletter GetNewsletterInternal(Guid newsletterGuid, int siteId)
        {
            return GetInfoByGuid(newsletterGuid, siteId);
        }


        /// <summary>
        /// Sets (updates or inserts) specified newsletter.
        /// </summary>
        /// <param name="newsletter">Newsletter to set</param>
        protected void SetNewsletterInternal(Newsletter newsletter)
        {
            // Remove the cached record under the original code name when the name changes
            if ((newsletter != null) && (newsletter.NewsletterID > 0))
            {
                // The stored record supplies the old code name. Names are compared
                // case-insensitively, so a change of case alone keeps the cached entry.
                Newsletter originalNewsletter = GetInfoById(newsletter.NewsletterID);
                if ((originalNewsletter != null) &&
                    (originalNewsletter.NewsletterName.ToLower() != newsletter.NewsletterName.ToLower()) && (this.infos != null))
                {
                    // Code-name cache keys have the form name;siteID, for example "News;3" for a
                    // newsletter named News on site 3.
                    ProviderObject.infos.ByCodeName[originalNewsletter.NewsletterName + ";" + originalNewsletter.NewsletterSiteID] = null;
                }
            }

            SetInfo(newsletter);

            // An insert changes the newsletter count, so the cached licence counts are dropped for
            // all domains.
            ClearLicNewsletter();
        }


        /// <summary>
        /// Deletes specified newsletter.
        /// </summary>
        /// <param name="newsletterObj">Newsletter object</param>
        protected void DeleteNewsletterInternal(Newsletter newsletterObj)
        {
            int taskId = 0;
            if (newsletterObj != null)
            {
                // The task ID is read before DeleteInfo runs. A null newsletter leaves it at 0, so
                // no scheduled task is deleted.
                taskId = newsletterObj.NewsletterDynamicScheduledTaskID;
            }

            DeleteInfo(newsletterObj);

            // Delete the scheduled task if exists
            if (taskId > 0)
            {
                TaskInfoProvider.DeleteTaskInfo(taskId);
            }

            // A delete also changes the count, so the cached licence counts are dropped here too.
            ClearLicNewsletter();
        }


        /// <summary>
        /// Gets all newsletters in the system.
        /// </summary>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY condition</param>
        /// <param name="topN">Returns only topN items. If 0 all items are returned.</param>
        /// <param name="columns">Columns to be returned. Null = all.</param>
        protected InfoDataSet<Newsletter> GetNewslettersInternal(string where, string orderBy, int topN, string columns)
        {
            return base.GetData(null, where, orderBy, topN, columns, true);
        }

        #endregion


        #region "Obsolete methods"

        /// <summary>
        /// Gets all newsletters in the system.
        /// <para />
        /// Data: NewsletterID, NewsletterDisplayName, NewsletterDescription, NewsletterSenderName, NewsletterSenderEmail, NewsletterUnsubscription, NewsletterLunchDate.
        /// </summary>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY condition</param>
        [Obsolete("Method GetNewsleters(string where, string orderBy) is obsolete")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static InfoDataSet<Newsletter> GetNewsleters(string where, string orderBy)
        {
            return GetNewsletters(where, orderBy, 0, null);
        }


        /// <summary>
        /// Gets all newsletters in the system.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Method GetAllNewsleters() is obsolete")]
        public static InfoDataSet<Newsletter> GetAllNewsleters()
        {
            return GetNewsletters(null, null, 0, null);
        }


        /// <summary>
        /// Returns all newsletters for the given site.
        /// </summary>
        /// <param name="siteId">Site ID</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Method GetAllNewsletersForSite(int siteId) is obsolete")]
        public static InfoDataSet<Newsletter> GetAllNewsletersForSite(int siteId)
        {
            return GetNewsletters("NewsletterSiteID = " + siteId, null, 0, null);
        }

        #endregion
    }
}
