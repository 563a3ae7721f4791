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
    }
}
