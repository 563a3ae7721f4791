using System.Web;

using CMS.GlobalHelper;

namespace CMS.Helpers
{
    /// <summary>
    /// Values of the current request.
    /// </summary>
    public static class RequestContext
    {
        /// <summary>
        /// Domain of the current request (URLHelper.GetCurrentDomain), empty outside a request.
        /// </summary>
        public static string CurrentDomain
        {
            get
            {
                return URLHelper.GetCurrentDomain();
            }
        }


        /// <summary>
        /// Domain of the current request with its port, empty outside a request.
        /// </summary>
        public static string FullDomain
        {
            get
            {
                return (URL != null) ? URL.Authority : "";
            }
        }


        /// <summary>
        /// URL of the current request, null outside a request.
        /// </summary>
        public static System.Uri URL
        {
            get
            {
                var context = HttpContext.Current;
                return (context != null) ? context.Request.Url : null;
            }
        }


        /// <summary>
        /// IP address of the server the current request came to, null outside a request.
        /// </summary>
        public static string ServerHostAddress
        {
            get
            {
                var context = HttpContext.Current;
                return (context != null) ? context.Request.ServerVariables["LOCAL_ADDR"] : null;
            }
        }


        /// <summary>
        /// IP address of the client of the current request, null outside a request.
        /// </summary>
        public static string UserHostAddress
        {
            get
            {
                var context = HttpContext.Current;
                return (context != null) ? context.Request.UserHostAddress : null;
            }
        }


        /// <summary>
        /// Raw URL of the request (with the application path and query), null outside a request.
        /// </summary>
        public static string RawURL => CMS.GlobalHelper.URLHelper.RawUrl;


        /// <summary>
        /// Application-relative URL of the request ("~/a.aspx?x=1"), null outside a request.
        /// </summary>
        public static string CurrentURL => CMS.GlobalHelper.URLHelper.CurrentURL;


        /// <summary>
        /// True for a request over HTTPS.
        /// </summary>
        public static bool IsSSL => (System.Web.HttpContext.Current != null) && System.Web.HttpContext.Current.Request.IsSecureConnection;
    }
}
