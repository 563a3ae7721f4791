using System;
using System.Web.UI.WebControls;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Caching;

using CMS.SettingsProvider;
using CMS.TreeEngine;
using CMS.DocumentEngine;
using CMS.IO;
using CMS.ZipUtilities;
using CMS.SiteProvider;
using CMS.CMSHelper;
using CMS.LicenseProvider;
using CMS.GlobalHelper;
using CMS.EmailEngine;

using CMS.Newsletter;
using CMS.Scheduler;
using CMS.DataEngine;
using CMS.Staging;
using CMS.Synchronization;
using CMS.WebFarmSync;
using CMS.EventLog;
using CMS.Forums;
using CMS.Ecommerce;
using CMS.CMSEcommerce;
using CMS.Globalization;

namespace CMS.ImportExport
{
    public static partial class ImportProvider
    {
        #region Newsletters

        /// <summary>
        /// Creates newsletters, their templates, issues and subscribers from the import package.
        /// </summary>
        /// <param name="settings">Site import settings</param>
        public static void SetNewsletters(SiteImportSettings settings)
        {
            // Cancel import
            if (settings.CancelImport)
            {
                // A cancelled import returns here before InitAction, so no newsletter action is
                // opened at all.
                return;
            }

            // Check license
            if (LicenseHelper.CheckFeature(settings.CurrentUrl, FeatureEnum.Newsletters))
            {
                // Initialize import action
                ImportProvider.InitAction(settings);

                // Maps old package template IDs to the IDs assigned on save. Keys are boxed ints
                // produced by Convert.ToInt32, and Hashtable compares keys with Equals, so every
                // lookup must also use an int key; a boxed long or a string with the same value
                // would not match.
                Hashtable templateHashTable = new Hashtable();
                // Maps old newsletter IDs to new ones. The issue step and the subscription
                // relation step read it, so newsletters must be imported before both of them.
                Hashtable newsletterHashTable = new Hashtable();
                // Maps old subscriber IDs to new ones; only the relation step at the end reads it.
                Hashtable subscriberHashTable = new Hashtable();

                // Newsletters - Email templates

                DataSet ds = GetDataSetFromXml(settings, "newsletters.xml.export", "emailtemplates");
                // When GetDataSetFromXml returns null, the template step is skipped and the map
                // stays empty. Every later template lookup then resolves to 0, because a missing
                // Hashtable key yields null and Convert.ToInt32(null) is 0.
                if (ds != null)
                {
                    // The final false argument is passed the same way for every progress message
                    // in this file.
                    ImportProvider.UpdateLog(settings, "Importing newsletters' email templates", false);

                    // Only the first table of the DataSet is read, and each of its rows is one
                    // email template.
                    foreach (DataRow templateRow in ds.Tables[0].Rows)
                    {
                        // Cancel import
                        if (settings.CancelImport)
                        {
                            // Cancelling in the middle of a step returns without calling
                            // EndAction, and templates saved so far stay in the database.
                            return;
                        }

                        // The name is read before the try block so it is still available for the
                        // error message if saving fails.
                        string templateName = templateRow["TemplateName"].ToString();

                        try
                        {
                            // The info object is filled from the package row. Its ID is then
                            // cleared so the package's ID is not reused, and it is moved onto the
                            // target site given by settings.NewSiteId.
                            CMS.Newsletter.EmailTemplate templateInfo = new CMS.Newsletter.EmailTemplate(templateRow);
                            templateInfo.TemplateID = 0;
                            templateInfo.TemplateSiteID = settings.NewSiteId;
                            CMS.Newsletter.EmailTemplateProvider.SetEmailTemplate(templateInfo);

                            // The ID read back from templateInfo after saving is recorded under
                            // the package ID. For example, package template 12 saved as 57 gives
                            // templateHashTable[12] = 57.
                            templateHashTable[Convert.ToInt32(templateRow["TemplateID"])] = templateInfo.TemplateID;
                        }
                        catch (Exception ex)
                        {
                            // A failure flags the import through ExceptionAction, logs the
                            // template name with the message and stack trace, and then rethrows.
                            // That stops the whole newsletter step, so later templates,
                            // newsletters and issues are not processed.
                            ImportProvider.ExceptionAction(settings);
                            ImportProvider.UpdateErrorLog(settings, "Importing email template '" + templateName + "' for newsletters", ex.Message, ex.StackTrace);

                            // The wrapping exception keeps the same message and carries the
                            // original as InnerException, so the original stack trace still
                            // reaches the caller.
                            throw new Exception(ex.Message, ex);
                        }
                    }
                }

                // Newsletters

                ds = GetDataSetFromXml(settings, "newsletters.xml.export", "newsletters");
                // Newsletter rows read templateHashTable, so this step depends on the template
                // step having run first, even if that step found no rows.
                if (ds != null)
                {
                    ImportProvider.UpdateLog(settings, "Importing newsletters", false);

                    // Each row becomes one newsletter on the target site, and its three template
                    // references are rewritten to their new IDs.
                    foreach (DataRow newsletterRow in ds.Tables[0].Rows)
                    {
                        // Cancel import
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        // The newsletter name serves only as the label in the error log.
                        string newsletterName = newsletterRow["NewsletterName"].ToString();

                        try
                        {
                            // Get template id
                            int templateId = 0;
                            // A template reference that ValidationHelper resolves to 0 means the
                            // newsletter has no template, and templateId stays 0.
                            int oldTemplateId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(newsletterRow, "NewsletterTemplateID"), 0);
                            if (oldTemplateId != 0)
                            {
                                // A template ID that is missing from the map yields null, which
                                // becomes 0. For example, old ID 12 that was never imported gives
                                // templateId 0.
                                templateId = Convert.ToInt32(templateHashTable[oldTemplateId]);
                            }

                            CMS.Newsletter.Newsletter newsletterInfo = new CMS.Newsletter.Newsletter(newsletterRow);
                            newsletterInfo.NewsletterID = 0;
                            newsletterInfo.NewsletterSiteID = settings.NewSiteId;
                            // The subscription and unsubscription template IDs are read straight
                            // from the row with Convert.ToInt32 and remapped the same way. An ID
                            // that is not in the map becomes 0.
                            newsletterInfo.NewsletterSubscriptionTemplateID = Convert.ToInt32(templateHashTable[Convert.ToInt32(newsletterRow["NewsletterSubscriptionTemplateID"])]);
                            newsletterInfo.NewsletterTemplateID = templateId;
                            newsletterInfo.NewsletterUnsubscriptionTemplateID = Convert.ToInt32(templateHashTable[Convert.ToInt32(newsletterRow["NewsletterUnsubscriptionTemplateID"])]);
                            NewsletterProvider.SetNewsletter(newsletterInfo);

                            // Stores the new newsletter ID for the issue and relation steps. For
                            // example, package newsletter 3 saved as 40 gives
                            // newsletterHashTable[3] = 40.
                            newsletterHashTable[Convert.ToInt32(newsletterRow["NewsletterID"])] = newsletterInfo.NewsletterID;
                        }
                        catch (Exception ex)
                        {
                            ImportProvider.ExceptionAction(settings);
                            ImportProvider.UpdateErrorLog(settings, "Importing newsletter '" + newsletterName + "'", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }

                // Newsletters - Issues

                ds = GetDataSetFromXml(settings, "newsletters.xml.export", "issues");
                // Issues need both newsletterHashTable and templateHashTable, so this step comes
                // after both of the earlier steps.
                if (ds != null)
                {
                    ImportProvider.UpdateLog(settings, "Importing newsletters' issues", false);

                    // Unlike templates and newsletters, issues are not recorded in any map,
                    // because no later step refers to them.
                    foreach (DataRow issueRow in ds.Tables[0].Rows)
                    {
                        // Cancel import
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        // The issue subject is used as the label in the error log.
                        string issueName = issueRow["IssueSubject"].ToString();

                        try
                        {
                            // Get template id
                            int templateId = 0;
                            // Same template remapping as for newsletters: a reference of 0 stays
                            // 0, and an unmapped one also becomes 0.
                            int oldTemplateId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(issueRow, "IssueTemplateID"), 0);
                            if (oldTemplateId != 0)
                            {
                                templateId = Convert.ToInt32(templateHashTable[oldTemplateId]);
                            }

                            Issue issueInfo = new Issue(issueRow);
                            issueInfo.IssueID = 0;
                            // The owning newsletter is remapped to its new ID. A newsletter that
                            // is not in the map gives 0.
                            issueInfo.IssueNewsletterID = Convert.ToInt32(newsletterHashTable[Convert.ToInt32(issueRow["IssueNewsletterID"])]);
                            issueInfo.IssueTemplateID = templateId;
                            IssueProvider.SetIssue(issueInfo);
                        }
                        catch (Exception ex)
                        {
                            ImportProvider.ExceptionAction(settings);
                            ImportProvider.UpdateErrorLog(settings, "Importing newsletter issue with subject '" + issueName + "'", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }

                // Newsletters - Subscribers

                ds = GetDataSetFromXml(settings, "newslettersubscribers.xml.export", "subscribers");
                // Subscribers come from a second export file, which also holds the relations table
                // read below.
                if (ds != null)
                {
                    ImportProvider.UpdateLog(settings, "Importing newsletters' subscribers", false);

                    // Each row becomes a subscriber on the target site, and its new ID is kept for
                    // the relation step.
                    foreach (DataRow subscriberRow in ds.Tables[0].Rows)
                    {
                        // Cancel import
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        // The email address is used as the label in the error log.
                        string subscriberName = subscriberRow["SubscriberEmail"].ToString();

                        try
                        {
                            Subscriber subscriberInfo = new Subscriber(subscriberRow);
                            subscriberInfo.SubscriberID = 0;
                            subscriberInfo.SubscriberSiteID = settings.NewSiteId;
                            SubscriberProvider.SetSubscriber(subscriberInfo);
                            // For example, package subscriber 5 saved as 88 gives
                            // subscriberHashTable[5] = 88.
                            subscriberHashTable[Convert.ToInt32(subscriberRow["SubscriberID"])] = subscriberInfo.SubscriberID;
                        }
                        catch (Exception ex)
                        {
                            ImportProvider.ExceptionAction(settings);
                            ImportProvider.UpdateErrorLog(settings, "Importing subscriber with email '" + subscriberName + "' for newsletters", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }

                // Newsletters - Subscribers relations

                ds = GetDataSetFromXml(settings, "newslettersubscribers.xml.export", "relations");
                // No UpdateLog progress line is written for this step, so it appears in the log
                // under the subscriber heading.
                if (ds != null)
                {
                    foreach (DataRow relationRow in ds.Tables[0].Rows)
                    {
                        // Cancel import
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        try
                        {
                            // Both ends of the relation are remapped. ValidationHelper.GetInteger
                            // with a default of 0 turns a missing map entry, which is null, into
                            // 0.
                            int subscriberId = ValidationHelper.GetInteger(subscriberHashTable[Convert.ToInt32(relationRow["SubscriberID"])], 0);
                            int newsletterId = ValidationHelper.GetInteger(newsletterHashTable[Convert.ToInt32(relationRow["NewsletterID"])], 0);

                            // A relation is added only when both its subscriber and its newsletter
                            // were imported in this run; otherwise it is skipped without a log
                            // entry. For example, subscriber 5 mapped to 88 but newsletter 9 not
                            // in the map gives newsletterId 0, and no subscription is added.
                            if ((subscriberId != 0) && (newsletterId != 0))
                            {
                                // SubscribedWhen is converted to a string and parsed with
                                // DateTime.Parse under the current culture, so the stored text
                                // must be in a form that culture accepts. Convert.ToString turns
                                // DBNull into an empty string, and DateTime.Parse then throws,
                                // which goes to the catch block below.
                                DateTime dateTime = DateTime.Parse(Convert.ToString(relationRow["SubscribedWhen"]));
                                SubscriberProvider.AddSubscription(subscriberId, newsletterId, dateTime);
                            }
                        }
                        catch (Exception ex)
                        {
                            ImportProvider.ExceptionAction(settings);
                            ImportProvider.UpdateErrorLog(settings, "Subscribing for newsletter", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }

                // Close action
                ImportProvider.EndAction(settings);
            }
        }

        #endregion


        #region "License keys"

        /// <summary>
        /// Imports the license keys.
        /// </summary>
        /// <param name="settings">Site import settings</param>
        private static void SetLicenseKeys(SiteImportSettings settings)
        {
            // Cancel import
            if (settings.CancelImport)
            {
                // This method is private and, unlike most of the module steps, has no license
                // feature check around it.
                return;
            }

            // Initialize import action
            ImportProvider.InitAction(settings);

            // License keys are global records keyed by domain; no site ID is assigned to them.
            DataSet ds = GetDataSetFromXml(settings, "licensekeys.xml.export", "licensekeys");
            if (ds != null)
            {
                ImportProvider.UpdateLog(settings, "Importing license keys", false);

                foreach (DataRow ohdr in ds.Tables[0].Rows)
                {
                    // Cancel import
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The domain is both the key for finding an existing license and the label in
                    // the error log.
                    string licenseDomain = ohdr["LicenseDomain"].ToString();

                    try
                    {
                        string licenseKey = ohdr["LicenseKey"].ToString();

                        // Check if license key exists                                                
                        LicenseKeyInfo lki = LicenseKeyInfoProvider.GetLicenseKeyInfo(licenseDomain);

                        // An existing key for the same domain is replaced only when
                        // OverwriteAllowed is set. Otherwise the package row is ignored and the
                        // stored key is left as it is.
                        if (lki != null)
                        {
                            if (settings.OverwriteAllowed)
                            {
                                // A fresh info object is built from the key and the domain, and it
                                // takes the existing LicenseKeyID so that the stored record is the
                                // one replaced.
                                LicenseKeyInfo updatelicenseKeyInfo = new LicenseKeyInfo(licenseKey, licenseDomain);
                                updatelicenseKeyInfo.LicenseKeyID = lki.LicenseKeyID;

                                LicenseKeyInfoProvider.SetLicenseKeyInfo(updatelicenseKeyInfo);
                            }
                        }
                        else
                        {
                            // No key exists for this domain, so a new record is saved with ID 0.
                            LicenseKeyInfo newlicenseKeyInfo = new LicenseKeyInfo(licenseKey, licenseDomain);
                            newlicenseKeyInfo.LicenseKeyID = 0;

                            LicenseKeyInfoProvider.SetLicenseKeyInfo(newlicenseKeyInfo);
                        }
                    }
                    catch (Exception ex)
                    {
                        ImportProvider.ExceptionAction(settings);
                        ImportProvider.UpdateErrorLog(settings, "Importing license key for domain '" + licenseDomain + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Close action
            ImportProvider.EndAction(settings);
        }

        #endregion


        #region "Scheduled tasks"

        /// <summary>
        /// Creates scheduled tasks from the import package.
        /// </summary>
        /// <param name="settings">Site import settings</param>
        public static void SetScheduledTasks(SiteImportSettings settings)
        {
            // Cancel import
            if (settings.CancelImport)
            {
                return;
            }

            // Initialize import action
            ImportProvider.InitAction(settings);

            // Scheduled tasks have no license check and no selection filter; every row in the
            // table is imported.
            DataSet ds = GetDataSetFromXml(settings, "scheduledtasks.xml.export", "scheduledtasks");
            if (ds != null)
            {
                ImportProvider.UpdateLog(settings, "Importing scheduled tasks", false);

                // There is no lookup of an existing task, so each package row leads to one
                // SetTaskInfo call with ID 0.
                foreach (DataRow tasksRow in ds.Tables[0].Rows)
                {
                    // Cancel import
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The task name is used as the label in the error log.
                    string taskName = tasksRow["TaskName"].ToString();

                    try
                    {
                        // Create new instace from db row data
                        CMS.Scheduler.TaskInfo modifiedTaskInfo = new CMS.Scheduler.TaskInfo(tasksRow);
                        // The package ID is cleared and the task is moved onto the target site
                        // before it is saved.
                        modifiedTaskInfo.TaskID = 0;
                        modifiedTaskInfo.TaskSiteID = settings.NewSiteId;

                        CMS.Scheduler.TaskInfoProvider.SetTaskInfo(modifiedTaskInfo);
                    }
                    catch (Exception ex)
                    {
                        ImportProvider.ExceptionAction(settings);
                        ImportProvider.UpdateErrorLog(settings, "Importing scheduled task '" + taskName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Close action
            ImportProvider.EndAction(settings);
        }

        #endregion


        #region "Staging servers"

        /// <summary>
        /// Creates staging servers from the import package.
        /// </summary>
        /// <param name="settings">Site import settings</param>
        public static void SetStagingServers(SiteImportSettings settings)
        {
            // Cancel import
            if (settings.CancelImport)
            {
                return;
            }

            // Check license
            if (LicenseHelper.CheckFeature(settings.CurrentUrl, FeatureEnum.Staging))
            {
                // Initialize import action
                ImportProvider.InitAction(settings);

                // This step runs only when the Staging feature is licensed for
                // settings.CurrentUrl; otherwise nothing is imported and no action is opened.
                DataSet ds = GetDataSetFromXml(settings, "stagingservers.xml.export", "stagingservers");
                if (ds != null)
                {
                    ImportProvider.UpdateLog(settings, "Importing staging servers", false);

                    foreach (DataRow stagingRow in ds.Tables[0].Rows)
                    {
                        // Cancel import
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        // The server name is used only as the label in the error log.
                        string stagingName = stagingRow["ServerName"].ToString();

                        try
                        {
                            // Create new instace from db row data
                            ServerInfo modifiedServerInfo = new ServerInfo(stagingRow);
                            // Each staging server row is created as a new record on the target
                            // site. No lookup by name is made, so an existing server with the same
                            // name is not overwritten.
                            modifiedServerInfo.ServerID = 0;
                            modifiedServerInfo.ServerSiteID = settings.NewSiteId;

                            // Create new staging server
                            ServerInfoProvider.SetServerInfo(modifiedServerInfo);
                        }
                        catch (Exception ex)
                        {
                            ImportProvider.ExceptionAction(settings);
                            ImportProvider.UpdateErrorLog(settings, "Importing staging server '" + stagingName + "'", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }

                // Close action
                ImportProvider.EndAction(settings);
            }
        }

        #endregion


        #region "Web farm servers"

        /// <summary>
        /// Creates or overwrites web farm servers from the import package.
        /// </summary>
        /// <param name="settings">Site import settings</param>
        public static void SetWebFarmServers(SiteImportSettings settings)
        {
            // Cancel import
            if (settings.CancelImport)
            {
                return;
            }

            // Check license
            if (LicenseHelper.CheckFeature(settings.CurrentUrl, FeatureEnum.WebFarms))
            {
                // Initialize import action
                ImportProvider.InitAction(settings);

                // Runs only when the WebFarms feature is licensed. Web farm servers get no site
                // ID, unlike staging servers.
                DataSet ds = GetDataSetFromXml(settings, "webfarmservers.xml.export", "webfarmservers");
                if (ds != null)
                {
                    ImportProvider.UpdateLog(settings, "Importing web farm servers", false);

                    foreach (DataRow webFarmRow in ds.Tables[0].Rows)
                    {
                        // Cancel import
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        // The name is lower-cased before use, so both the selection test and the
                        // existing-server lookup use the lower-case form. SelectedWebFarmServers
                        // entries match only if they are stored in lower case as well.
                        string webFarmName = webFarmRow["ServerName"].ToString().ToLower();

                        try
                        {
                            // Array.IndexOf uses an exact comparison. A null selection list means
                            // no server is selected by name, so only IsWebTemplate or OverwriteAll
                            // can then let a row through.
                            bool selected = (settings.SelectedWebFarmServers != null) && (Array.IndexOf(settings.SelectedWebFarmServers, webFarmName) != -1);

                            // The lookup is done before the import test; its result decides
                            // between updating an existing server and creating a new one.
                            WebFarmServerInfo webFarmServerInfo = WebFarmServerInfoProvider.GetWebFarmServerInfo(webFarmName);

                            // Import only when is a website template or is selected or overwrite all
                            if (settings.IsWebTemplate || selected || settings.OverwriteAll)
                            {
                                // Update an existing one
                                if (webFarmServerInfo != null)
                                {
                                    // Overwrite only when allowed
                                    if (settings.OverwriteAllowed)
                                    {
                                        // Overwriting keeps the existing ServerID, so the stored
                                        // server takes the package values.
                                        WebFarmServerInfo modifiedWebFarmServerInfo = new WebFarmServerInfo(webFarmRow);
                                        modifiedWebFarmServerInfo.ServerID = webFarmServerInfo.ServerID;
                                        WebFarmServerInfoProvider.SetWebFarmServerInfo(modifiedWebFarmServerInfo);
                                    }
                                }
                                else
                                // Create new WebFarmServerInfo
                                {
                                    // For example, with IsWebTemplate and OverwriteAll false and
                                    // the server selected, a server that does not exist yet is
                                    // created here whether or not OverwriteAllowed is set.
                                    WebFarmServerInfo modifiedWebFarmServerInfo = new WebFarmServerInfo(webFarmRow);
                                    modifiedWebFarmServerInfo.ServerID = 0;
                                    WebFarmServerInfoProvider.SetWebFarmServerInfo(modifiedWebFarmServerInfo);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ImportProvider.ExceptionAction(settings);
                            ImportProvider.UpdateErrorLog(settings, "Importing web farm server '" + webFarmName + "'", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }

                // Close action
                ImportProvider.EndAction(settings);
            }
        }

        #endregion


        #region "Forums"

        /// <summary>
        /// Imports forum groups, forums, posts, forum-role links and forum subscriptions, in that
        /// order. Each step remaps references through the maps filled by the steps before it, and
        /// through the class-level user, role and document maps. Nothing is done unless the Forums
        /// feature is licensed for settings.CurrentUrl.
        /// </summary>
        public static void SetForums(SiteImportSettings settings)
        {
            // Cancel import
            if (settings.CancelImport)
            {
                return;
            }

            // Check license
            if (LicenseHelper.CheckFeature(settings.CurrentUrl, FeatureEnum.Forums))
            {
                // Initialize import action
                InitAction(settings);

                // Old group ID to new group ID; the forum step reads it.
                Hashtable groupHashTable = new Hashtable();
                // Old forum ID to new forum ID; the post, role and subscription steps read it.
                Hashtable forumHashTable = new Hashtable();
                // Old post ID to new post ID. The post step fills it and reads it back for parent
                // links, and the subscription step reads it too.
                Hashtable postHashTable = new Hashtable();

                // Forums - Groups

                DataSet ds = GetDataSetFromXml(settings, "forums.xml.export", "forumgroups");
                if (ds != null)
                {
                    UpdateLog(settings, "Importing forums' groups", false);

                    foreach (DataRow groupRow in ds.Tables[0].Rows)
                    {
                        // Cancel import
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        string groupName = groupRow["GroupName"].ToString();

                        try
                        {
                            // Each group is created as a new record on the target site.
                            ForumGroupInfo newGroup = new ForumGroupInfo(groupRow);
                            newGroup.GroupID = 0;
                            newGroup.GroupSiteID = settings.NewSiteId;

                            // Insert new group to db
                            ForumGroupInfoProvider.SetForumGroupInfo(newGroup);

                            // Add to hash table
                            groupHashTable[Convert.ToInt32(groupRow["GroupID"])] = newGroup.GroupID;
                        }
                        catch (Exception ex)
                        {
                            ExceptionAction(settings);
                            UpdateErrorLog(settings, "Importing forum group '" + groupName + "'", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }

                // Forums - Forums

                ds = GetDataSetFromXml(settings, "forums.xml.export", "forumforums");
                if (ds != null)
                {
                    UpdateLog(settings, "Importing forums", false);

                    foreach (DataRow forumRow in ds.Tables[0].Rows)
                    {
                        // Cancel import
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        // The forum name is used as the label in the error log.
                        string forumName = forumRow["ForumName"].ToString();

                        try
                        {
                            // Get document id
                            int documentId = 0;
                            // A forum attached to a document has its document reference remapped
                            // through documentsHashTable. A reference of 0 stays 0, and a document
                            // that is not in that map also gives 0.
                            int oldDocumentId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(forumRow, "ForumDocumentID"), 0);
                            if (oldDocumentId != 0)
                            {
                                documentId = Convert.ToInt32(documentsHashTable[Convert.ToInt32(oldDocumentId)]);
                            }

                            ForumInfo forumInfo = new ForumInfo(forumRow);
                            forumInfo.ForumID = 0;
                            forumInfo.ForumDocumentID = documentId;
                            // The group is remapped with Convert.ToInt32; a group that was not
                            // imported gives ForumGroupID 0.
                            forumInfo.ForumGroupID = Convert.ToInt32(groupHashTable[Convert.ToInt32(forumRow["ForumGroupID"])]);

                            // Insert new forum to db
                            ForumInfoProvider.SetForumInfo(forumInfo);

                            // Add to hash table
                            forumHashTable[Convert.ToInt32(forumRow["ForumID"])] = forumInfo.ForumID;
                        }
                        catch (Exception ex)
                        {
                            ExceptionAction(settings);
                            UpdateErrorLog(settings, "Importing forum '" + forumName + "'", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }

                // Forums - Forum posts

                ds = GetDataSetFromXml(settings, "forums.xml.export", "forumposts");
                if (ds != null)
                {
                    UpdateLog(settings, "Importing forums' posts", false);

                    // These locals are declared once and reused across rows. The user IDs are
                    // reset at the top of each iteration, so a previous post's IDs never carry
                    // over to the next one.
                    int newApprovalUserId = 0;
                    int oldApprovalUserId = 0;
                    int newUserId = 0;
                    int oldUserId = 0;
                    int oldParentPostId = 0;
                    // Top-level posts have PostParentID 0. Mapping 0 to 0 keeps them at the top
                    // level after their parent reference is remapped.
                    postHashTable[0] = 0; // Add root id

                    // Rows are visited in ascending PostLevel order. A post whose parent has a
                    // lower level therefore finds the parent's new ID already in postHashTable.
                    // For example, a reply to post 7, read after post 7 was saved as 31, gets
                    // PostParentID 31.
                    ds.Tables[0].DefaultView.Sort = "PostLevel ASC";
                    DataView dv = ds.Tables[0].DefaultView;

                    foreach (DataRowView postRowView in dv)
                    {
                        // The sorted view supplies the order, but the info constructor and the
                        // column reads need the underlying DataRow.
                        DataRow postRow = postRowView.Row;

                        // Cancel import
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        // PostIDPath is used as the post's label in the error log.
                        string postName = postRow["PostIDPath"].ToString();

                        try
                        {
                            newApprovalUserId = 0;
                            newUserId = 0;

                            // Get user id
                            oldApprovalUserId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(postRow, "PostApprovedByUserID"), 0);
                            oldParentPostId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(postRow, "PostParentID"), 0);

                            // Get user
                            if (oldApprovalUserId != 0)
                            {
                                // The approving user is remapped through GetNewUserId, while the
                                // author below is looked up directly in usersHashTable.
                                newApprovalUserId = GetNewUserId(oldApprovalUserId);
                            }

                            // Get user id
                            oldUserId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(postRow, "PostUserID"), 0);
                            if (oldUserId != 0)
                            {
                                // An author who is not in usersHashTable gives 0.
                                newUserId = Convert.ToInt32(usersHashTable[Convert.ToInt32(oldUserId)]);
                            }

                            ForumPostInfo forumPostInfo = new ForumPostInfo(postRow);
                            forumPostInfo.PostId = 0;
                            forumPostInfo.PostApprovedByUserID = newApprovalUserId;
                            forumPostInfo.PostUserID = newUserId;
                            forumPostInfo.PostForumID = Convert.ToInt32(forumHashTable[Convert.ToInt32(postRow["PostForumID"])]);
                            // A parent that is not yet in postHashTable gives 0, so such a post is
                            // saved as a top-level post.
                            forumPostInfo.PostParentID = Convert.ToInt32(postHashTable[oldParentPostId]);

                            // Insert new forum post to db
                            ForumPostInfoProvider.SetForumPostInfo(forumPostInfo);

                            // Add to hash table
                            postHashTable[Convert.ToInt32(postRow["PostId"])] = forumPostInfo.PostId;
                        }
                        catch (Exception ex)
                        {
                            ExceptionAction(settings);
                            UpdateErrorLog(settings, "Importing forum post with postIDPath '" + postName + "'", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }

                // Forums - Roles

                ds = GetDataSetFromXml(settings, "forums.xml.export", "forumroles");
                if (ds != null)
                {
                    UpdateLog(settings, "Importing forums' roles", false);

                    // These IDs are overwritten for each row before use, so no value carries over
                    // between rows.
                    int newRoleId = 0;
                    int oldRoleId = 0;
                    int newForumId = 0;
                    int oldForumId = 0;

                    foreach (DataRow roleRow in ds.Tables[0].Rows)
                    {
                        // Cancel import
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        // These lookups sit outside the try block, so an exception thrown by them
                        // skips ExceptionAction and the error log.
                        oldRoleId = Convert.ToInt32(roleRow["RoleID"]);
                        oldForumId = Convert.ToInt32(roleRow["ForumID"]);
                        newRoleId = Convert.ToInt32(rolesHashTable[oldRoleId]);
                        newForumId = Convert.ToInt32(forumHashTable[oldForumId]);

                        // A link is added only when both the role and the forum map to nonzero
                        // IDs. For example, role 4 missing from rolesHashTable gives 0, and the
                        // link is skipped without a log entry.
                        if ((newForumId != 0) && (newRoleId != 0))
                        {
                            try
                            {
                                ForumInfoProvider.AddRoleToForum(newRoleId, newForumId);
                            }
                            catch (Exception ex)
                            {
                                ExceptionAction(settings);
                                UpdateErrorLog(settings, "Importing forum and role relation", ex.Message, ex.StackTrace);

                                throw new Exception(ex.Message, ex);
                            }
                        }
                    }
                }

                // Forums - Subscriptions

                ds = GetDataSetFromXml(settings, "forumsubscriptions.xml.export", "forumsubscriptions");
                // Subscriptions come from a separate file and need the forum, post and user maps.
                if (ds != null)
                {
                    UpdateLog(settings, "Importing forums' subscriptions", false);

                    // These locals are reused across rows; the post and user IDs are reset at the
                    // start of each row.
                    int newPostId = 0;
                    int oldPostId = 0;
                    int newUserId = 0;
                    int oldUserId = 0;

                    foreach (DataRow subscriptionRow in ds.Tables[0].Rows)
                    {
                        // Cancel import
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        try
                        {
                            newPostId = 0;
                            newUserId = 0;

                            // A post ID of 0 leaves newPostId at 0. A nonzero post ID that is not
                            // in postHashTable also gives 0.
                            oldPostId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(subscriptionRow, "SubscriptionPostID"), 0);
                            if (oldPostId != 0)
                            {
                                newPostId = Convert.ToInt32(postHashTable[Convert.ToInt32(oldPostId)]);
                            }

                            // Get user id
                            oldUserId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(subscriptionRow, "SubscriptionUserID"), 0);
                            if (oldUserId != 0)
                            {
                                // A subscriber who is not in usersHashTable gives
                                // SubscriptionUserID 0.
                                newUserId = Convert.ToInt32(usersHashTable[Convert.ToInt32(oldUserId)]);
                            }

                            ForumSubscriptionInfo subscriptionInfo = new ForumSubscriptionInfo(subscriptionRow);
                            subscriptionInfo.SubscriptionID = 0;
                            // The forum is remapped directly; an unmapped forum gives 0.
                            subscriptionInfo.SubscriptionForumID = Convert.ToInt32(forumHashTable[Convert.ToInt32(subscriptionRow["SubscriptionForumID"])]);
                            subscriptionInfo.SubscriptionPostID = newPostId;
                            subscriptionInfo.SubscriptionUserID = newUserId;

                            // Insert new forum subscription to db
                            ForumSubscriptionInfoProvider.SetForumSubscriptionInfo(subscriptionInfo);
                        }
                        catch (Exception ex)
                        {
                            ExceptionAction(settings);
                            UpdateErrorLog(settings, "Forum subscriptions", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }

                // Forces a full garbage collection of the process after all forum steps and before
                // the action is closed.
                GC.Collect();

                // Close action
                ImportProvider.EndAction(settings);
            }
        }

        #endregion


        #region "Countries"

        /// <summary>
        /// Sets countries in database.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetCountries(SiteImportSettings settings)
        {
            // Cancel import
            if (settings.CancelImport)
            {
                // Countries have no license check; selection and the overwrite flags decide what
                // is written.
                return;
            }

            // Initialize import action
            InitAction(settings);

            // Holds the package IDs of countries whose existing record was overwritten. The state
            // step uses it to decide which existing states may be overwritten.
            ArrayList savedCountries = new ArrayList();

            // Countries

            DataSet ds = GetDataSetFromXml(settings, "countries.xml.export", "countries");
            if (ds != null)
            {
                UpdateLog(settings, "Importing countries", false);

                foreach (DataRow countryRow in ds.Tables[0].Rows)
                {
                    // Cancel import
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The lower-cased name is used for the selection test, the existing-country
                    // lookup and the error label.
                    string countryName = countryRow["CountryName"].ToString().ToLower();

                    try
                    {
                        int newCountryId = 0;
                        // A null SelectedCountries means no country is selected by name.
                        bool selected = (settings.SelectedCountries != null) && (Array.IndexOf(settings.SelectedCountries, countryName) != -1);

                        CountryInfo updateCountryInfo = null;

                        // An existing country with the same name supplies the target ID even when
                        // this row is not imported, so the state step can still point at that
                        // country.
                        updateCountryInfo = CountryInfoProvider.GetCountryInfo(countryName);
                        if (updateCountryInfo != null)
                        {
                            // For example, package country 10 that already exists as 3 but is not
                            // selected, with IsWebTemplate and OverwriteAll false, still maps 10
                            // to 3. A missing, unselected country maps to 0.
                            newCountryId = updateCountryInfo.CountryID;
                        }

                        // Import only when is a website template or is selected or overwrite all
                        if (settings.IsWebTemplate || selected || settings.OverwriteAll)
                        {
                            // Update the existing one
                            if (updateCountryInfo != null)
                            {
                                // An existing country is overwritten only when OverwriteAllowed is
                                // set, and only then is its package ID added to savedCountries.
                                if (settings.OverwriteAllowed)
                                {
                                    CountryInfo modifiedCountryInfo = new CountryInfo(countryRow);
                                    modifiedCountryInfo.CountryID = updateCountryInfo.CountryID;

                                    CountryInfoProvider.SetCountryInfo(modifiedCountryInfo);
                                    // The package ID, not the target ID, is stored, because state
                                    // rows refer to countries by package ID.
                                    savedCountries.Add(Convert.ToInt32(countryRow["CountryID"]));
                                }
                            }
                            else
                            // Create new country
                            {
                                // A country not found by name is created with ID 0 whenever the
                                // import test above passed, whatever OverwriteAllowed is.
                                CountryInfo modifiedCountryInfo = new CountryInfo(countryRow);
                                modifiedCountryInfo.CountryID = 0;

                                CountryInfoProvider.SetCountryInfo(modifiedCountryInfo);

                                // A new country takes the ID assigned on save. It is not added to
                                // savedCountries, which is consulted only for states that already
                                // exist.
                                newCountryId = modifiedCountryInfo.CountryID;
                            }
                        }

                        // Add into hashtable
                        countryHashTable[Convert.ToInt32(countryRow["CountryID"])] = newCountryId;
                    }
                    catch (Exception ex)
                    {
                        ImportProvider.ExceptionAction(settings);
                        ImportProvider.UpdateErrorLog(settings, "Importing country '" + countryName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // States

            ds = GetDataSetFromXml(settings, "countries.xml.export", "states");
            // States read countryHashTable, so they must follow the country step in this method.
            if (ds != null)
            {
                UpdateLog(settings, "Importing states", false);

                foreach (DataRow stateRow in ds.Tables[0].Rows)
                {
                    // Cancel import
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The state name is passed to GetStateInfo as read, without the lower-casing
                    // used for countries. States have no selection filter.
                    string stateName = stateRow["StateName"].ToString();
                    // Reset for each row, so a state whose lookup and creation both fail cannot
                    // inherit another state's ID.
                    int newStateId = 0;

                    try
                    {
                        StateInfo updateStateInfo = null;

                        updateStateInfo = StateInfoProvider.GetStateInfo(stateName);
                        if (updateStateInfo != null)
                        {
                            // An existing state keeps its current ID in stateHashTable, whether or
                            // not it is overwritten.
                            newStateId = updateStateInfo.StateID;

                            // Update the existing one
                            if (settings.OverwriteAllowed)
                            {
                                // An existing state is overwritten only when OverwriteAllowed is
                                // set and its package country was itself overwritten above.
                                int oldCountryId = Convert.ToInt32(stateRow["CountryID"]);
                                if (savedCountries.Contains(oldCountryId))
                                {
                                    // For example, a state row with CountryID 10, where country 10
                                    // was overwritten as 3, is updated in place and given
                                    // CountryID 3.
                                    StateInfo modifiedStateInfo = new StateInfo(stateRow);
                                    modifiedStateInfo.StateID = updateStateInfo.StateID;
                                    modifiedStateInfo.CountryID = Convert.ToInt32(countryHashTable[oldCountryId]);

                                    StateInfoProvider.SetStateInfo(modifiedStateInfo);
                                }
                            }
                        }
                        else
                        {
                            // A state not found by name is always created. A country that is not
                            // in countryHashTable gives CountryID 0 through
                            // ValidationHelper.GetInteger.
                            StateInfo modifiedStateInfo = new StateInfo(stateRow);
                            modifiedStateInfo.StateID = 0;
                            modifiedStateInfo.CountryID = ValidationHelper.GetInteger(countryHashTable[Convert.ToInt32(stateRow["CountryID"])], 0);

                            StateInfoProvider.SetStateInfo(modifiedStateInfo);

                            // The ID read back after saving is recorded under the package StateID.
                            newStateId = modifiedStateInfo.StateID;
                        }

                        // Add into hashtable
                        stateHashTable[Convert.ToInt32(stateRow["StateID"])] = newStateId;
                    }
                    catch (Exception ex)
                    {
                        ImportProvider.ExceptionAction(settings);
                        ImportProvider.UpdateErrorLog(settings, "Importing state '" + stateName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Close action
            ImportProvider.EndAction(settings);
        }

        #endregion


        #region "Ecommerce manufacturers"

        /// <summary>
        /// Sets ecommerce manufacturers in database.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetCOMManufacturers(SiteImportSettings settings)
        {
            // Cancel import
            if (settings.CancelImport)
            {
                // Manufacturers follow the same select-or-overwrite rules as countries, but
                // without a saved list, because nothing here depends on them.
                return;
            }

            // Initialize import action
            InitAction(settings);

            // The export file sits in a COM subfolder of the package; the backslash is escaped in
            // the C# string.
            DataSet ds = GetDataSetFromXml(settings, "COM\\manufacturers.xml.export", "manufacturers");
            if (ds != null)
            {
                UpdateLog(settings, "Importing COM manufacturers", false);

                foreach (DataRow manufacturerRow in ds.Tables[0].Rows)
                {
                    // Cancel import
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The lower-cased display name is the value passed to GetManufacturerInfo and
                    // matched against SelectedManufacturers, and it is also the error label.
                    string manufacturerName = manufacturerRow["ManufacturerDisplayName"].ToString().ToLower();

                    try
                    {
                        int newManufacturerId = 0;
                        // A null SelectedManufacturers means no manufacturer is selected by name.
                        bool selected = (settings.SelectedManufacturers != null) && (Array.IndexOf(settings.SelectedManufacturers, manufacturerName) != -1);

                        ManufacturerInfo updateManufacturerInfo = ManufacturerInfoProvider.GetManufacturerInfo(manufacturerName);
                        if (updateManufacturerInfo != null)
                        {
                            // An existing manufacturer supplies its ID to the map even when this
                            // row is not imported. For example, package manufacturer 6 that exists
                            // as 2 maps 6 to 2.
                            newManufacturerId = updateManufacturerInfo.ManufacturerID;
                        }

                        // Import only when is a website template or is selected or overwrite all
                        if (settings.IsWebTemplate || selected || settings.OverwriteAll)
                        {
                            // Update the existing one
                            if (updateManufacturerInfo != null)
                            {
                                // An existing manufacturer is replaced only when OverwriteAllowed
                                // is set; it keeps its stored ManufacturerID.
                                if (settings.OverwriteAllowed)
                                {
                                    ManufacturerInfo modifiedmanufacturerInfo = new ManufacturerInfo(manufacturerRow);
                                    modifiedmanufacturerInfo.ManufacturerID = updateManufacturerInfo.ManufacturerID;

                                    ManufacturerInfoProvider.SetManufacturerInfo(modifiedmanufacturerInfo);
                                }
                            }
                            else
                            // Create new manufacturer
                            {
                                // A new manufacturer is created with ID 0 whenever the import test
                                // passed.
                                ManufacturerInfo modifiedmanufacturerInfo = new ManufacturerInfo(manufacturerRow);
                                modifiedmanufacturerInfo.ManufacturerID = 0;

                                ManufacturerInfoProvider.SetManufacturerInfo(modifiedmanufacturerInfo);

                                // The ID read back after saving becomes the mapped value. A row
                                // that is missing and not imported maps to 0.
                                newManufacturerId = modifiedmanufacturerInfo.ManufacturerID;
                            }
                        }

                        // Add into hashtable
                        comManufacturersHashTable[Convert.ToInt32(manufacturerRow["ManufacturerID"])] = newManufacturerId;
                    }
                    catch (Exception ex)
                    {
                        ImportProvider.ExceptionAction(settings);
                        ImportProvider.UpdateErrorLog(settings, "Importing manufacturer '" + manufacturerName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Close action
            ImportProvider.EndAction(settings);
        }

        #endregion


        #region "Ecommerce suppliers"

        /// <summary>
        /// Sets ecommerce suppliers in database.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetCOMSuppliers(SiteImportSettings settings)
        {
            // Cancel import
            if (settings.CancelImport)
            {
                return;
            }

            // Initialize import action
            InitAction(settings);

            // Suppliers follow the same rules as manufacturers, reading a separate file in the COM
            // subfolder.
            DataSet ds = GetDataSetFromXml(settings, "COM\\suppliers.xml.export", "suppliers");
            if (ds != null)
            {
                UpdateLog(settings, "Importing COM suppliers", false);

                foreach (DataRow supplierRow in ds.Tables[0].Rows)
                {
                    // Cancel import
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The lower-cased display name is the value passed to GetSupplierInfo and
                    // matched against SelectedSuppliers.
                    string supplierName = supplierRow["SupplierDisplayName"].ToString().ToLower();

                    try
                    {
                        int newSupplierId = 0;
                        // A null SelectedSuppliers means no supplier is selected by name.
                        bool selected = (settings.SelectedSuppliers != null) && (Array.IndexOf(settings.SelectedSuppliers, supplierName) != -1);

                        SupplierInfo updateSupplierInfo = SupplierInfoProvider.GetSupplierInfo(supplierName);
                        if (updateSupplierInfo != null)
                        {
                            // An existing supplier's ID is mapped even when the row is not
                            // imported.
                            newSupplierId = updateSupplierInfo.SupplierID;
                        }

                        // Import only when is a website template or is selected or overwrite all
                        if (settings.IsWebTemplate || selected || settings.OverwriteAll)
                        {
                            // Update the existing one
                            if (updateSupplierInfo != null)
                            {
                                // An existing supplier is replaced only when OverwriteAllowed is
                                // set; it keeps its stored SupplierID.
                                if (settings.OverwriteAllowed)
                                {
                                    SupplierInfo modifiedsupplierInfo = new SupplierInfo(supplierRow);
                                    modifiedsupplierInfo.SupplierID = updateSupplierInfo.SupplierID;

                                    SupplierInfoProvider.SetSupplierInfo(modifiedsupplierInfo);
                                }
                            }
                            else
                            // Create new supplier
                            {
                                // A supplier not found by display name is created with ID 0
                                // whenever the import test passed.
                                SupplierInfo modifiedsupplierInfo = new SupplierInfo(supplierRow);
                                modifiedsupplierInfo.SupplierID = 0;

                                SupplierInfoProvider.SetSupplierInfo(modifiedsupplierInfo);

                                // The ID read back after saving is mapped under the package
                                // SupplierID. For example, package supplier 4 saved as 15 gives
                                // comSuppliersHashTable[4] = 15.
                                newSupplierId = modifiedsupplierInfo.SupplierID;
                            }
                        }

                        // Add into hashtable
                        comSuppliersHashTable[Convert.ToInt32(supplierRow["SupplierID"])] = newSupplierId;
                    }
                    catch (Exception ex)
                    {
                        ImportProvider.ExceptionAction(settings);
                        ImportProvider.UpdateErrorLog(settings, "Importing supplier '" + supplierName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Close action
            ImportProvider.EndAction(settings);
        }

        #endregion
    }
}
