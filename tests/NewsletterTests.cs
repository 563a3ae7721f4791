/*
 * Drives the newsletter module end to end inside a started host. The serializable Case runs its
 * methods within the host through Eval, creating newsletters, templates and subscribers with the
 * providers. The facts point the site at a local SmtpReceiver, change settings with Keys.Set and
 * request the module's pages. Late, SendIssue and Sent look up the newsletter, subscribers or
 * issue that earlier calls in the same fact left behind, so their order within a fact matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;

using CMS.LicenseProvider;
using CMS.Newsletter;
using CMS.Scheduler;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Newsletters (011): newsletters and the licence, the templates' style sheet page, subscriptions with double
    /// opt-in (the mailed links fetched from the approval and unsubscribe pages), role members, import and export,
    /// issues mailed by the mailout task to subscribers not blocked by bounces and to test recipients, a missing template.
    /// </summary>
    public class NewsletterTests
    {
        [Serializable]
        private class Case
        {
            /// <summary>
            /// This is the schedule time passed to SendIssue. The fact truncates it to whole
            /// seconds so that the created task's next run time can compare equal to it.
            /// </summary>
            public DateTime When;

            /// <summary>
            /// A newsletter of the site Default with the templates of opt-in, subscription and issue.
            /// </summary>
            private static CMS.Newsletter.Newsletter NewNewsletter(bool optIn)
            {
                // Every template is saved as an issue-type template of site 1 with empty style
                // sheet text, so each mail is header, body and footer joined, as the asserted mail
                // bodies show.
                Func<string, string, EmailTemplate> template = (name, body) =>
                {
                    var t = new EmailTemplate { TemplateName = name, TemplateDisplayName = name, TemplateSiteID = 1, TemplateGUID = Guid.NewGuid(), TemplateType = "I", TemplateHeader = "<html><head></head><body>", TemplateBody = body, TemplateFooter = "</body></html>", TemplateStylesheetText = "" };
                    EmailTemplateProvider.SetEmailTemplate(t);
                    return t;
                };
                // Relative links, such as the tilde link in the issue template, are made absolute
                // against the base URL. The opt-in template carries both the activation link and
                // the unsubscribe link that the facts later fetch.
                var newsletter = new CMS.Newsletter.Newsletter
                {
                    NewsletterName = "News", NewsletterDisplayName = "News", NewsletterSiteID = 1, NewsletterGUID = Guid.NewGuid(), NewsletterSenderName = "Site", NewsletterSenderEmail = "site@localhost",
                    NewsletterEnableOptIn = optIn, NewsletterBaseUrl = "http://example.org/app",
                    NewsletterOptInTemplateID = template("OptIn", "<a href=\"{%OptInURL%}\">activate</a> <a href=\"{%UnsubscribeLink%}\">unsubscribe</a>").TemplateID,
                    NewsletterSubscriptionTemplateID = template("Sub", "Welcome {%FirstName%}").TemplateID,
                    NewsletterUnsubscriptionTemplateID = template("Unsub", "Bye").TemplateID,
                    NewsletterTemplateID = template("Issue", "Dear {%FirstName%}: $$content:600:400$$ <a href=\"~/news.aspx\">more</a>").TemplateID
                };
                NewsletterProvider.SetNewsletter(newsletter);
                return newsletter;
            }


            private static Subscriber NewSubscriber(string email, string firstName)
            {
                var subscriber = new Subscriber { SubscriberEmail = email, SubscriberFirstName = firstName, SubscriberSiteID = 1, SubscriberGUID = Guid.NewGuid() };
                SubscriberProvider.SetSubscriber(subscriber);
                return subscriber;
            }


            public string Crud()
            {
                var newsletter = NewNewsletter(false);
                // The task is linked as the newsletter's dynamic task; after the newsletter is
                // deleted, no task of that name remains, which the final count of 0 checks.
                var task = new TaskInfo { TaskName = "Dynamic", TaskEnabled = true, TaskInterval = "day;2024-01-01T00:00:00;1" };
                TaskInfoProvider.SetTaskInfo(task);
                newsletter.NewsletterDisplayName = "Daily news";
                newsletter.NewsletterDynamicScheduledTaskID = task.TaskID;
                NewsletterProvider.SetNewsletter(newsletter);

                // Reads the newsletter by ID, by name and site, and by GUID and site. It then
                // expects null for site 2 and appends the licence check for an insert, which the
                // fact expects to be False.
                string read = NewsletterProvider.GetNewsletter(newsletter.NewsletterID).NewsletterDisplayName + "," + NewsletterProvider.GetNewsletter("News", 1).NewsletterID + "," + NewsletterProvider.GetNewsletter(newsletter.NewsletterGUID, 1).NewsletterName
                    + "," + (NewsletterProvider.GetNewsletter("News", 2) == null) + "," + NewsletterProvider.LicenseVersionCheck("127.0.0.1", FeatureEnum.Newsletters, VersionActionEnum.Insert);
                NewsletterProvider.DeleteNewsletter(newsletter.NewsletterID);
                return read + "," + (NewsletterProvider.GetNewsletter(newsletter.NewsletterID) == null) + "," + TaskInfoProvider.GetTasks("TaskName = 'Dynamic'", null, 0, null).Tables[0].Rows.Count;
            }


            public string Subscribe()
            {
                var newsletter = NewNewsletter(true);
                var anna = NewSubscriber("anna@example.org", "Anna");
                var bob = NewSubscriber("bob@example.org", "Bob");
                // Opt-in is on for this first subscription, so an activation mail goes out instead
                // of a confirmation.
                SubscriberProvider.Subscribe(anna.SubscriberID, newsletter.NewsletterID, DateTime.Now);
                // With opt-in turned off, the second subscription gets the plain confirmation mail
                // that the fact asserts second.
                newsletter.NewsletterEnableOptIn = false;
                NewsletterProvider.SetNewsletter(newsletter);
                SubscriberProvider.Subscribe(bob.SubscriberID, newsletter.NewsletterID, DateTime.Now);
                // The first export, limited to this newsletter, yields only the subscriber added
                // without opt-in. The second, with an empty newsletter list, yields both
                // subscribers of the site. Line breaks become slashes so the result fits one line.
                return SubscriberProvider.ExportSubscribersFromSite(new ArrayList { newsletter.NewsletterID }, 1, false, 1).Trim() + "|" + SubscriberProvider.ExportSubscribersFromSite(new ArrayList(), 1, true).Replace("\r\n", "/").Replace("\n", "/");
            }


            public string Late()
            {
                // Takes the second subscriber's subscription and re-adds it with the last argument
                // false and a time two hours back. It then reads the approval hash the
                // subscription now carries.
                var sni = SubscriberNewsletterInfoProvider.GetSubscriberNewsletterInfo(SubscriberProvider.GetSubscriber("bob@example.org", 1).SubscriberID, 1);
                SubscriberNewsletterInfoProvider.RemoveSubscriberFromNewsletter(sni.SubscriberID, sni.NewsletterID);
                DateTime when = DateTime.Now.AddHours(-2);
                SubscriberNewsletterInfoProvider.AddSubscriberToNewsletter(sni.SubscriberID, sni.NewsletterID, when, false);
                string hash = SubscriberNewsletterInfoProvider.GetSubscriberNewsletterInfo(sni.SubscriberID, sni.NewsletterID).SubscriptionApprovalHash;
                // The approval time passed is the subscription time cut to whole seconds. With the
                // opt-in interval set to 1 by the fact, the two-hour-old subscription gives
                // TimeExceeded.
                return SubscriberProvider.ApproveSubscription(hash, false, "Default", new DateTime(when.Ticks - when.Ticks % TimeSpan.TicksPerSecond)).ToString();
            }


            public string RolesAndImport()
            {
                // The seeded users editor and reader get e-mail addresses, so that role members
                // have addresses to list.
                var users = new[] { "editor", "reader" }.Select(UserInfoProvider.GetUserInfo).ToList();
                foreach (var user in users)
                {
                    user.Email = user.UserName + "@localhost";
                    UserInfoProvider.SetUserInfo(user);
                }
                // Reader joins role Editors and gets a settings record before being blocked. The
                // expected member list then holds only editor, with ID 3.
                UserInfoProvider.AddUserToRole("reader", "Editors", "Default");
                UserSettingsInfoProvider.SetUserSettingsInfo(new UserSettingsInfo { UserSettingsUserID = users[1].UserID });
                SubscriberProvider.BlockUser(users[1].UserID);
                // A role-type subscriber with related ID 1; GetSubscribers expands it into that
                // role's members, keyed by ID.
                var role = new Subscriber { SubscriberType = "cms.role", SubscriberRelatedID = 1, SubscriberSiteID = 1, SubscriberGUID = Guid.NewGuid(), SubscriberEmail = "" };
                foreach (string email in new[] { "c1@example.org", "c2@example.org" })
                {
                    // Each pass inserts a contact and adds the newest one, found by
                    // MAX(ContactID), to contact group 1.
                    SqlHelperClass.ExecuteQuery("INSERT INTO OM_Contact (ContactFirstName, ContactEmail, ContactSiteID) VALUES ('C', @Email, 1); INSERT INTO OM_ContactGroupMember (ContactGroupMemberContactGroupID, ContactGroupMemberRelatedID) SELECT 1, MAX(ContactID) FROM OM_Contact", new object[,] { { "@Email", email, null } }, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery);
                }
                // Contact 2 is blocked, so only contact 1 appears among the group's members in the
                // result.
                SubscriberProvider.BlockContact(2);
                var group = new Subscriber { SubscriberType = "om.contactgroup", SubscriberRelatedID = 1, SubscriberSiteID = 1, SubscriberGUID = Guid.NewGuid(), SubscriberEmail = "" };
                string members = string.Join(";", SubscriberProvider.GetSubscribers(role).Concat(SubscriberProvider.GetSubscribers(group)).Select(kv => kv.Key + "=" + kv.Value.SubscriberEmail));
                // Importing one address, first name and last name returns messages; under this
                // host's licence the message says that subscribers could not be imported.
                ArrayList import = SubscriberProvider.ImportSubscribersToSite("new@example.org;New;One", new ArrayList(), 1, false, false);
                return members + "|" + string.Join(";", import.Cast<string>());
            }


            public string SendIssue()
            {
                var newsletter = NewsletterProvider.GetNewsletter("News", 1);
                var carl = NewSubscriber("carl@example.org", "Carl");
                // A third subscriber is subscribed and then blocked; once the fact has turned
                // bounce monitoring on, the mailout skips this subscriber.
                SubscriberProvider.Subscribe(carl.SubscriberID, newsletter.NewsletterID, DateTime.Now, false, false);
                SubscriberProvider.BlockSubscriber(carl.SubscriberID);
                // The issue text holds one region named content, which fills the $$content$$
                // placeholder of the issue template; the mails show Hot news there.
                var issue = new Issue { IssueSubject = "Issue 1", IssueText = "<regions><region id=\"content\">Hot news</region></regions>", IssueNewsletterID = newsletter.NewsletterID, IssueTemplateID = newsletter.NewsletterTemplateID, IssueSiteID = 1, IssueGUID = Guid.NewGuid() };
                IssueProvider.SetIssue(issue);
                // Sending at a time queues a mailout task, which is read back below by its class.
                IssueProvider.SendIssue(issue.IssueID, When);
                var task = new TaskInfo(TaskInfoProvider.GetTasks("TaskClass = 'CMS.Newsletter.QueueSender'", null, 0, null).Tables[0].Rows[0]);
                // A semicolon list of test recipients is mailed directly; the fact's expected
                // bodies show that FirstName is left unresolved for them.
                IssueProvider.SendIssue(issue.IssueID, "x@localhost;y@localhost");
                // The fact checks only the start of this string: a once schedule and
                // delete-after-last-run both True.
                return task.TaskInterval.StartsWith("once;") + "," + task.TaskDeleteAfterLastRun + "," + task.TaskData + "=" + issue.IssueGUID + "," + (task.TaskNextRunTime == When);
            }


            public string NoTemplate()
            {
                // This newsletter has no template IDs, so subscribing fails and the exception
                // message is returned for the fact to compare.
                var newsletter = new CMS.Newsletter.Newsletter { NewsletterName = "Bare", NewsletterDisplayName = "Bare", NewsletterSiteID = 1, NewsletterGUID = Guid.NewGuid(), NewsletterSenderName = "Site", NewsletterSenderEmail = "site@localhost" };
                NewsletterProvider.SetNewsletter(newsletter);
                try
                {
                    SubscriberProvider.Subscribe(NewSubscriber("dora@example.org", "Dora").SubscriberID, newsletter.NewsletterID, DateTime.Now);
                    return "subscribed";
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }


            public string Sent()
            {
                // Takes the first issue, the one SendIssue saved, and records an unsubscription
                // against it.
                var issue = IssueProvider.GetIssues(null, null).First();
                IssueProvider.Unsubscribe(issue.IssueID);
                Type listType = typeof(Issue).Assembly.GetType("CMS.Newsletter.IssueListInfo");
                object list = Activator.CreateInstance(listType);
                int total = 0;
                // The arguments for the non-public GetData of IssueListInfo are filtered to this
                // issue. Reflection writes the by-reference last slot back into args, so the total
                // is read from args[8]; the local total only supplies its initial 0.
                var args = new object[] { null, "IssueID = " + issue.IssueID, null, 0, null, false, 0, 0, total };
                var ds = (DataSet)listType.GetMethod("GetData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, args);
                DataRow row = ds.Tables[0].Rows[0];
                // Builds the issue body for the second subscriber without sending it; only the
                // part between the body tags is compared.
                string body = IssueProvider.GetEmailBody(issue, null, null, SubscriberProvider.GetSubscriber("bob@example.org", 1), false, "Default", null, null, null);
                // The expected 1,1,1,0 reads as one sent mail (blocked and test recipients are not
                // counted), one unsubscription, one list row, and no mailout task left after its
                // run.
                return issue.IssueSentEmails + "," + row["IssueUnsubscribed"] + "," + args[8] + "," + TaskInfoProvider.GetTasks("TaskClass = 'CMS.Newsletter.QueueSender'", null, 0, null).Tables[0].Rows.Count + "|" + Regex.Match(body, "<body>.*</body>").Value;
            }
        }


        [Fact]
        public void NewslettersAreSavedReadAndDeletedWithTheirTask()
        {
            var host = SiteHost.Create();
            // The expected parts follow Crud's order. They are the renamed display name, ID 1,
            // name News, no newsletter on site 2, the licence check False, the deleted newsletter
            // gone, and no task left.
            Assert.Equal("Daily news,1,News,True,False,True,0", host.Eval(new Case().Crud));

            // The style sheet that the issue mails link with IssueProvider.UseLinkedCSS
            host.Run(() => EmailTemplateProvider.SetEmailTemplate(new EmailTemplate { TemplateName = "Styled", TemplateDisplayName = "Styled", TemplateSiteID = 1, TemplateGUID = Guid.NewGuid(), TemplateType = "I", TemplateStylesheetText = "body { color: red; }" }));
            // The style sheet page returns the named template's style text as text/css; an unknown
            // template name gives 404.
            var css = host.Request("GET", "/CMSModules/Newsletters/CMSPages/GetCSS.aspx", "newslettertemplatename=Styled");
            Assert.Equal("text/css|body { color: red; }", css.Headers["Content-Type"].Split(';')[0] + "|" + css.Body);
            Assert.Equal(404, host.Request("GET", "/CMSModules/Newsletters/CMSPages/GetCSS.aspx", "newslettertemplatename=Nothing").Status);
        }


        [Fact]
        public void SubscriptionsAreConfirmedApprovedAndExported()
        {
            using (var smtp = new SmtpReceiver())
            {
                var host = SiteHost.Create();
                // Mail is sent to the local receiver's port.
                Keys.Set(host, "CMSSMTPServer", "127.0.0.1:" + smtp.Port);

                Assert.Equal("bob@example.org;Bob;|anna@example.org;Anna;/bob@example.org;Bob;/", host.Eval(new Case().Subscribe));
                // Two mails are expected: the activation mail for the opt-in subscriber and the
                // confirmation mail for the second subscriber.
                string[] mails = smtp.Mails(2);
                Assert.StartsWith("anna@example.org|Newsletter subscription activation|<html><head></head><body><a href=\"http://example.org/app/CMSModules/Newsletters/CMSPages/SubscriptionApproval.aspx?subscriptionhash=", mails[0]);
                Assert.Equal("bob@example.org|Subscription confirmation|<html><head></head><body>Welcome Bob</body></html>", mails[1]);

                // The links of the opt-in mail, fetched from the site's pages
                Func<string, string> fetch = page =>
                {
                    // The mail is HTML-decoded first so that the link's query string has plain
                    // ampersands. Group 1 is the page path after the base URL and group 2 is the
                    // query string.
                    var link = Regex.Match(System.Web.HttpUtility.HtmlDecode(mails[0]), "http://example.org/app(/[^\"?]*" + page + ")\\?([^\"]*)");
                    return Regex.Match(host.Request("GET", link.Groups[1].Value, link.Groups[2].Value).Body, "<p>(.*)</p>").Groups[1].Value;
                };
                // The same approval link is fetched twice: it succeeds the first time and is
                // rejected as already used the second time.
                Assert.Equal("Your subscription has been approved.", fetch("SubscriptionApproval.aspx"));
                Assert.Equal("The subscription could not be approved: the link is not valid or has already been used.", fetch("SubscriptionApproval.aspx"));
                Assert.Equal("You have been unsubscribed.", fetch("Unsubscribe.aspx"));
                // Unsubscribing sends a third mail, and index 1 of the three mails is the
                // unsubscription confirmation.
                Assert.Equal("anna@example.org|Unsubscription confirmation|<html><head></head><body>Bye</body></html>", smtp.Mails(3)[1]);
                // A hash that matches no subscription gives the not-found message.
                Assert.Contains("The subscription was not found.", host.Request("GET", "/CMSModules/Newsletters/CMSPages/SubscriptionApproval.aspx", "subscriptionhash=0").Body);
                // The opt-in interval is set to 1 before Late, so Late's two-hour-old subscription
                // is out of time.
                Keys.Set(host, "CMSOptInInterval", "1");
                Assert.Equal("TimeExceeded", host.Eval(new Case().Late));

                // Bounce monitoring is switched on with a limit of 5, and a request is made before
                // RolesAndImport; the blocked user and contact are then left out of the member
                // list.
                Keys.Set(host, "CMSMonitorBouncedEmails", "True", "CMSBouncedEmailsLimit", "5");
                host.Request("GET", "/");
                Assert.Equal("3=editor@localhost;1=c1@example.org|Subscribers could not be imported due to license limitations.", host.Eval(new Case().RolesAndImport));
            }
        }


        [Fact]
        public void IssuesAreMailedByTheMailoutTaskAndToTestRecipients()
        {
            using (var smtp = new SmtpReceiver())
            {
                var host = SiteHost.Create();
                Keys.Set(host, "CMSSMTPServer", "127.0.0.1:" + smtp.Port);
                host.Eval(new Case().Subscribe);
                smtp.Mails(2);

                // For example, a time ending in .734 seconds loses the .734, so the stored next
                // run time can equal When exactly.
                DateTime when = DateTime.Now.AddMinutes(-1);
                when = new DateTime(when.Ticks - when.Ticks % TimeSpan.TicksPerSecond);
                // carl, blocked by bounces, gets no issue and is not counted
                Keys.Set(host, "CMSMonitorBouncedEmails", "True", "CMSBouncedEmailsLimit", "5");
                Assert.StartsWith("True,True,", host.Eval(new Case { When = when }.SendIssue));
                // The mails are collected after this request, by which time the queued issue mail
                // to the second subscriber has been sent.
                host.Request("GET", "/");
                // The five mails are as follows. Two come from Subscribe. One issue goes to the
                // only approved, unblocked subscriber, with the name filled in and the tilde link
                // made absolute. One copy goes to each test recipient. The activation mail carries
                // a changing hash, so it is cut down to address and subject before the comparison.
                Assert.Equal(new[] { "anna@example.org|Subscription activation|", "bob@example.org|Issue 1|<html><head></head><body>Dear Bob: Hot news <a href=\"http://example.org/app/news.aspx\">more</a></body></html>", "bob@example.org|Subscription confirmation|<html><head></head><body>Welcome Bob</body></html>", "x@localhost|Issue 1|<html><head></head><body>Dear {%FirstName%}: Hot news <a href=\"http://example.org/app/news.aspx\">more</a></body></html>", "y@localhost|Issue 1|<html><head></head><body>Dear {%FirstName%}: Hot news <a href=\"http://example.org/app/news.aspx\">more</a></body></html>" },
                    smtp.Mails(5).Select(m => m.StartsWith("anna") ? "anna@example.org|Subscription activation|" : m).ToArray());
                // Sent runs after the mailout task has run, so the task count is already 0.
                Assert.Equal("1,1,1,0|<body>Dear Bob: Hot news <a href=\"http://example.org/app/news.aspx\">more</a></body>", host.Eval(new Case().Sent));
                // A newsletter without templates fails at subscription with this message.
                Assert.Equal("[IssueProvider.SendNewsletterEmail]: Email template not found.", host.Eval(new Case().NoTemplate));
            }
        }
    }
}
