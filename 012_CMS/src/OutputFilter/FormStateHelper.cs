/*
 * Keeps a postback's form values when the forms authentication cookie is missing or expired, so
 * the post can be replayed after the user logs in. SaveFormState captures Request.Form into a
 * SavedFormState, stores it in the cache for ten minutes under a key built from a new GUID, and
 * writes that GUID into the "FormState" cookie. On a later request, RestoreFormState reads the
 * cookie and looks up the state. If the path and query string match, it rewrites the request to
 * RestorePostback.aspx. RenderSavedForm then writes a page of hidden inputs that posts the values
 * again, and deletes the cached state. The static fields cache settings for the whole application
 * domain, so every request shares them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using System.Web.UI;

using CMS.GlobalHelper;
using CMS.SettingsProvider;

namespace CMS.OutputFilter
{
    /// <summary>
    /// Form state helper class.
    /// </summary>
    public static class FormStateHelper
    {
        #region "Variables"

        /// <summary>
        /// If true, preserve postback on login.
        /// </summary>
        private static bool? mPreservePostbackValuesOnLogin = null;

        /// <summary>
        /// Anonymous user.
        /// </summary>
        private static IPrincipal mAnonymousUser = null;

        /// <summary>
        /// Login URL.
        /// </summary>
        private static string mLoginUrl = null;

        #endregion


        #region "Properties"

        /// <summary>
        /// If true, preserve postback on login.
        /// </summary>
        public static bool PreservePostbackValuesOnLogin
        {
            get
            {
                // Null means the value has not been computed yet. It is cached only for an
                // authenticated request. An unauthenticated request returns false without caching,
                // so a later authenticated request still reads the setting.
                if (mPreservePostbackValuesOnLogin == null)
                {
                    HttpContext context = HttpContext.Current;

                    if ((context != null) && context.Request.IsAuthenticated)
                    {
                        // Both must hold: the app setting, which falls back to false when it is
                        // absent or unparsable, and forms authentication being in use.
                        mPreservePostbackValuesOnLogin = ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSPreservePostbackValuesOnLogin"], false) && RequestHelper.IsFormsAuthentication();
                    }
                    else
                    {
                        // Always false without an authenticated request
                        return false;
                    }
                }
                return mPreservePostbackValuesOnLogin.Value;
            }
            set
            {
                // The assigned value is a non-null bool, so after a set the getter returns it for
                // every later request, including unauthenticated ones.
                mPreservePostbackValuesOnLogin = value;
            }
        }


        /// <summary>
        /// Anonymous user.
        /// </summary>
        private static IPrincipal AnonymousUser
        {
            get
            {
                // Created once: an identity with an empty name and no roles. URL authorization can
                // then be checked as if nobody were logged in.
                return mAnonymousUser ?? (mAnonymousUser = new GenericPrincipal(new GenericIdentity(String.Empty), null));
            }
        }


        /// <summary>
        /// Login URL.
        /// </summary>
        private static string LoginUrl
        {
            get
            {
                if (mLoginUrl == null)
                {
                    // The query part is stripped so the value can be compared with Request.Path.
                    // For example, "/Pages/Login.aspx?a=1" becomes "/Pages/Login.aspx".
                    mLoginUrl = FormsAuthentication.LoginUrl;
                    if (!String.IsNullOrEmpty(mLoginUrl))
                    {
                        int queryPos = mLoginUrl.IndexOf('?');
                        if (queryPos >= 0)
                        {
                            mLoginUrl = mLoginUrl.Substring(0, queryPos);
                        }
                    }
                }
                return mLoginUrl;
            }
            set
            {
                // The assigned value is ignored. Setting clears the cache so the next get reads
                // FormsAuthentication.LoginUrl again.
                mLoginUrl = null;
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Gets saved state.
        /// </summary>
        public static SavedFormState GetSavedState()
        {
            // The cookie holds the GUID written by SaveFormState. A value that does not parse as a
            // GUID gives Guid.Empty and therefore null.
            var stateId = CookieHelper.GetValue("FormState");
            if (stateId != null)
            {
                Guid guid = ValidationHelper.GetGuid(stateId, Guid.Empty);
                if (guid != Guid.Empty)
                {
                    return SavedFormState.GetSavedState(guid);
                }
            }

            return null;
        }


        /// <summary>
        /// Restores postback form state.
        /// </summary>
        public static void RestoreFormState()
        {
            HttpContext context = HttpContext.Current;

            // Check form state
            SavedFormState state = GetSavedState();
            if (state != null)
            {
                // Check whether the same URL was accessed
                if (CMSString.Equals(state.OriginalUrl, context.Request.Path, true) && CMSString.Equals(state.OriginalQueryString, context.Request.QueryString.ToString(), true))
                {
                    // Restore the original form
                    context.RewritePath("~/CMSMessages/RestorePostback.aspx", false);
                }
            }
        }


        /// <summary>
        /// Saves postback form state.
        /// </summary>
        public static void SaveFormState()
        {
            // Every exception is swallowed, so a failure to save the form never breaks the request
            // itself.
            try
            {
                // Check whether we are post back attempt
                // Skip callbacks, the login page and pages with anonymous access
                if (RequestHelper.IsPostBack() && !HasAnonymousAccess() && !IsAccessingLoginPage() && !RequestHelper.IsCallback())
                {
                    HttpContext context = HttpContext.Current;

                    SavedFormState state = null;
                    // Authentication cookie is not available, session probably timed out
                    string authCookie = CookieHelper.GetValue(FormsAuthentication.FormsCookieName);
                    // A postback with no authentication cookie is treated as a timed-out session,
                    // and its form is captured.
                    if (authCookie == null)
                    {
                        state = SavedFormState.SaveCurrent(context);
                    }
                    else
                    {
                        try
                        {
                            // If Decrypt throws, the empty catch leaves state null and nothing is
                            // saved.
                            FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(authCookie);
                            if ((ticket == null) || ticket.Expired)
                            {
                                // The form is captured only when the ticket cannot be read or has
                                // expired. A valid ticket means no login will interrupt the post.
                                state = SavedFormState.SaveCurrent(context);
                            }
                        }
                        catch
                        {
                        }
                    }

                    if (state != null)
                    {
                        // The ten-minute cookie lifetime matches the cache expiration in
                        // SaveCurrent. No cookie is written when SaveCurrent returned null for an
                        // empty form.
                        CookieHelper.SetValue("FormState", state.StateGuid.ToString(), DateTime.Now.AddMinutes(10));
                    }
                }
            }
            catch
            {
                // Postback cannot be saved
            }
        }

        #endregion


        #region "Private methods"

        /// <summary>
        /// Compares Request.Path with LoginUrl, ignoring case. If the raw URL does not match and
        /// contains '%', it tries again after URL-decoding, first with the default UTF-8 and then
        /// with the request's content encoding. For example, "/Log%20in.aspx" matches the path
        /// "/Log in.aspx". An empty login URL gives false.
        /// </summary>
        private static bool IsAccessingLoginPage()
        {
            bool result = false;

            if (!String.IsNullOrEmpty(LoginUrl))
            {
                HttpContext context = HttpContext.Current;

                // Authentication path
                if (CMSString.Equals(context.Request.Path, LoginUrl, true))
                {
                    result = true;
                }
                else if (LoginUrl.IndexOfCSafe('%') >= 0)
                {
                    // Decode url
                    string url = HttpUtility.UrlDecode(LoginUrl);
                    if (CMSString.Equals(context.Request.Path, url, true))
                    {
                        result = true;
                    }
                    else
                    {
                        // Decode url using request encoding
                        url = HttpUtility.UrlDecode(LoginUrl, context.Request.ContentEncoding);
                        if (CMSString.Equals(context.Request.Path, url, true))
                        {
                            result = true;
                        }
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Checks the URL authorization rules for the current path and HTTP method against the
        /// anonymous principal. True means the page needs no login, so there is no post to
        /// preserve.
        /// </summary>
        private static bool HasAnonymousAccess()
        {
            HttpContext context = HttpContext.Current;

            bool result = UrlAuthorizationModule.CheckUrlAccessForPrincipal(context.Request.Path, AnonymousUser, context.Request.HttpMethod);

            return result;
        }


        /// <summary>
        /// Writes a standalone HTML page. Its form has method post and no action attribute, so the
        /// browser posts back to the URL it requested. Because RewritePath works only on the
        /// server, that is the original URL.
        /// </summary>
        public static void RenderSavedForm(SavedFormState state)
        {
            HttpContext context = HttpContext.Current;
            try
            {
                using (HtmlTextWriter writer = CreateHtmlTextWriter(context.Response.Output, context.Request.Browser))
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Html);

                    writer.RenderBeginTag(HtmlTextWriterTag.Head);
                    writer.RenderBeginTag(HtmlTextWriterTag.Title);
                    writer.Write("Restoring the postback");
                    writer.RenderEndTag();
                    writer.RenderEndTag();

                    writer.RenderBeginTag(HtmlTextWriterTag.Body);

                    writer.AddAttribute("method", "post");
                    writer.RenderBeginTag(HtmlTextWriterTag.Form);

                    NameValueCollection form = state.Form;
                    // Each form key becomes one hidden input. A key with several values yields the
                    // comma-joined string from the NameValueCollection indexer.
                    foreach (string key in form.Keys)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
                        writer.AddAttribute(HtmlTextWriterAttribute.Name, key);
                        writer.AddAttribute(HtmlTextWriterAttribute.Value, form[key]);
                        writer.RenderBeginTag(HtmlTextWriterTag.Input);
                        writer.RenderEndTag();
                    }

                    writer.AddAttribute(HtmlTextWriterAttribute.Align, "center");
                    writer.RenderBeginTag(HtmlTextWriterTag.P);

                    // Two localized messages separated by a line break, followed by a submit
                    // button that sends the hidden fields.
                    writer.Write(ResHelper.GetString("formstate.redirect"));
                    writer.WriteFullBeginTag("br");
                    writer.Write(ResHelper.GetString("formstate.nothing"));

                    writer.AddAttribute(HtmlTextWriterAttribute.Type, "submit");
                    writer.AddAttribute(HtmlTextWriterAttribute.Value, "Submit");
                    writer.RenderBeginTag(HtmlTextWriterTag.Input);
                    writer.RenderEndTag();

                    // Closes P, Form and Body in that order. The last RenderEndTag closes Html.
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                    writer.RenderEndTag();

                    writer.RenderEndTag();
                }
            }
            finally
            {
                // Runs even if rendering throws, so the cached state is removed and GetSavedState
                // cannot find it again.
                state.Delete();
            }

            // Ends the response so no page output follows the rendered form. It is not reached
            // when rendering throws, because the exception passes through the finally block.
            RequestHelper.EndResponse();
        }


        /// <summary>
        /// Uses a plain HtmlTextWriter when browser capabilities are unavailable, and otherwise the
        /// writer chosen for that browser.
        /// </summary>
        private static HtmlTextWriter CreateHtmlTextWriter(System.IO.TextWriter writer, System.Web.Configuration.HttpCapabilitiesBase browser)
        {
            if (browser == null)
            {
                return new HtmlTextWriter(writer);
            }
            return browser.CreateHtmlTextWriter(writer);
        }

        #endregion
    }

    /// <summary>
    /// Represents the saved form state.
    /// </summary>
    [Serializable]
    public sealed partial class SavedFormState : IDataContainer, ISimpleDataContainer
    {
        #region "Variables"

        /// <summary>
        /// Stays Guid.Empty until the private constructor assigns a new GUID.
        /// </summary>
        private Guid mStateGuid = Guid.Empty;

        private string mOriginalUrl;
        private string mOriginalQueryString;
        private NameValueCollection mFormData;

        #endregion


        #region "Properties"

        /// <summary>
        /// State unique guid.
        /// </summary>
        public Guid StateGuid
        {
            get
            {
                return mStateGuid;
            }
        }


        /// <summary>
        /// Original URL path.
        /// </summary>
        public string OriginalUrl
        {
            get
            {
                return mOriginalUrl;
            }
        }


        /// <summary>
        /// Original query string.
        /// </summary>
        public string OriginalQueryString
        {
            get
            {
                return mOriginalQueryString;
            }
        }


        /// <summary>
        /// Original form collection.
        /// </summary>
        public NameValueCollection Form
        {
            get
            {
                return mFormData;
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructs form state from the specified parameters.
        /// </summary>
        /// <param name="url">Original URL</param>
        /// <param name="queryString">Original query string</param>
        /// <param name="form">Original form</param>
        private SavedFormState(string url, string queryString, NameValueCollection form)
        {
            // A new GUID per instance. It forms both the cache key and the cookie value.
            mStateGuid = Guid.NewGuid();

            mOriginalUrl = url;
            mOriginalQueryString = queryString;
            mFormData = form;
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Saves current form state and returns it.
        /// </summary>
        public static SavedFormState SaveCurrent(HttpContext context)
        {
            // A null context, a null form or an empty form returns null and adds nothing to the
            // cache.
            if ((context != null) && (context.Request.Form != null) && (context.Request.Form.Count > 0))
            {
                SavedFormState state = new SavedFormState(context.Request.Path, context.Request.QueryString.ToString(), context.Request.Form);

                // The same GetCacheItemName call appears in GetSavedState and Delete, so all three
                // use the same key for a given GUID.
                string key = CacheHelper.GetCacheItemName(null, "formstate", state.StateGuid);
                // Ten-minute absolute expiration with no sliding. NotRemovable priority keeps the
                // cache from evicting the item under memory pressure before it expires.
                CacheHelper.Add(key, state, null, DateTime.Now.AddMinutes(10), System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.NotRemovable, null);

                return state;
            }
            return null;
        }


        /// <summary>
        /// Gets saved state from the cache.
        /// </summary>
        /// <param name="stateGuid">Saved form state guid</param>
        public static SavedFormState GetSavedState(Guid stateGuid)
        {
            string key = CacheHelper.GetCacheItemName(null, "formstate", stateGuid);

            SavedFormState state = null;
            // The Boolean result is ignored. The caller gets whatever the lookup leaves in state,
            // and null is its starting value.
            CacheHelper.TryGetItem(key, out state);

            return state;
        }


        /// <summary>
        /// Deletes the form state from the cache.
        /// </summary>
        public void Delete()
        {
            string key = CacheHelper.GetCacheItemName(null, "formstate", StateGuid);
            CacheHelper.Remove(key);
        }

        #endregion


        #region "Data methods"

        /// <summary>
        /// Gets column value from the data container
        /// </summary>
        /// <param name="columnName">Column name</param>
        public object this[string columnName]
        {
            get
            {
                return GetValue(columnName);
            }
            set
            {
                SetValue(columnName, value);
            }
        }


        /// <summary>
        /// Returns the column names enumeration
        /// </summary>
        public List<string> ColumnNames
        {
            get
            {
                // A new list is built on each call. The names match the cases in TryGetValue.
                return new List<string>
                    {
                        "StateGuid",
                        "OriginalUrl",
                        "OriginalQueryString",
                        "Form"
                    };
            }
        }


        /// <summary>
        /// Gets column value from the data container
        /// </summary>
        /// <param name="columnName">Column name</param>
        public bool TryGetValue(string columnName, out object value)
        {
            // Lowercasing makes lookups case-insensitive, so "OriginalURL" and "originalurl" both
            // match.
            var lowerCialColumn = columnName.ToLowerCSafe();
            switch (lowerCialColumn)
            {
                case "stateguid":
                    value = StateGuid;
                    break;
                case "originalurl":
                    value = OriginalUrl;
                    break;
                case "originalquerystring":
                    value = OriginalQueryString;
                    break;
                case "form":
                    // Form is returned as its ToString() text, not as the collection.
                    value = Form.ToString();
                    break;
                default:
                    // An unknown name gives null and false. GetValue discards the flag, so to its
                    // callers an unknown column looks the same as a null value.
                    value = null;
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Gets the column value
        /// </summary>
        /// <param name="columnName">Column name</param>
        public object GetValue(string columnName)
        {
            object value;
            TryGetValue(columnName, out value);
            return value;
        }

        #endregion
    }
}
