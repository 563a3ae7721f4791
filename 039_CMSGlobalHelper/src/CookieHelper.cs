using System;
using System.Web;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Cookies of the current request and response.
    /// </summary>
    public static class CookieHelper
    {
        /// <summary>
        /// The cookie values of the request by name (the Cookies macro source), the same container the web services read.
        /// </summary>
        public static CMS.SettingsProvider.ISimpleDataContainer Instance
        {
            get
            {
                return CMS.Helpers.ServiceCookieHelper.Instance;
            }
        }


        /// <summary>
        /// Value of the cookie: set in this response, or sent with the request. Null if there is none.
        /// </summary>
        public static string GetValue(string name)
        {
            var context = HttpContext.Current;
            if (context == null)
            {
                return null;
            }

            // A cookie set during this request wins over the one the request brought
            if (Array.IndexOf(context.Response.Cookies.AllKeys, name) >= 0)
            {
                return context.Response.Cookies[name].Value;
            }

            var cookie = context.Request.Cookies[name];
            return (cookie != null) ? cookie.Value : null;
        }


        /// <summary>
        /// Sets the cookie in the response.
        /// </summary>
        public static void SetValue(string name, string value, DateTime expires)
        {
            var context = HttpContext.Current;
            if (context == null)
            {
                return;
            }

            var cookie = new HttpCookie(name, value) { Expires = expires, HttpOnly = true, Path = "/" };
            context.Response.Cookies.Set(cookie);
        }


        /// <summary>
        /// Cookies of the current request, null outside a request.
        /// </summary>
        public static HttpCookieCollection RequestCookies
        {
            get
            {
                var context = HttpContext.Current;
                return (context != null) ? context.Request.Cookies : null;
            }
        }


        /// <summary>
        /// True if the request brought the cookie.
        /// </summary>
        public static bool RequestCookieExists(string name)
        {
            var cookies = RequestCookies;
            return (cookies != null) && (Array.IndexOf(cookies.AllKeys, name) >= 0);
        }


        /// <summary>
        /// Sends the request's cookie back with the new expiration; a past date makes the browser remove it.
        /// </summary>
        /// <param name="name">Cookie name</param>
        /// <param name="expiration">New expiration</param>
        /// <param name="httpOnly">Hide the cookie from client scripts</param>
        public static void ChangeCookieExpiration(string name, DateTime expiration, bool httpOnly)
        {
            var cookie = RequestCookies[name];
            HttpContext.Current.Response.Cookies.Set(new HttpCookie(name, cookie.Value) { Expires = expiration, HttpOnly = httpOnly, Path = cookie.Path ?? "/" });
        }
    }
}
