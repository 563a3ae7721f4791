using System;
using System.Web;

namespace CMS.Helpers
{
    /// <summary>
    /// HTTP response helpers.
    /// </summary>
    public static class HTTPHelper
    {
        /// <summary>
        /// Sets the Content-Disposition of the file: attachment when the query parameter "disposition" says so, else inline.
        /// </summary>
        public static void SetFileDisposition(string fileName, string extension)
        {
            HttpContext context = HttpContext.Current;
            string disposition = String.Equals(context.Request.QueryString["disposition"], "attachment", StringComparison.OrdinalIgnoreCase) ? "attachment" : "inline";
            context.Response.AddHeader("Content-Disposition", disposition + "; filename=\"" + HttpUtility.UrlPathEncode(fileName) + "\"");
        }
    }
}
