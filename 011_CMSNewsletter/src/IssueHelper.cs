using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;

using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.Newsletter
{
    /// <summary>
    /// Fills newsletter mails: the editable regions of the template ($$name:width:height$$) with the
    /// issue's contents, and the dynamic fields (macros {%Email%}, {%FirstName%}, {%LastName%},
    /// {%FullName%}, {%NewsletterName%}, {%IssueSubject%}, {%UnsubscribeLink%}, {%OptInURL%}) with the subscriber's data.
    /// </summary>
    public class IssueHelper
    {
        private static readonly Regex mRegionRegex = new Regex(@"\$\$([^:$]+)(?::[^$]*)?\$\$", RegexOptions.Compiled);

        private readonly Dictionary<string, string> mRegions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private MacroResolver mResolver;


        /// <summary>
        /// Resolver of the dynamic fields.
        /// </summary>
        public MacroResolver Resolver
        {
            get
            {
                return mResolver ?? (mResolver = new MacroResolver());
            }
        }


        /// <summary>
        /// Reads the region contents of the issue text (&lt;regions&gt;&lt;region id="name"&gt;content&lt;/region&gt;&lt;/regions&gt;); false when it has none.
        /// </summary>
        public bool LoadRegionsContents(string issueText)
        {
            mRegions.Clear();
            if (string.IsNullOrEmpty(issueText) || !issueText.TrimStart().StartsWith("<regions", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(issueText);
            foreach (XmlElement region in xml.DocumentElement.SelectNodes("region"))
            {
                mRegions[region.GetAttribute("id")] = region.InnerText;
            }
            return mRegions.Count > 0;
        }


        /// <summary>
        /// The template text with each editable region replaced by the loaded content (empty for none).
        /// </summary>
        public string ResolveEditableRegionMacros(string text)
        {
            return (text == null) ? null : mRegionRegex.Replace(text, m =>
            {
                string content;
                return mRegions.TryGetValue(m.Groups[1].Value.Trim(), out content) ? content : "";
            });
        }


        /// <summary>
        /// Loads the dynamic fields of the subscriber; false without a subscriber or newsletter.
        /// </summary>
        /// <param name="subscriber">Subscriber</param>
        /// <param name="newsletter">Newsletter</param>
        /// <param name="subscription">Subscription (for the double opt-in link), or null</param>
        /// <param name="issue">Issue, or null</param>
        /// <param name="preview">Preview only: the links are left out</param>
        /// <param name="siteName">Site name</param>
        /// <param name="domain">Domain of the links, null for the current request's</param>
        /// <param name="virtualAppPath">Not used: the links take the base URL</param>
        /// <param name="appPath">Application path of the links</param>
        public bool LoadDynamicFields(Subscriber subscriber, Newsletter newsletter, SubscriberNewsletterInfo subscription, Issue issue, bool preview, string siteName, string domain, string virtualAppPath, string appPath)
        {
            if ((subscriber == null) || (newsletter == null))
            {
                return false;
            }
            string baseUrl = GetBaseUrl(newsletter, domain, appPath, URLHelper.GetFullApplicationUrl());
            Resolver.SetNamedSourceData("Email", subscriber.SubscriberEmail);
            Resolver.SetNamedSourceData("FirstName", subscriber.SubscriberFirstName);
            Resolver.SetNamedSourceData("LastName", subscriber.SubscriberLastName);
            Resolver.SetNamedSourceData("FullName", subscriber.SubscriberFullName);
            Resolver.SetNamedSourceData("NewsletterName", newsletter.NewsletterDisplayName);
            Resolver.SetNamedSourceData("IssueSubject", (issue != null) ? issue.IssueSubject : "");
            Resolver.SetNamedSourceData("UnsubscribeLink", preview ? "" : GetUrl(baseUrl, newsletter.NewsletterUnsubscribeUrl, "~/CMSModules/Newsletters/CMSPages/Unsubscribe.aspx")
                + "?subscriberguid=" + subscriber.SubscriberGUID + "&newsletterguid=" + newsletter.NewsletterGUID + ((issue != null) ? "&issueid=" + issue.IssueID : ""));
            Resolver.SetNamedSourceData("OptInURL", ((subscription == null) || preview) ? "" : GetUrl(baseUrl, newsletter.NewsletterOptInApprovalURL, "~/CMSModules/Newsletters/CMSPages/SubscriptionApproval.aspx")
                + "?subscriptionhash=" + HttpUtility.UrlEncode(subscription.SubscriptionApprovalHash) + "&datetime=" + HttpUtility.UrlEncode(subscription.SubscribedWhen.ToString("s", CultureInfo.InvariantCulture)));
            return true;
        }


        /// <summary>
        /// The text with the dynamic fields resolved.
        /// </summary>
        public string ResolveDynamicFieldMacros(string text)
        {
            return Resolver.ResolveMacros(text);
        }


        /// <summary>
        /// Base URL of the mail's links: the newsletter's base URL, else the web application's URL,
        /// else http:// with the domain and application path.
        /// </summary>
        public static string GetBaseUrl(Newsletter newsletter, string domain, string appPath, string webFullUrl)
        {
            if ((newsletter != null) && !string.IsNullOrEmpty(newsletter.NewsletterBaseUrl))
            {
                return newsletter.NewsletterBaseUrl.TrimEnd('/');
            }
            if (!string.IsNullOrEmpty(webFullUrl))
            {
                return webFullUrl.TrimEnd('/');
            }
            return "http://" + domain + (appPath ?? "").TrimEnd('/');
        }


        private static string GetUrl(string baseUrl, string url, string defaultUrl)
        {
            url = string.IsNullOrEmpty(url) ? defaultUrl : url;
            return url.StartsWith("~/") ? baseUrl + url.Substring(1) : url;
        }
    }
}
