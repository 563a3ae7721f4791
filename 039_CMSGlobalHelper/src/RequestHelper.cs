using System;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Facts of the current request.
    /// </summary>
    public static class RequestHelper
    {
        /// <summary>
        /// True if the setting CMSAllowGZip is on and the client accepts gzip.
        /// </summary>
        public static bool UseGZip
        {
            get
            {
                var context = HttpContext.Current;
                if ((context == null) || !ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSAllowGZip"], false))
                {
                    return false;
                }

                string acceptEncoding = context.Request.Headers["Accept-Encoding"];
                return (acceptEncoding != null) && (acceptEncoding.IndexOf("gzip", StringComparison.OrdinalIgnoreCase) >= 0);
            }
        }


        /// <summary>
        /// True for an asynchronous postback of an update panel.
        /// </summary>
        public static bool IsAsyncPostback()
        {
            var context = HttpContext.Current;
            return (context != null) && !string.IsNullOrEmpty(context.Request.Headers["X-MicrosoftAjax"]);
        }


        /// <summary>
        /// True for a form post of a page.
        /// </summary>
        public static bool IsPostBack()
        {
            var context = HttpContext.Current;
            return (context != null) && string.Equals(context.Request.HttpMethod, "POST", StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// True if one of the controls caused the postback (it is the form's __EVENTTARGET or posted its name).
        /// </summary>
        public static bool CausedPostback(params System.Web.UI.Control[] controls)
        {
            var form = HttpContext.Current?.Request.Form;
            if (form == null)
            {
                return false;
            }
            foreach (var control in controls)
            {
                if ((control != null) && ((form["__EVENTTARGET"] == control.UniqueID) || (form[control.UniqueID] != null)))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// True for a client callback of a page.
        /// </summary>
        public static bool IsCallback()
        {
            var context = HttpContext.Current;
            return (context != null) && (context.Request.Form["__CALLBACKID"] != null);
        }


        /// <summary>
        /// True if the application uses forms authentication.
        /// </summary>
        public static bool IsFormsAuthentication()
        {
            var section = (AuthenticationSection)WebConfigurationManager.GetSection("system.web/authentication");
            return (section != null) && (section.Mode == AuthenticationMode.Forms);
        }


        /// <summary>
        /// Ends the current response.
        /// </summary>
        public static void EndResponse()
        {
            var context = HttpContext.Current;
            context.Response.Flush();
            context.ApplicationInstance.CompleteRequest();
        }


        /// <summary>
        /// Answers the current request with "404 Not Found" and ends it.
        /// </summary>
        public static void Respond404()
        {
            var response = HttpContext.Current.Response;
            response.Clear();
            response.StatusCode = 404;
            response.StatusDescription = "Not Found";
            response.End();
        }


        #region "Performance counters"

        /// <summary>
        /// Page requests.
        /// </summary>
        public static CMSPerformanceCounter TotalPageRequests { get; } = new CMSPerformanceCounter();

        /// <summary>
        /// Requests of system pages.
        /// </summary>
        public static CMSPerformanceCounter TotalSystemPageRequests { get; } = new CMSPerformanceCounter();

        /// <summary>
        /// Requests of files.
        /// </summary>
        public static CMSPerformanceCounter TotalGetFileRequests { get; } = new CMSPerformanceCounter();

        /// <summary>
        /// Requests of other resources.
        /// </summary>
        public static CMSPerformanceCounter TotalNonPageRequests { get; } = new CMSPerformanceCounter();

        /// <summary>
        /// Requests answered with "page not found".
        /// </summary>
        public static CMSPerformanceCounter TotalPageNotFoundRequests { get; } = new CMSPerformanceCounter();

        /// <summary>
        /// Requests being processed.
        /// </summary>
        public static CMSPerformanceCounter PendingRequests { get; } = new CMSPerformanceCounter();

        /// <summary>
        /// Requests of robots.txt.
        /// </summary>
        public static CMSPerformanceCounter TotalPageRobotsTxtRequests { get; } = new CMSPerformanceCounter();

        #endregion
    

        /// <summary>
        /// Whether the file pages end the response (app setting CMSGetFileEndRequest, default true) rather than only completing the request.
        /// </summary>
        public static bool GetFileEndRequest => ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSGetFileEndRequest"], true);


        /// <summary>
        /// Skips the rest of the request's pipeline to its end.
        /// </summary>
        public static void CompleteRequest()
        {
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }


        /// <summary>
        /// Value of the request header, or the default value.
        /// </summary>
        public static string GetHeader(string name, string defaultValue)
        {
            return HttpContext.Current?.Request.Headers[name] ?? defaultValue;
        }
}
}
