using CMS.SettingsProvider;
using System.Linq;
using System;
using System.Web;
using System.Web.Hosting;

using CMS.Base;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// URLs and paths of the web application.
    /// </summary>
    public static class URLHelper
    {
        /// <summary>
        /// Domain of the current request (host, with the port when it is not the scheme's default),
        /// or an empty string outside a request.
        /// </summary>
        public static string GetCurrentDomain()
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
            {
                return string.Empty;
            }

            try
            {
                return context.Request.Url.Authority;
            }
            catch (HttpException)
            {
                // No request in this context (application start)
                return string.Empty;
            }
        }


        /// <summary>
        /// Physical path of the web application root.
        /// </summary>
        public static string WebApplicationPhysicalPath
        {
            get
            {
                return SystemContext.WebApplicationPhysicalPath;
            }
        }


        /// <summary>
        /// Physical path of the virtual path ("~/...") within the web application.
        /// </summary>
        public static string GetPhysicalPath(string virtualPath)
        {
            // Outside a request Mono's MapPath gives null: the path is then made from the application's folder
            string mapped = HostingEnvironment.IsHosted ? HostingEnvironment.MapPath(virtualPath) : null;
            if (mapped != null)
            {
                return mapped;
            }

            string relative = virtualPath.TrimStart('~').TrimStart('/').Replace('/', System.IO.Path.DirectorySeparatorChar);
            return System.IO.Path.Combine(SystemContext.WebApplicationPhysicalPath, relative);
        }


        /// <summary>
        /// Query parameter of the document alias path.
        /// </summary>
        public const string AliasPathParameterName = "aliaspath";

        /// <summary>
        /// Query parameter of the culture.
        /// </summary>
        public const string LanguageParameterName = "lang";


        /// <summary>
        /// The IPv4 form of the address (an IPv4 address mapped to IPv6 is unmapped); other addresses as given.
        /// </summary>
        public static string GetIPv4Address(string address)
        {
            System.Net.IPAddress ip;
            if (System.Net.IPAddress.TryParse(address, out ip) && ip.IsIPv4MappedToIPv6)
            {
                return ip.MapToIPv4().ToString();
            }
            return address;
        }


        /// <summary>
        /// Virtual path of the application ("/" or "/app"); "/" outside a request.
        /// </summary>
        public static string ApplicationPath
        {
            get
            {
                string path = HostingEnvironment.ApplicationVirtualPath;
                if (string.IsNullOrEmpty(path) && (HttpContext.Current != null))
                {
                    path = HttpContext.Current.Request.ApplicationPath;
                }
                return string.IsNullOrEmpty(path) ? "/" : path;
            }
        }


        /// <summary>
        /// The text after the first separator ("a\\b\\c" with "\\" gives "b\\c"); the text itself
        /// when it has no separator.
        /// </summary>
        public static string RemoveFirstPart(string text, string separator)
        {
            int index = text.IndexOf(separator, StringComparison.Ordinal);
            return (index >= 0) ? text.Substring(index + separator.Length) : text;
        }


        /// <summary>
        /// The URL without its query string (and fragment).
        /// </summary>
        public static string RemoveQuery(string url)
        {
            if (url == null)
            {
                return null;
            }

            int index = url.IndexOfAny(new[] { '?', '#' });
            return (index >= 0) ? url.Substring(0, index) : url;
        }


        /// <summary>
        /// The URL without the application path at its start ("/app/a.aspx" gives "/a.aspx").
        /// </summary>
        public static string RemoveApplicationPath(string url)
        {
            string appPath = ApplicationPath.TrimEnd('/');
            if (string.IsNullOrEmpty(url) || (appPath == ""))
            {
                return url;
            }

            if (url.StartsWith(appPath, StringComparison.OrdinalIgnoreCase) && ((url.Length == appPath.Length) || (url[appPath.Length] == '/') || (url[appPath.Length] == '?')))
            {
                return url.Substring(appPath.Length);
            }
            return url;
        }


        /// <summary>
        /// The URL with a leading "~" replaced by the application path ("~/a.aspx" gives "/app/a.aspx").
        /// </summary>
        public static string ResolveUrl(string url)
        {
            if (string.IsNullOrEmpty(url) || !url.StartsWith("~", StringComparison.Ordinal))
            {
                return url;
            }

            return ApplicationPath.TrimEnd('/') + "/" + url.Substring(1).TrimStart('/');
        }


        /// <summary>
        /// Raw URL of the current request (with the application path and query), null outside a request.
        /// </summary>
        public static string RawUrl
        {
            get
            {
                return HttpContext.Current?.Request.RawUrl;
            }
        }


        /// <summary>
        /// Application-relative URL ("~/a.aspx?x=1") of the current request, null outside a request.
        /// </summary>
        public static string CurrentURL
        {
            get
            {
                var context = HttpContext.Current;
                return (context != null) ? "~" + EnsureSlash(RemoveApplicationPath(context.Request.RawUrl)) : null;
            }
        }


        /// <summary>
        /// Application-relative path ("~/a.aspx") of the current request, without the query; null outside a request.
        /// </summary>
        public static string CurrentRelativePath
        {
            get
            {
                var context = HttpContext.Current;
                return (context != null) ? "~" + EnsureSlash(RemoveApplicationPath(context.Request.Path)) : null;
            }
        }


        /// <summary>
        /// Application-relative path ("~/a.aspx") of the URI, without the query; null for null.
        /// </summary>
        public static string GetAppRelativePath(Uri uri)
        {
            if (uri == null)
            {
                return null;
            }

            return "~" + EnsureSlash(RemoveApplicationPath(uri.AbsolutePath));
        }


        /// <summary>
        /// Redirects the current request to the URL ("~/" resolved) and ends it.
        /// </summary>
        public static void Redirect(string url)
        {
            HttpContext.Current.Response.Redirect(ResolveUrl(url), true);
        }


        private static string EnsureSlash(string path)
        {
            return (path ?? "").StartsWith("/", StringComparison.Ordinal) ? path : "/" + path;
        }
    


        /// <summary>
        /// URL of the web application of the current request (scheme, domain and application path, no slash at the end); empty outside a request.
        /// </summary>
        public static string GetFullApplicationUrl()
        {
            string domain = GetCurrentDomain();
            return (domain == "") ? "" : HttpContext.Current.Request.Url.Scheme + "://" + domain + HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/');
        }


        /// <summary>
        /// The URL with the query parameter set to the value (replacing its earlier value).
        /// </summary>
        public static string AddParameterToUrl(string url, string name, string value)
        {
            url = RemoveParameterFromUrl(url, name);
            return url + (url.Contains("?") ? "&" : "?") + HttpUtility.UrlEncode(name) + "=" + HttpUtility.UrlEncode(value);
        }


        /// <summary>
        /// The text made safe for a part of a URL: each run of characters other than letters, digits, '-', '_'
        /// and '.' becomes one '-'.
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="siteName">Site name</param>
        public static string GetSafeUrlPart(string text, string siteName)
        {
            return System.Text.RegularExpressions.Regex.Replace(text ?? "", @"[^\w\-\.]+", "-").Trim('-');
        }


        /// <summary>
        /// The URL without the query parameter (ignoring case).
        /// </summary>
        public static string RemoveParameterFromUrl(string url, string name)
        {
            int q = url.IndexOf('?');
            if (q < 0)
            {
                return url;
            }
            var parts = url.Substring(q + 1).Split('&').Where(p => (p != "") && !string.Equals(HttpUtility.UrlDecode(p.Split('=')[0]), name, StringComparison.OrdinalIgnoreCase)).ToArray();
            return url.Substring(0, q) + ((parts.Length > 0) ? "?" + string.Join("&", parts) : "");
        }


        /// <summary>
        /// The query of the URL with its "?", empty for none.
        /// </summary>
        public static string GetQuery(string url)
        {
            int q = (url ?? "").IndexOf('?');
            return (q < 0) ? "" : url.Substring(q);
        }


        /// <summary>
        /// The URL relative to the application ("~/..."): an absolute path within the application path loses it.
        /// </summary>
        public static string UnResolveUrl(string url, string applicationPath)
        {
            string app = applicationPath.TrimEnd('/');
            if (url.StartsWith("/", StringComparison.Ordinal) && ((app == "") || url.StartsWith(app + "/", StringComparison.OrdinalIgnoreCase) || string.Equals(url, app, StringComparison.OrdinalIgnoreCase)))
            {
                return "~" + EnsureSlash(url.Substring(app.Length));
            }
            return url;
        }


        /// <summary>
        /// Absolute URL of the URL ("~/..." or a path) on the domain, with the request's scheme.
        /// </summary>
        public static string GetAbsoluteUrl(string url, string domain)
        {
            if (url.Contains("://"))
            {
                return url;
            }
            string scheme = (HttpContext.Current != null) ? HttpContext.Current.Request.Url.Scheme : "http";
            return scheme + "://" + domain.TrimEnd('/') + ResolveUrl(url);
        }


        /// <summary>
        /// Absolute URL on the request's domain; outside a request the URL as it is.
        /// </summary>
        public static string GetAbsoluteUrl(string url)
        {
            return GetAbsoluteUrl(url, GetCurrentDomain(), null, null);
        }


        /// <summary>
        /// Absolute URL on the domain; without a domain (outside a request) the URL as it is.
        /// </summary>
        public static string GetAbsoluteUrl(string url, string domain, string applicationUrl, string defaultUrl)
        {
            return string.IsNullOrEmpty(domain) ? url : GetAbsoluteUrl(url, domain);
        }


        /// <summary>
        /// The URL with the parameter set to the value (AddParameterToUrl, which replaces it).
        /// </summary>
        public static string UpdateParameterInUrl(string url, string name, string value)
        {
            return AddParameterToUrl(url, name, value);
        }


        /// <summary>
        /// Resolved URL; with absolute, with the request's scheme and domain.
        /// </summary>
        public static string ResolveUrl(string url, bool absolute)
        {
            return absolute ? GetAbsoluteUrl(url, GetCurrentDomain()) : ResolveUrl(url);
        }


        /// <summary>
        /// The URL with "~/" resolved (when resolveTilde), with the request's scheme and domain when absolute.
        /// </summary>
        public static string ResolveUrl(string url, bool resolveTilde, bool absolute)
        {
            return absolute ? GetAbsoluteUrl(url, GetCurrentDomain()) : (resolveTilde ? ResolveUrl(url) : url);
        }


        /// <summary>
        /// True if the site's URLs begin with the culture (settings key CMSUseLangPrefixForUrls of the site).
        /// </summary>
        [Obsolete("Culture-specific URLs replace the language prefix.")]
        public static bool UseLangPrefixForUrls(string siteName)
        {
            return SettingsKeyProvider.GetBoolValue(siteName + ".CMSUseLangPrefixForUrls");
        }


        /// <summary>
        /// Extension of the site's friendly URLs (settings key CMSFriendlyURLExtension), empty for none.
        /// </summary>
        /// <param name="siteName">Site name</param>
        public static string GetFriendlyExtension(string siteName)
        {
            return CMS.SettingsProvider.SettingsKeyProvider.GetStringValue(siteName + ".CMSFriendlyURLExtension");
        }


        /// <summary>
        /// The physical path of a virtual path ("~/a/b.aspx"): the base path joined with the path's
        /// parts, separated by the separator; a prefix, when given, replaces the base path.
        /// </summary>
        public static string CombinePath(string path, char separator, string basePath, string prefix)
        {
            string relative = path.TrimStart('~').Replace('/', separator).Replace('\\', separator).TrimStart(separator);
            return (prefix ?? basePath).TrimEnd(separator, '/', '\\') + separator + relative;
        }
    }
}
