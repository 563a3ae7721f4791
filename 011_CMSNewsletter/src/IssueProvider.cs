using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.EmailEngine;
using CMS.Synchronization;
using CMS.WebAnalytics;
using CMS.Scheduler;
using CMS.SiteProvider;
using CMS.IO;

namespace CMS.Newsletter
{
    /// <summary>
    /// Issue provider
    /// </summary>
    public class IssueProvider : AbstractInfoProvider<Issue, IssueProvider>
    {
        #region "Variables"

        /// <summary>
        /// Enables CSS inclusion via link element. Default value is set to "false", which uses inlined CSS.
        /// </summary>
        private static bool mUseLinkedCSS = false;

        #endregion

        
        #region "Properties"

        /// <summary>
        /// Enables CSS inclusion via link element. Default value is set to "false", which uses inlined CSS.
        /// </summary>
        public static bool UseLinkedCSS
        {
            get
            {
                return IssueProvider.mUseLinkedCSS;
            }
            // The flag is static, so a change applies to every header built afterwards in the
            // application domain, for all sites.
            set
            {
                IssueProvider.mUseLinkedCSS = value;
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public IssueProvider()
            : base(true, false, false, LoadHashtableEnum.None)
        {
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Returns Issue with specified ID.
        /// </summary>
        /// <param name="issueId">Issue ID</param>        
        public static Issue GetIssue(int issueId)
        {
            return ProviderObject.GetIssueInternal(issueId);
        }


        /// <summary>
        /// Returns newsletter issue with specified issue GUID and site ID
        /// </summary>
        /// <param name="issueGuid">Issue GUID</param>
        /// <param name="siteId">Id of site for which the newsletter issue should be returned</param>        
        public static Issue GetIssue(Guid issueGuid, int siteId)
        {
            return ProviderObject.GetIssueInternal(issueGuid, siteId);
        }


        /// <summary>
        /// Returns all issues in DataSet structure.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by column name</param>
        public static InfoDataSet<Issue> GetIssues(string where, string orderBy)
        {
            return GetIssues(where, orderBy, 0, null);
        }


        /// <summary>
        /// Returns all issues in DataSet structure.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by column name</param>
        /// <param name="topN">Total records</param>
        /// <param name="columns">Columns to select</param>
        public static InfoDataSet<Issue> GetIssues(string where, string orderBy, int topN, string columns)
        {
            return ProviderObject.GetIssuesInternal(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Sets (updates or inserts) specified issue.
        /// </summary>
        /// <param name="issue">Issue to set</param>
        public static void SetIssue(Issue issue)
        {
            ProviderObject.SetIssueInternal(issue);
        }


        /// <summary>
        /// Deletes specified issue.
        /// </summary>
        /// <param name="issueObj">Issue object to delete</param>
        public static void DeleteIssue(Issue issueObj)
        {
            ProviderObject.DeleteIssueInternal(issueObj);
        }


        /// <summary>
        /// Deletes specified issue.
        /// </summary>
        /// <param name="issueId">Issue ID to delete.</param>
        public static void DeleteIssue(int issueId)
        {
            // A missing issue is passed on as null to DeleteIssue.
            Issue issueObj = IssueProvider.GetIssue(issueId);
            DeleteIssue(issueObj);
        }


        /// <summary>
        /// Adds specified number of sent emails to issue. A given number will be added to the current value.
        /// </summary>
        /// <param name="issueId">Issue ID</param>
        /// <param name="emails">Number of sent emails to add</param>
        /// <param name="mailoutTime">Enables to get or set the date and time when the mailout process for the current issue started.</param>
        public static void AddSentEmails(int issueId, int emails, DateTime mailoutTime)
        {
            ProviderObject.AddSentEmailsInternal(issueId, emails, mailoutTime);
        }


        /// <summary>
        /// Sends subscription or unsubscription confirmation email.
        /// </summary>
        /// <param name="isSubscriptionEmail">Determines if the email should be sent as a confirmation of subscription or unsubscription.</param>
        /// <param name="subscriberId">Subscriber ID</param>
        /// <param name="newsletterId">Newsletter ID</param>
        public static void SendConfirmationEmail(bool isSubscriptionEmail, int subscriberId, int newsletterId)
        {
            // False for opt-in makes the subscription flag decide between the subscription and
            // unsubscription templates.
            SendConfirmation(subscriberId, newsletterId, false, isSubscriptionEmail);
        }


        /// <summary>
        /// Sends double opt-in activation email.
        /// </summary>
        /// <param name="subscriberId">Subscriber ID</param>
        /// <param name="newsletterId">Newsletter ID</param>
        public static void SendDoubleOptInEmail(int subscriberId, int newsletterId)
        {
            // With opt-in true, the subscription flag is never read, so false here has no effect
            // on the template chosen.
            SendConfirmation(subscriberId, newsletterId, true, false);
        }


        /// <summary>
        /// Send issue as soon as possible.
        /// </summary>
        /// <param name="issueID">Issue ID</param>
        public static void SendIssue(int issueID)
        {
            // Scheduling at the local current time makes the task due at once, so SendIssue(int,
            // DateTime) flags the scheduler to run immediately.
            SendIssue(issueID, DateTime.Now);
        }


        /// <summary>
        /// Send issue either immediately or queue email for later
        /// </summary>
        /// <param name="issueID">Issue ID</param>
        /// <param name="when">Sending time</param>
        public static void SendIssue(int issueID, DateTime when)
        {
            // A non-positive ID, a missing issue or a missing newsletter ends the call silently,
            // with nothing scheduled.
            if (issueID <= 0)
            {
                return;
            }

            Issue issue = GetIssue(issueID);
            if (issue == null)
            {
                return;
            }

            Newsletter news = NewsletterProvider.GetNewsletter(issue.IssueNewsletterID);
            if (news == null)
            {
                return;
            }

            TaskInfo task = CreateMailoutTask(issue, news, when);
            // A run time at or before now makes the scheduler run at once instead of waiting for
            // its next tick. The flag is set before the task is saved.
            if (task.TaskNextRunTime <= DateTime.Now)
            {
                SchedulingTimer.RunSchedulerImmediately = true;
            }

            TaskInfoProvider.SetTaskInfo(task);

            // The issue keeps the requested send time, not the task's computed run time. It is
            // saved only after the task has been stored.
            issue.IssueMailoutTime = when;
            SetIssue(issue);
        }


        /// <summary>
        /// Sends issue to tested recipients.
        /// </summary>
        /// <param name="issueID">Issue ID</param>
        /// <param name="recipients">Email addresses to which should be issue sent</param>
        public static void SendIssue(int issueID, string recipients)
        {
            // Empty recipients or a non-positive ID return silently, and so does a missing issue.
            // A missing newsletter or site throws instead.
            if (string.IsNullOrEmpty(recipients) || (issueID <= 0))
            {
                return;
            }

            Issue issue = GetIssue(issueID);
            if (issue != null)
            {
                // Get the newsletter and site name
                Newsletter news = NewsletterProvider.GetNewsletter(issue.IssueNewsletterID);
                if (news == null)
                {
                    throw new Exception("[IssueProvider.SendIssue]: Newsletter not found.");
                }

                SiteInfo si = SiteInfoProvider.GetSiteInfo(news.NewsletterSiteID);
                if (si == null)
                {
                    throw new Exception("[IssueProvider.SendIssue]: Newsletter site not found.");
                }

                // Get the preferred culture from site
                string culture = CultureHelper.GetDefaultCulture(si.SiteName);
                new ThreadIssueEmailSender(recipients, culture, si.SiteName, news, issue);
            }
        }


        /// <summary>
        /// Gets the e-mail body content for the given issue, template and subscriber, all other information is obtained from database by the given objects' IDs
        /// </summary>
        /// <param name="issue">Issue</param>
        /// <param name="newsletter">Newsletter</param>
        /// <param name="template">Email template</param>
        /// <param name="subscriber">Subscriber</param>
        /// <param name="previewOnly">Preview only</param>
        /// <param name="siteName">Site name</param>
        /// <param name="domain">Domain name </param>
        /// <param name="appPath">Application path</param>
        /// <param name="webFullUrl">Web application's full URL</param>
        public static string GetEmailBody(Issue issue, Newsletter newsletter, EmailTemplate template, Subscriber subscriber,
            bool previewOnly, string siteName, string domain, string appPath, string webFullUrl)
        {
            return GetEmailBody(issue, newsletter, null, template, subscriber, previewOnly, siteName, domain, appPath, webFullUrl);
        }


        /// <summary>
        /// Gets the email body for the specified issue, template and subscriber, all other information needed is is obtained from DB
        /// </summary>
        /// <param name="issue">Issue</param>
        /// <param name="newsletter">Newsletter</param>
        /// <param name="subscription">Subscription</param>
        /// <param name="template">Email template</param>
        /// <param name="subscriber">Subscriber</param>
        /// <param name="previewOnly">Preview only</param>
        /// <param name="siteName">Newsletter site codename</param>
        /// <param name="domain">Domain</param>
        /// <param name="appPath">Application path</param>
        /// <param name="webFullUrl">Web application's full URL</param>
        public static string GetEmailBody(Issue issue, Newsletter newsletter, SubscriberNewsletterInfo subscription, EmailTemplate template, Subscriber subscriber,
           bool previewOnly, string siteName, string domain, string appPath, string webFullUrl)
        {
            if (issue == null)
            {
                return string.Empty;
            }

            // A null newsletter or template is looked up from the issue's own IDs. A caller can
            // pass null for either and still get the body for the issue's settings.
            newsletter = newsletter ?? NewsletterProvider.GetNewsletter(issue.IssueNewsletterID);
            template = template ?? EmailTemplateProvider.GetEmailTemplate(issue.IssueTemplateID);

            string body = GetEmailBody(issue, template);
            IssueHelper helper = new IssueHelper();
            // Dynamic field macros are resolved only when the fields load. Otherwise the body is
            // returned with those macros still in it.
            if (helper.LoadDynamicFields(subscriber, newsletter, subscription, issue, previewOnly, siteName, domain, null, appPath))
            {
                body = helper.ResolveDynamicFieldMacros(body);
            }

            // Links are made absolute after macro resolution, so links produced by dynamic fields
            // are converted too.
            return LinkConverter.ConvertToAbsolute(body, IssueHelper.GetBaseUrl(newsletter, domain, appPath, webFullUrl));
        }


        /// <summary>
        /// Removes the subscription
        /// </summary>
        /// <param name="issueId">Issue ID</param>
        public static void Unsubscribe(int issueId)
        {
            ProviderObject.UnsubscribeInternal(issueId);
        }


        /// <summary>
        /// Clears the hashtables.
        /// </summary>
        /// <param name="issueId">Issue ID</param>
        public static void InvalidateIssue(int issueId)
        {
            // Only the by-ID cache entry is removed, and only when the ID is positive and the
            // cache exists.
            if ((issueId > 0) && (ProviderObject.infos != null) && (ProviderObject.infos.ById != null))
            {
                if (ProviderObject.infos.ById.ContainsKey(issueId))
                {
                    ProviderObject.infos.ById.Delete(issueId);
                }
            }
        }

        #endregion


        #region "Private methods"

        /// <summary>
        /// Creates mailout scheduled task.
        /// </summary>
        private static TaskInfo CreateMailoutTask(Issue issue, Newsletter newsletter, DateTime when)
        {
            // Create interval structure
            TaskInterval interval = new TaskInterval();
            // A "once" period starting at the requested time gives the task a single run.
            interval.Period = "once";
            interval.StartTime = when;

            // Encode interval into string
            string encodedInterval = SchedulingHelper.EncodeInterval(interval);

            // Prepare task info
            TaskInfo task = new TaskInfo();
            task.TaskAssemblyName = "CMS.Newsletter";
            task.TaskClass = "CMS.Newsletter.QueueSender";
            // The task finds its issue by GUID, not by ID.
            task.TaskData = issue.IssueGUID.ToString();
            // Each part of the display name is limited to 80 characters, so the name stays bounded
            // whatever the newsletter name and subject lengths.
            task.TaskDisplayName = String.Format("Send newsletter '{0}': {1}", TextHelper.LimitLength(newsletter.NewsletterDisplayName, 80), TextHelper.LimitLength(issue.IssueSubject, 80));
            // The name combines the issue ID with the current time down to the second, as a
            // 14-digit suffix. Two mailouts of the same issue created within one second get the
            // same task name.
            task.TaskName = String.Format("Issue{0}_{1}", issue.IssueID, DateTime.Now.ToString("MMddyyyyHHmmss"));
            task.TaskEnabled = true;
            task.TaskInterval = encodedInterval;
            task.TaskSiteID = SiteInfoProvider.CurrentSiteID;
            // A one-off mailout task is removed after its single run.
            task.TaskDeleteAfterLastRun = true;
            task.TaskLastResult = String.Empty;

            // Calculate task next run time
            task.TaskNextRunTime = SchedulingHelper.GetNextTime(encodedInterval, DateTime.MinValue, DateTime.MinValue);

            return task;
        }


        /// <summary>
        /// Returns the template according to the parameters
        /// </summary>
        /// <param name="isOptIn">If true, email will contain a link enabling to the subscriber to activate his subscription</param>
        /// <param name="isSubscription">If true, an email template for subscription notification will be loaded</param>
        /// <param name="newsletter">Newsletter object</param>
        /// <param name="culture">Default culture of the site</param>
        private static EmailTemplate GetTemplate(bool isOptIn, bool isSubscription, Newsletter newsletter, string culture)
        {
            EmailTemplate template = null;

            string templateSubject = null;

            // get master template
            if (isOptIn)
            {
                // Opt-in is checked first, so isSubscription is ignored whenever isOptIn is true.
                templateSubject = ResHelper.GetAPIString("Newsletters.DoubleOptInConfirmation", culture, "Newsletter subscription activation");
                template = EmailTemplateProvider.GetEmailTemplate(newsletter.NewsletterOptInTemplateID);
            }
            else if (isSubscription)
            {
                templateSubject = ResHelper.GetAPIString("Newsletters.SubscriptionConfirmation", culture, "Subscription confirmation");
                template = EmailTemplateProvider.GetEmailTemplate(newsletter.NewsletterSubscriptionTemplateID);
            }
            else
            {
                templateSubject = ResHelper.GetAPIString("Newsletters.UnsubscriptionConfirmation", culture, "Unsubscription confirmation");
                template = EmailTemplateProvider.GetEmailTemplate(newsletter.NewsletterUnsubscriptionTemplateID);
            }

            // Set default template subject if it is empty
            if ((template != null) && string.IsNullOrEmpty(template.TemplateSubject))
            {
                // The default subject is set on a clone. The instance returned by the template
                // provider keeps its empty subject, and later callers see the same object as
                // before.
                EmailTemplate clone = template.Clone();
                clone.TemplateSubject = templateSubject;

                return clone;
            }

            return template;
        }


        /// <summary>
        /// Returns email template header with correctly setup stylesheet.
        /// </summary>
        /// <param name="template">Email template</param>
        private static string GetHeader(EmailTemplate template)
        {
            string header = template.TemplateHeader;
            // A stylesheet that holds only whitespace counts as empty, and the header is then
            // returned unchanged.
            string stylesheet = template.TemplateStylesheetText.Trim();

            // Insert stylesheet
            if (stylesheet != String.Empty)
            {
                // With linked CSS, the link points at the stylesheet URL built from the template
                // name, not at the stylesheet text read above. That text only decides whether
                // anything is inserted.
                stylesheet = UseLinkedCSS ? CSSHelper.GetCSSFileLink(EmailTemplateProvider.GetStylesheetUrl(template.TemplateName)) : CSSHelper.GetStyle(stylesheet);
                stylesheet += "<meta http-equiv=\"content-style-type\" content=\"text/css\" />\r\n \t\t        \t\t <meta http-equiv=\"content-script-type\" content=\"text/javascript\" />";
                // The replacement matches "</head>" exactly and case-sensitively, and hits every
                // occurrence. If a header has no such tag, the stylesheet is silently left out.
                header = header.Replace("</head>", stylesheet + "</head>");
            }

            return header;
        }


        /// <summary>
        /// Internal method for handling confirmation e-mails 
        /// </summary>
        /// <param name="subscriberId">Subscriber ID</param>
        /// <param name="newsletterId">Newsletter ID</param>
        /// <param name="isOptIn">If true, email will contain a link enabling to the subscriber to activate his subscription</param>
        /// <param name="isSubscription">If true, an email template for subscription notification will be loaded</param>
        private static void SendConfirmation(int subscriberId, int newsletterId, bool isOptIn, bool isSubscription)
        {
            // Get the newsletter and subscriber
            Newsletter newsletter = NewsletterProvider.GetNewsletter(newsletterId);
            Subscriber subscriber = SubscriberProvider.GetSubscriber(subscriberId);

            // Ensure objects and site for email
            if ((newsletter == null) || (subscriber == null))
            {
                // A missing newsletter or subscriber ends the call silently, while a missing site
                // or template below throws.
                return;
            }

            // Get subscription if opt-in email
            SubscriberNewsletterInfo subscription = null;
            // The subscription is loaded only for opt-in emails. Other confirmations resolve their
            // dynamic fields with a null subscription.
            if (isOptIn)
            {
                subscription = SubscriberNewsletterInfoProvider.GetSubscriberNewsletterInfo(subscriberId, newsletterId);
            }

            // Get the site name
            string siteName = SiteInfoProvider.GetSiteName(newsletter.NewsletterSiteID);
            if (string.IsNullOrEmpty(siteName))
            {
                throw new Exception("[IssueProvider.SendNewsletterEmail]: Newsletter site not found.");
            }

            // Get the preferred culture from site
            string culture = CultureHelper.GetDefaultCulture(siteName);

            EmailTemplate template = GetTemplate(isOptIn, isSubscription, newsletter, culture);

            // Ensure template
            if (template == null)
            {
                throw new Exception("[IssueProvider.SendNewsletterEmail]: Email template not found.");
            }

            SendConfirmation(subscriber, newsletter, subscription, template, siteName, culture);
        }


        /// <summary>
        /// Inserts issue HTML and text into the issue template
        /// </summary>
        /// <param name="issue">Issue</param>
        /// <param name="template">Issue email template</param>
        /// <returns>Email body HTML</returns>
        internal static string GetEmailBody(Issue issue, EmailTemplate template)
        {
            string body = null;
            if (template == null)
            {
                // Without a template, the raw issue text is the whole body, with no header, footer
                // or region macro resolution.
                body = issue.IssueText;
            }
            else
            {
                string header = GetHeader(template);

                body = template.TemplateBody;

                IssueHelper helper = new IssueHelper();

                // Load issue regions
                if (helper.LoadRegionsContents(issue.IssueText))
                {
                    // Resolve editable region macros
                    body = helper.ResolveEditableRegionMacros(body);
                }

                // Join header, body and footer
                body = header + body + template.TemplateFooter;
            }

            return body;
        }


        /// <summary>
        /// Sends confirmation concerning subscribe and unsubscribe request.
        /// </summary>
        /// <param name="subscriber">Subscriber</param> 
        /// <param name="newsletter">Newsletter</param>
        /// <param name="subscription">Subscription between newsletter and subscriber</param>
        /// <param name="template">Email template</param>
        /// <param name="siteName">Site name</param>
        /// <param name="culture">Default site culture</param>
        private static void SendConfirmation(Subscriber subscriber, Newsletter newsletter, SubscriberNewsletterInfo subscription, EmailTemplate template, string siteName, string culture)
        {
            EmailMessage message = new EmailMessage();
            message.EmailFormat = EmailFormatEnum.Html;
            // The sender is formatted as "Name <email>", and the plain sender address is passed
            // alongside it.
            message.From = EmailQueueManager.EnsureSenderLength(String.Format("{0} <{1}>", newsletter.NewsletterSenderName, newsletter.NewsletterSenderEmail), newsletter.NewsletterSenderEmail);

            // The base URL comes from the full application URL of the current request, with no
            // domain or application path given.
            string baseUrl = IssueHelper.GetBaseUrl(newsletter, null, null, URLHelper.GetFullApplicationUrl());

            // The body is assembled and its links made absolute once, before the loop. Links that
            // come out of the per-member macro resolution are therefore not converted, unlike in
            // the public GetEmailBody.
            string body = GetHeader(template) + template.TemplateBody + template.TemplateFooter;
            body = LinkConverter.ConvertToAbsolute(body, baseUrl);

            Subscriber macroSubscriber = null;
            IssueHelper helper = new IssueHelper();

            string type = subscriber.SubscriberType;
            // A subscriber counts as a contact group only when it has a positive related ID and
            // its type matches "om.contactgroup", ignoring case. A null type is never a contact
            // group.
            bool isContactGroup = subscriber.SubscriberRelatedID > 0 && type != null && type.Equals("om.contactgroup", StringComparison.InvariantCultureIgnoreCase);

            object[,] sourceParameters = null;
            if (isContactGroup)
            {
                // A single name/value row is created here and reused. Only its value slot changes
                // for each member.
                sourceParameters = new object[1, 2];
                sourceParameters[0, 0] = "ContactID";
            }

            // If subscriber is a role group or contact group - send email to all members
            SortedDictionary<int, Subscriber> subscribers = SubscriberProvider.GetSubscribers(subscriber);
            foreach (KeyValuePair<int, Subscriber> kvp in subscribers)
            {
                macroSubscriber = kvp.Value;
                if (macroSubscriber != null)
                {
                    // Body and subject are reset from the unresolved template on every pass.
                    // Otherwise the next member would get text whose macros were already resolved
                    // for the previous member.
                    message.Body = body;
                    message.Subject = template.TemplateSubject;

                    // No issue and no preview flag are passed, so confirmation emails always
                    // resolve as real sends for this member.
                    if (helper.LoadDynamicFields(macroSubscriber, newsletter, subscription, null, false, siteName, null, null, null))
                    {
                        // Resolve contact macros if subscriber is contact group
                        if (isContactGroup)
                        {
                            // The dictionary key of the current member becomes the ContactID
                            // source parameter. Contact macros therefore resolve against this
                            // member and not the group subscriber.
                            sourceParameters[0, 1] = kvp.Key;
                            helper.Resolver.SourceParameters = sourceParameters;
                        }

                        message.Body = helper.ResolveDynamicFieldMacros(message.Body);
                        message.Subject = helper.ResolveDynamicFieldMacros(message.Subject);
                    }

                    // Each email goes only to the current member's address, never to the group
                    // subscriber itself.
                    message.Recipients = macroSubscriber.SubscriberEmail;

                    // Resolve images put into the editor for emails
                    MetaFileInfoProvider.ResolveMetaFileImages(message, template.TemplateID, "newsletter.emailtemplate", "Template");

                    EmailSender.SendEmail(siteName, message);

                    // The same message object is reused for every member, so attachments added for
                    // this send are cleared here. Without this, each later member's email would
                    // also carry the attachments of all earlier sends.
                    message.Attachments.Clear();
                }
            }
        }


        /// <summary>
        /// Calculates the rate of opened emails in relation to sent emails
        /// </summary>
        internal static double OpenRate(Issue issue)
        {
            if (issue == null)
            {
                return 0;
            }

            // The cast to double happens before the division. Otherwise integer division would
            // make every rate below 100 come out as 0. Example: 25 opened of 200 sent gives 25.0 /
            // 200 * 100 = 12.5. No sent emails gives 0 instead of dividing by zero.
            return issue.IssueSentEmails == 0 ? 0 : (double)issue.IssueOpenedEmails/issue.IssueSentEmails*100;
        }

        #endregion

        #region "Obsolete Methods"

        /// <summary>
        /// Returns newsletter issue with specified issue GUID and site ID
        /// </summary>
        /// <param name="issueGuid">Issue GUID</param>
        /// <param name="siteId">Id of site for which the newsletter issue should be returned</param>
        [Obsolete("Method GetIssueByGUID(Guid guid, int siteId) is obsolete")]
        public static Issue GetIssueByGUID(Guid issueGuid, int siteId)
        {           
            return GetIssue(issueGuid, siteId);           
        }


        /// <summary>
        /// Gets the e-mail body content for the given issue and subscriber, all other information is obtained from database by the given objects' IDs
        /// </summary>
        /// <param name="subscriber">Subscriber object</param>
        /// <param name="newsletter">Newsletter object</param>
        /// <param name="subscription">Subscriber's subscription information object</param>
        /// <param name="body">Email content</param>
        /// <param name="issueId">Issue ID</param>
        /// <param name="previewOnly">Preview only</param>
        /// <param name="siteName">Site name</param>
        /// <param name="domainName">Domain name</param>
        /// <param name="virtualAppPath">The web app's virtual path</param>
        /// <param name="appPath">The web app's physical path (root folder)</param>
        [Obsolete("Method GetEmailBody(Subscriber subscriber, Newsletter newsletter, SubscriberNewsletterInfo subscription, string body, int issueId, bool previewOnly, string siteName, string domainName, string virtualAppPath, string appPath) is obsolete")]
        public static string GetEmailBody(Subscriber subscriber, Newsletter newsletter, SubscriberNewsletterInfo subscription, string body, int issueId,
            bool previewOnly, string siteName, string domainName, string virtualAppPath, string appPath)
        {
            IssueHelper helper = new IssueHelper();

            Issue issue = GetIssue(issueId);
            if (helper.LoadDynamicFields(subscriber, newsletter, subscription, issue, previewOnly, siteName, domainName, virtualAppPath, appPath))
            {
                // The base URL here ignores the domain and path arguments and uses the full
                // application URL of the current request. Links are converted only when the
                // dynamic fields load.
                string baseUrl = IssueHelper.GetBaseUrl(newsletter, null, null, URLHelper.GetFullApplicationUrl());

                // Convert relative links to absolute links with base url part
                body = LinkConverter.ConvertToAbsolute(helper.ResolveDynamicFieldMacros(body), baseUrl);
            }

            return body;
        }


        /// <summary>
        /// Gets the email body for the specified issue, template and subscriber
        /// </summary>
        /// <param name="subscriber">Subscriber's object</param>
        /// <param name="news">Newsletter object</param>
        /// <param name="body">Email body</param>
        /// <param name="issueId">Issue ID</param>
        /// <param name="previewOnly">Preview only</param>
        /// <param name="siteName">Newsletter site object</param>
        /// <param name="domainName">Domain server</param>
        /// <param name="webApplicationVirtualPath">Web application virtual path</param>
        /// <param name="appPath">Application path</param>
        [Obsolete("Method GetEmailBody(Subscriber subscriber, Newsletter news, string body, int issueId, bool previewOnly, string siteName, string domainName, string webApplicationVirtualPath, string appPath) is obsolete")]
        public static string GetEmailBody(Subscriber subscriber, Newsletter news, string body, int issueId,
            bool previewOnly, string siteName, string domainName, string webApplicationVirtualPath, string appPath)
        {
            return GetEmailBody(subscriber, news, null, body, issueId, previewOnly, siteName, domainName,
                                webApplicationVirtualPath, appPath);
        }


        /// <summary>
        /// Gets the email body for the specified issue, template and subscriber, all other information needed is is obtained from DB
        /// </summary>
        /// <param name="subscriberId">Subscriber's ID</param>
        /// <param name="newsletterId">Newsletter ID</param>
        /// <param name="body">Email body</param>
        /// <param name="issueId">Issue ID</param>
        /// <param name="previewOnly">Preview only</param>
        /// <param name="siteName">Site name</param>
        /// <param name="domainName">Domain name </param>
        /// <param name="webApplicationVirtualPath">Web application virtual path</param>
        /// <param name="appPath">Application path</param>
        [Obsolete("Method GetEmailBody(int subscriberId, int newsletterId, string body, int issueId, bool previewOnly, string siteName, string domainName, string webApplicationVirtualPath, string appPath) is obsolete.")]
        public static string GetEmailBody(int subscriberId, int newsletterId, string body, int issueId,
            bool previewOnly, string siteName, string domainName, string webApplicationVirtualPath, string appPath)
        {
            Subscriber subscriber = SubscriberProvider.GetSubscriber(subscriberId);
            Newsletter newsletter = NewsletterProvider.GetNewsletter(newsletterId);

            return GetEmailBody(subscriber, newsletter, body, issueId, previewOnly, siteName, domainName,
                                webApplicationVirtualPath, appPath);
        }

        #endregion

        #region "Internal methods"

        /// <summary>
        /// Returns Issue with specified ID.
        /// </summary>
        /// <param name="issueId">Issue ID</param>        
        protected Issue GetIssueInternal(int issueId)
        {
            return GetInfoById(issueId, true);
        }


        /// <summary>
        /// Returns newsletter issue with specified issue GUID and site ID.
        /// </summary>
        /// <param name="issueGuid">Issue GUID</param>
        /// <param name="siteId">Id of site for which the newsletter issue should be returned</param>
        protected Issue GetIssueInternal(Guid issueGuid, int siteId)
        {
            // An empty GUID or a non-positive site ID returns null without querying the database.
            if ((issueGuid == Guid.Empty) || (siteId <= 0))
            {
                return null;
            }

            // Both values are a Guid and an int, so the formatted condition holds only their text
            // forms. At most one row is requested.
            DataSet ds = GetData(null, String.Format("IssueGUID = '{0}' AND IssueSiteID = {1}", issueGuid, siteId), null, 1, null, true);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                return new Issue(ds.Tables[0].Rows[0]);
            }

            return null;
        }


        /// <summary>
        /// Returns all issues in DataSet structure.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by column name</param>
        /// <param name="topN">Total records</param>
        /// <param name="columns">Columns to select</param>
        protected InfoDataSet<Issue> GetIssuesInternal(string where, string orderBy, int topN, string columns)
        {
            return GetData(null, where, orderBy, topN, columns, true);
        }


        /// <summary>
        /// Sets (updates or inserts) specified issue.
        /// </summary>
        /// <param name="issue">Issue to set</param>
        protected void SetIssueInternal(Issue issue)
        {
            SetInfo(issue);
        }


        /// <summary>
        /// Deletes specified issue.
        /// </summary>
        /// <param name="issueObj">Issue object to delete</param>
        protected void DeleteIssueInternal(Issue issueObj)
        {
            DeleteInfo(issueObj);
        }


        /// <summary>
        /// Adds specified number of sent emails to issue. A given number will be added to the current value.
        /// </summary>
        /// <param name="issueId">Issue ID</param>
        /// <param name="emails">Number of sent emails to add</param> 
        /// <param name="mailoutTime">Enables to get or set the date and time when the mailout process for the current issue started.</param> 
        protected void AddSentEmailsInternal(int issueId, int emails, DateTime mailoutTime)
        {
            // Zero or negative counts skip both the database call and the cache invalidation.
            if (emails > 0)
            {
                QueryDataParameters parameters = new QueryDataParameters();
                parameters.Add("@IssueID", issueId);
                parameters.Add("@Emails", emails);
                parameters.Add("@MailoutTime", mailoutTime);

                // The count is added in the database. The cached issue is then dropped so the next
                // GetIssue reads the new total and mailout time.
                ConnectionHelper.GetConnection().ExecuteScalar("newsletter.issue.addsentemails", parameters);

                // Clear the hashtables
                InvalidateIssue(issueId);
            }
        }


        /// <summary>
        /// Removes the subscription
        /// </summary>
        /// <param name="issueId">Issue ID</param>
        protected void UnsubscribeInternal(int issueId)
        {
            QueryDataParameters parameters = new QueryDataParameters();
            parameters.Add("@IssueID", issueId);

            // The cached issue is dropped after the database change, so later reads do not return
            // a stale issue.
            ConnectionHelper.GetConnection().ExecuteScalar("newsletter.issue.unsubscribe", parameters);

            // Clear the hashtables
            InvalidateIssue(issueId);
        }

        #endregion
    }
}
