using System.Web;

namespace CMS.DataEngine
{
    /// <summary>
    /// The browser of the current request.
    /// </summary>
    public static class BrowserHelper
    {
        /// <summary>
        /// User agent of the current request, an empty string when there is none or no request.
        /// </summary>
        public static string GetUserAgent()
        {
            var context = HttpContext.Current;
            return ((context != null) ? context.Request.UserAgent : null) ?? "";
        }


        /// <summary>
        /// True for Internet Explorer (its user agent names MSIE or Trident).
        /// </summary>
        public static bool IsIE()
        {
            string agent = GetUserAgent() ?? "";
            return agent.Contains("MSIE") || agent.Contains("Trident/");
        }
    }
}
