using System;
using System.Security.Principal;
using System.Web;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;

using CMS.GlobalHelper;
using CMS.PortalEngine;
using CMS.SiteProvider;
using CMS.WebAnalytics;
using CMS.DocumentEngine;

namespace CMS.CMSHelper
{
    /// <summary>
    /// The context of the current request: who the user is, which site the request is for, the
    /// content culture, the view mode and the visitor's campaign and status. The user and the site
    /// are read from the database once per request (and again when they have been invalidated).
    /// </summary>
    public static class CMSContext
    {
        private const string CURRENT_USER_KEY = "CMSContext.CurrentUser";
        private const string CURRENT_SITE_KEY = "CMSContext.CurrentSite";
        private const string CURRENT_PAGE_KEY = "CMSContext.CurrentPageInfo";
        private const string CAMPAIGN_COOKIE = "CMSCampaign";
        private const string VISITOR_STATUS_COOKIE = "CMSVisitorStatus";
        private const string VISIT_STATUS_SESSION = "CMSCurrentVisitStatus";

        /// <summary>
        /// Name of the user that stands for visitors who have not signed in.
        /// </summary>
        public const string PUBLIC_USER_NAME = "public";


        #region "User"

        /// <summary>
        /// The current user: the user impersonated in the session (session value
        /// "ImpersonateUserName"), else the signed-in user of the request, else the user "public".
        /// Null when the user is not in the database.
        /// </summary>
        public static CurrentUserInfo CurrentUser
        {
            get
            {
                var items = (HttpContext.Current != null) ? HttpContext.Current.Items : null;
                var user = (items != null) ? items[CURRENT_USER_KEY] as CurrentUserInfo : null;
                if ((user == null) || !user.IsValid)
                {
                    user = LoadCurrentUser();
                    if (items != null)
                    {
                        items[CURRENT_USER_KEY] = user;
                    }
                }
                return user;
            }
        }


        private static CurrentUserInfo LoadCurrentUser()
        {
            string userName = ValidationHelper.GetString(SessionHelper.GetValue("ImpersonateUserName"), "");
            if (userName == "")
            {
                userName = GetIdentityName() ?? PUBLIC_USER_NAME;
            }

            UserInfo user = UserInfoProvider.GetUserInfo(userName);
            if ((user == null) && (userName != PUBLIC_USER_NAME))
            {
                // A signed-in name that is no (longer a) user is served as a visitor
                user = UserInfoProvider.GetUserInfo(PUBLIC_USER_NAME);
            }
            return (user != null) ? new CurrentUserInfo(user, true) : null;
        }


        /// <summary>
        /// Name of the authenticated identity of the request, null when none.
        /// </summary>
        private static string GetIdentityName()
        {
            var context = HttpContext.Current;
            IIdentity identity = ((context != null) && (context.User != null)) ? context.User.Identity : null;
            return ((identity != null) && identity.IsAuthenticated && !String.IsNullOrEmpty(identity.Name)) ? identity.Name : null;
        }


        /// <summary>
        /// Whether the request comes from a signed-in user (not the public user).
        /// </summary>
        public static bool IsAuthenticated()
        {
            if (GetIdentityName() == null)
            {
                return false;
            }
            var user = CurrentUser;
            return (user != null) && !String.Equals(user.UserName, PUBLIC_USER_NAME, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Signs the user in: sets the forms authentication cookie, and makes the rest of this
        /// request see the user too. With loadCultures, the user's stored content and user interface
        /// cultures become the preferred ones.
        /// </summary>
        /// <param name="userName">User name</param>
        /// <param name="createPersistentCookie">Keep the cookie beyond the browser session</param>
        /// <param name="loadCultures">Take over the user's cultures</param>
        public static void AuthenticateUser(string userName, bool createPersistentCookie, bool loadCultures)
        {
            var context = HttpContext.Current;
            if (context == null)
            {
                return;
            }

            FormsAuthentication.SetAuthCookie(userName, createPersistentCookie);
            context.User = new GenericPrincipal(new GenericIdentity(userName, "Forms"), new string[0]);
            context.Items.Remove(CURRENT_USER_KEY);

            if (loadCultures)
            {
                UserInfo user = UserInfoProvider.GetUserInfo(userName);
                if (user != null)
                {
                    if (!String.IsNullOrEmpty(user.PreferredCultureCode))
                    {
                        PreferredCultureCode = user.PreferredCultureCode;
                    }
                    if (!String.IsNullOrEmpty(user.PreferredUICultureCode))
                    {
                        CultureHelper.SetPreferredUICulture(user.PreferredUICultureCode);
                    }
                }
            }
        }

        #endregion


        #region "Site"

        /// <summary>
        /// The site of the request's domain (or one of its aliases); null when no site has it.
        /// </summary>
        public static CurrentSiteInfo CurrentSite
        {
            get
            {
                var items = (HttpContext.Current != null) ? HttpContext.Current.Items : null;
                var site = (items != null) ? items[CURRENT_SITE_KEY] as CurrentSiteInfo : null;
                if ((site == null) || !site.IsValid)
                {
                    SiteInfo source = SiteInfoProvider.GetCurrentSite();
                    site = (source != null) ? new CurrentSiteInfo(source, true) : null;
                    if ((items != null) && (site != null))
                    {
                        items[CURRENT_SITE_KEY] = site;
                    }
                }
                return site;
            }
        }


        /// <summary>
        /// The context values that queries take as parameters (report queries): the current user's and site's IDs and names and the preferred culture.
        /// </summary>
        public static System.Data.DataRow GetContextParametersDataRow()
        {
            var table = new System.Data.DataTable();
            table.Columns.Add("CMSContextCurrentUserID", typeof(int));
            table.Columns.Add("CMSContextCurrentUserName", typeof(string));
            table.Columns.Add("CMSContextCurrentSiteID", typeof(int));
            table.Columns.Add("CMSContextCurrentSiteName", typeof(string));
            table.Columns.Add("CMSContextCurrentCulture", typeof(string));
            var user = CurrentUser;
            return table.Rows.Add((user != null) ? user.UserID : 0, (user != null) ? user.UserName : "", CurrentSiteID, CurrentSiteName ?? "", PreferredCultureCode);
        }


        /// <summary>
        /// Code name of the current site, null when there is none.
        /// </summary>
        public static string CurrentSiteName
        {
            get
            {
                var site = CurrentSite;
                return (site != null) ? site.SiteName : null;
            }
        }


        /// <summary>
        /// ID of the current site, 0 when there is none.
        /// </summary>
        public static int CurrentSiteID
        {
            get
            {
                var site = CurrentSite;
                return (site != null) ? site.SiteID : 0;
            }
        }

        #endregion


        #region "Culture, view mode, page"

        /// <summary>
        /// The visitor's content culture (kept in a cookie), else the current site's default culture.
        /// </summary>
        public static string PreferredCultureCode
        {
            get
            {
                string culture = CultureHelper.GetPreferredCulture();
                return (culture != "") ? culture : CultureHelper.GetDefaultCulture(CurrentSiteName);
            }
            set
            {
                CultureHelper.SetPreferredCulture(value);
            }
        }


        /// <summary>
        /// The visitor's view mode (live site unless changed).
        /// </summary>
        public static ViewModeEnum ViewMode
        {
            get
            {
                return PortalContext.ViewMode;
            }
            set
            {
                PortalContext.SetViewMode(value);
            }
        }


        /// <summary>
        /// Alias path the request asked for (OriginalAliasPath).
        /// </summary>
        public static string CurrentAliasPath => OriginalAliasPath;


        /// <summary>
        /// Resolved URL of a dialog page.
        /// </summary>
        public static string ResolveDialogUrl(string url)
        {
            return URLHelper.ResolveUrl(url);
        }


        /// <summary>
        /// The document page the request shows, null when the request shows none.
        /// </summary>
        public static PageInfo CurrentPageInfo
        {
            get
            {
                return (HttpContext.Current != null) ? HttpContext.Current.Items[CURRENT_PAGE_KEY] as PageInfo : null;
            }
            set
            {
                if (HttpContext.Current != null)
                {
                    HttpContext.Current.Items[CURRENT_PAGE_KEY] = value;
                }
            }
        }


        /// <summary>
        /// The document the request shows, null when it shows none.
        /// </summary>
        public static TreeNode CurrentDocument
        {
            get { return GetItem("CMSContext.CurrentDocument") as TreeNode; }
            set { SetItem("CMSContext.CurrentDocument", value); }
        }


        /// <summary>
        /// Culture of the current document, null without one.
        /// </summary>
        public static CMS.Localization.CultureInfo CurrentDocumentCulture
        {
            get { return (CurrentDocument != null) ? CMS.Localization.CultureInfoProvider.GetCultureInfo(CurrentDocument.DocumentCulture) : null; }
        }


        /// <summary>
        /// Alias path the request asked for: the one set by the URL rewriting, else the request's path within
        /// the application without its extension ("/a/b.aspx" gives "/a/b"); null outside a request.
        /// </summary>
        public static string OriginalAliasPath
        {
            get
            {
                string path = GetItem("CMSContext.OriginalAliasPath") as string;
                if ((path != null) || (HttpContext.Current == null))
                {
                    return path;
                }
                path = HttpContext.Current.Request.AppRelativeCurrentExecutionFilePath.TrimStart('~');
                int dot = path.LastIndexOf('.');
                if (dot > path.LastIndexOf('/'))
                {
                    path = path.Substring(0, dot);
                }
                return (path == "") ? "/" : path;
            }
            set
            {
                SetItem("CMSContext.OriginalAliasPath", value);
            }
        }


        /// <summary>
        /// The object the current page edits, null for none.
        /// </summary>
        public static object EditedObject
        {
            get { return GetItem("CMSContext.EditedObject"); }
            set { SetItem("CMSContext.EditedObject", value); }
        }


        /// <summary>
        /// The parent of the object the current page edits, null for none.
        /// </summary>
        public static object EditedObjectParent
        {
            get { return GetItem("CMSContext.EditedObjectParent"); }
            set { SetItem("CMSContext.EditedObjectParent", value); }
        }


        /// <summary>
        /// Route data of the request (null when no route matched or outside a request).
        /// </summary>
        public static RouteData CurrentRouteData
        {
            get
            {
                return (HttpContext.Current != null) ? HttpContext.Current.Request.RequestContext.RouteData : null;
            }
        }


        /// <summary>
        /// The context's values by name (current user, site, document, ...) as a macro source; a new object each time.
        /// </summary>
        public static CMSDataContext Current
        {
            get { return new CMSDataContext(); }
        }


        /// <summary>
        /// The server time as the control shows it: in the current user's time zone.
        /// </summary>
        /// <param name="control">Control showing the time (may be null)</param>
        /// <param name="value">Server time</param>
        public static DateTime GetDateTimeForControl(Control control, DateTime value)
        {
            return TimeZoneHelper.ConvertToUserDateTime(value, CurrentUser);
        }


        private static object GetItem(string key)
        {
            return (HttpContext.Current != null) ? HttpContext.Current.Items[key] : null;
        }


        private static void SetItem(string key, object value)
        {
            if (HttpContext.Current != null)
            {
                HttpContext.Current.Items[key] = value;
            }
        }


        /// <summary>
        /// Raw URL of the request, null outside a request.
        /// </summary>
        public static string RawUrl
        {
            get
            {
                return (HttpContext.Current != null) ? HttpContext.Current.Request.RawUrl : null;
            }
        }


        /// <summary>
        /// Resolves the macros in the text with the context resolver (context macros included).
        /// </summary>
        public static string ResolveMacros(string text)
        {
            return ContextResolver.GetInstance().ResolveMacros(text);
        }

        #endregion


        #region "Visitor"

        /// <summary>
        /// The campaign the visitor came by (kept in a cookie for a day), null when none.
        /// </summary>
        public static string Campaign
        {
            get
            {
                return CookieHelper.GetValue(CAMPAIGN_COOKIE);
            }
            set
            {
                CookieHelper.SetValue(CAMPAIGN_COOKIE, value, DateTime.Now.AddDays(1));
            }
        }


        /// <summary>
        /// Whether the visitor is new or returning (kept in a cookie for a year).
        /// </summary>
        public static VisitorStatusEnum VisitorStatus
        {
            get
            {
                return (VisitorStatusEnum)ValidationHelper.GetInteger(CookieHelper.GetValue(VISITOR_STATUS_COOKIE), 0);
            }
            set
            {
                CookieHelper.SetValue(VISITOR_STATUS_COOKIE, ((int)value).ToString(), DateTime.Now.AddYears(1));
            }
        }


        /// <summary>
        /// The visitor's status for the current visit (kept in the session).
        /// </summary>
        public static VisitorStatusEnum CurrentVisitStatus
        {
            get
            {
                object status = SessionHelper.GetValue(VISIT_STATUS_SESSION);
                return (status is VisitorStatusEnum) ? (VisitorStatusEnum)status : VisitorStatusEnum.Unknown;
            }
            set
            {
                SessionHelper.SetValue(VISIT_STATUS_SESSION, value);
            }
        }

        #endregion


        #region "Module context"

        /// <summary>
        /// Version of the system: the version of the application's assembly.
        /// </summary>
        public static readonly string SYSTEM_VERSION_NUMBER = typeof(CMSContext).Assembly.GetName().Version.ToString();


        private static CMS.SettingsProvider.IContext mContextObject;


        /// <summary>
        /// The context registered by the CMSHelper module as "CMSContext": its properties are the public static properties of CMSContext.
        /// </summary>
        public static CMS.SettingsProvider.IContext ContextObject
        {
            get
            {
                return mContextObject ?? (mContextObject = new StaticPropertiesContext(typeof(CMSContext)));
            }
        }


        /// <summary>
        /// Context resolver of the current request (context macros included).
        /// </summary>
        public static ContextResolver CurrentResolver
        {
            get
            {
                return ContextResolver.GetInstance();
            }
        }


        /// <summary>
        /// Context whose properties are the public static properties of a class.
        /// </summary>
        private class StaticPropertiesContext : CMS.SettingsProvider.IContext
        {
            private readonly Type mType;


            public StaticPropertiesContext(Type type)
            {
                mType = type;
            }


            public System.Collections.Generic.IEnumerable<string> Properties
            {
                get
                {
                    return Array.ConvertAll(mType.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static), p => p.Name);
                }
            }


            public object GetProperty(string name)
            {
                object value;
                TryGetProperty(name, out value, false);
                return value;
            }


            public bool TryGetProperty(string name, out object value, bool virtualMode)
            {
                System.Reflection.PropertyInfo property = mType.GetProperty(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase);
                value = (property != null) ? property.GetValue(null, null) : null;
                return property != null;
            }
        }

        #endregion
    }
}
