/*
 * A scheduled task reads a blog post ID, checks that the document exists, and starts a background
 * thread that sends trackback pings for that post. SendAsync loads the post and its permanent URL
 * on the calling thread and stores them, along with the caller's Windows identity, in instance
 * fields that Run reads later on the worker thread. The worker reads the post's BlogPostPingedUrls
 * XML and sends a form-encoded excerpt, title, URL and blog name to every url element whose status
 * is ready. It records each server's reply on that element and then saves the post once.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Xml;

using CMS.DataEngine;
using CMS.DocumentEngine;
using CMS.EventLog;
using CMS.Helpers;
using CMS.Membership;
using CMS.Base;
using CMS.Scheduler;
using CMS.GlobalHelper;

namespace CMS.Blogs
{
    /// <summary>
    /// Set BlogPostID before calling SendAsync, because Run depends on the fields that SendAsync
    /// fills; calling Run on its own fails on the null identity and only writes to the event log.
    /// </summary>
    public class ThreadTrackbackPinger
    {
        #region "Variables"

        private int mBlogPostID;
        /// <summary>
        /// Identity taken from the thread that called SendAsync; Run impersonates it so the pings
        /// go out under that account.
        /// </summary>
        private WindowsIdentity mWindowsIdentity;

        /// <summary>
        /// The tree, document and URL are loaded before the thread starts and are then used only by
        /// the worker thread.
        /// </summary>
        private TreeProvider tree;
        private TreeNode blogPost;
        private string currentUrl;

        #endregion


        #region "Properties"

        /// <summary>
        /// Blog post document identificator.
        /// </summary>
        public int BlogPostID
        {
            get
            {
                return this.mBlogPostID;
            }
            set
            {
                this.mBlogPostID = value;
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Starts the process in a separate thread.
        /// </summary>
        public void SendAsync(WindowsIdentity wi)
        {
            // If SelectSingleDocument returns null, reading PermanentURL throws here, on the
            // caller's thread, and no worker is started.
            tree = new TreeProvider(MembershipContext.AuthenticatedUser);
            blogPost = tree.SelectSingleDocument(this.BlogPostID);
            currentUrl = blogPost.PermanentURL;

            mWindowsIdentity = wi;

            ThreadStart starter = new ThreadStart(this.Run);
            var thread = new CMSThread(starter);
            thread.Start();
        }


        /// <summary>
        /// Main process method
        /// </summary>
        public void Run()
        {
            WindowsImpersonationContext ctx = null;
            try
            {
                // ctx is set only when Impersonate succeeds, so finally undoes only a real
                // impersonation. Any exception, including one from a null identity, is logged
                // instead of escaping the thread.
                ctx = this.mWindowsIdentity.Impersonate();
                ProcessTrackbacks(blogPost, currentUrl);
            }
            catch (Exception ex)
            {
                EventLogProvider.LogException("Trackback", "ERROR", ex);
            }
            finally
            {
                if (ctx != null)
                {
                    ctx.Undo();
                }
            }
        }


        /// <summary>
        /// Processes trackbacks contained by a specific document
        /// </summary>
        private static void ProcessTrackbacks(TreeNode blogPost, string currentUrl)
        {
            // Check expiration date
            if ((blogPost == null) || (blogPost.DocumentPublishTo < DateTime.Now))
            {
                // Posts past their publish-to date are skipped completely, so their statuses stay
                // unchanged and nothing is saved.
                return;
            }

            XmlDocument doc = new XmlDocument();
            // An empty field falls back to an empty trackbacks root, so nothing is pinged but the
            // post is still updated below.
            doc.LoadXml(DataHelper.GetNotEmpty(blogPost.GetValue("BlogPostPingedUrls"), "<trackbacks></trackbacks>"));
            if (doc.DocumentElement == null)
            {
                return;
            }

            // Ping sites which haven't been pinged yet
            XmlNodeList nodes = doc.DocumentElement.SelectNodes("url[@status='ready']");
            if (nodes != null && nodes.Count > 0)
            {
                string url;
                foreach (XmlNode node in nodes)
                {
                    url = XmlHelper.GetAttributeValue(node, "value");
                    if (url != "")
                    {
                        // Pings the server
                        SendPing(url, blogPost, currentUrl);
                    }
                }
            }

            // Nothing more to ping now, just update document
            DocumentActionContext context = new DocumentActionContext();
            // The save below runs with event logging, notifications and blog post trackbacks
            // disabled for as long as this context is open, which is only around Update.
            context.LogEvents = false;
            context.SendNotifications = false;
            context.EnableBlogPostTrackbacks = false;

            using (context)
            {
                // This single save writes every status that ModifyBlogPost recorded during the
                // loop.
                blogPost.Update();
            }
        }
        
        /// <summary>
        /// Sends trackback request to another server.
        /// </summary>
        /// <param name="targetUrl">Trackback URL</param>
        /// <param name="blogPost">Blog post document</param>
        /// <param name="currentUrl">Blog post URL alias</param>
        private static void SendPing(string targetUrl, TreeNode blogPost, string currentUrl)
        {
            try
            {
                WebClient webClient = new WebClient();

                webClient.Headers.Add(HttpRequestHeader.ContentType, "application/x-www-form-urlencoded");
                webClient.Encoding = Encoding.UTF8;

                NameValueCollection parameters = CreateRequestParameters(blogPost, currentUrl);
                // UploadValues sends the collection as a form-encoded POST body. The reply bytes
                // are decoded as ASCII, so any byte above 127 becomes '?' in the stored message.
                byte[] result = webClient.UploadValues(targetUrl, "POST", parameters);
                if (result != null)
                {
                    string response = Encoding.ASCII.GetString(result);
                    ProcessResponse(blogPost, response, targetUrl);
                }

                webClient.Dispose();
            }
            catch (Exception ex)
            {
                // A failure while logging is swallowed so that the URL is still marked as pinged.
                // The exception message is usually not XML, so ProcessResponse stores it as the
                // error text.
                try
                {
                    EventLogProvider.LogException("Blogs - Trackback", "EXCEPTION", ex);
                }
                catch { }
                ProcessResponse(blogPost, ex.Message, targetUrl);
            }
        }

        /// <summary>
        /// Creates a POST request collection.
        /// </summary>
        private static NameValueCollection CreateRequestParameters(TreeNode blogPost, string currentUrl)
        {
            NameValueCollection parameters = new NameValueCollection();

            string title = ValidationHelper.GetString(blogPost.GetValue("BlogPostTitle"), "");
            string summary = ValidationHelper.GetString(blogPost.GetValue("BlogPostSummary"), "");

            // Update summary content
            summary = HTMLHelper.StripTags(summary, false, "");
            // Example: a stripped summary of 300 characters keeps its first 252 characters plus
            // "...", which makes 255. A summary of exactly 255 characters is sent unchanged.
            if (summary.Length > 255)
            {
                summary = summary.Remove(252);
                summary += "...";
            }

            parameters["excerpt"] = summary;
            parameters["title"] = title;
            parameters["url"] = currentUrl;

            // blog_name is added only when a parent blog is found; otherwise the request carries
            // just the excerpt, title and url.
            TreeNode blog = BlogHelper.GetParentBlog(blogPost.DocumentID, false);
            if (blog != null)
            {
                string blogName = ValidationHelper.GetString(blog.GetValue("BlogName"), "");
                parameters["blog_name"] = blogName;
            }

            return parameters;
        }


        /// <summary>
        /// Processes actions on the response from the target server on the static document level.
        /// </summary>
        /// <param name="blogPost">Blog post document</param>
        /// <param name="response">Response</param>
        /// <param name="targetUrl">Target URL</param>
        private static void ProcessResponse(TreeNode blogPost, string response, string targetUrl)
        {
            XmlDocument resXml = new XmlDocument();
            // With no resolver, DTDs and external references in the reply are not fetched while it
            // is parsed.
            resXml.XmlResolver = null;
            // Load action
            try
            {
                resXml.LoadXml(response);
                // The reply's root must have an error child. Its text is converted to a bool with
                // false as the default, so text that does not convert counts as success with an
                // empty message.
                XmlNode resStatus = resXml.DocumentElement.SelectSingleNode("error");
                if (resStatus != null)
                {
                    bool hasError = ValidationHelper.GetBoolean(resStatus.InnerXml, false);
                    if (hasError == true)
                    {
                        ModifyBlogPost(blogPost, hasError, resXml.DocumentElement.SelectSingleNode("message").InnerXml, targetUrl);
                        return;
                    }
                    else
                    {
                        ModifyBlogPost(blogPost, hasError, "", targetUrl);
                        return;
                    }
                }

                // A well-formed reply with no error element is recorded as a failure with this
                // fixed message.
                ModifyBlogPost(blogPost, true, "Error processing response from server.", targetUrl);
            }
            catch (Exception ex)
            {
                // If the reply cannot be parsed, the raw reply text becomes the stored message;
                // the exception message is used only when the reply is empty.
                if (!String.IsNullOrEmpty(response))
                {
                    ModifyBlogPost(blogPost, true, response, targetUrl);
                }
                else
                {
                    ModifyBlogPost(blogPost, true, ex.Message, targetUrl);
                }
            }
        }


        /// <summary>
        /// Updates the blog post with trackback status.
        /// </summary>        
        /// <param name="blogPost">Blog post document</param>
        /// <param name="error">Error occurred</param>
        /// <param name="message">Error message</param>
        /// <param name="targetUrl"> Target URL</param>
        private static void ModifyBlogPost(TreeNode blogPost, bool error, string message, string targetUrl)
        {
            XmlDocument blogPostTrackbacks = new XmlDocument();
            // The field is read again on each call, so statuses written by earlier calls in the
            // same run are kept.
            string trackbacksXml = ValidationHelper.GetString(blogPost.GetValue("BlogPostPingedUrls"), "");

            blogPostTrackbacks.LoadXml(trackbacksXml);

            // The element is matched by its exact value attribute. The error, message and status
            // attributes must already exist, because they are assigned and never added. If no
            // element matches, the XML is written back unchanged.
            XmlNode pingedSite = blogPostTrackbacks.DocumentElement.SelectSingleNode("url[@value='" + targetUrl + "']");

            if (pingedSite != null)
            {
                if (error)
                {
                    pingedSite.Attributes["error"].Value = "true";
                    pingedSite.Attributes["message"].Value = message;
                }
                else
                {
                    pingedSite.Attributes["error"].Value = "false";
                    pingedSite.Attributes["message"].Value = message;
                }
                pingedSite.Attributes["status"].Value = "pinged";
            }

            // The change stays in memory only until ProcessTrackbacks calls Update.
            blogPost.SetValue("BlogPostPingedUrls", blogPostTrackbacks.OuterXml);
        }

        #endregion
    }

    /// <summary>
    /// Sends trackbacks to another servers according the blog post settings.
    /// </summary>
    public class TrackbackSender : ITask
    {
        /// <summary>
        /// The task data holds the post ID, and unparsable data becomes 0. A null result means only
        /// that the ping thread was started, because Execute returns before any ping finishes; any
        /// other result is an error message.
        /// </summary>
        public string Execute(TaskInfo task)
        {
            try
            {
                int blogPostID = ValidationHelper.GetInteger(task.TaskData, 0);

                // Check document is exists
                TreeProvider tree = new TreeProvider(MembershipContext.AuthenticatedUser);
                TreeNode blogPost = tree.SelectSingleDocument(blogPostID);
                if (blogPost == null)
                {
                    return "Blog post not found!";
                }

                // Ping all supported trackbacks
                ThreadTrackbackPinger ptp = new ThreadTrackbackPinger();
                ptp.BlogPostID = blogPostID;
                // The scheduler thread's current Windows identity is handed to the worker so that
                // the pings run under the same account.
                ptp.SendAsync(WindowsIdentity.GetCurrent());

                // Return - OK
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
