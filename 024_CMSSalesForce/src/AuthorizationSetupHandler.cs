/*
 * Answers a JSONP-style request by wrapping a fixed enabled flag in the caller's callback name, so
 * a client script can detect that authorization setup is complete.
 */
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace CMS.SalesForce
{
    /// <summary>
    /// Provides a flag for clients to determine that the SalesForce OAuth2 authorization setup has been completed.
    /// </summary>
    public class AuthorizationSetupHandler : IHttpHandler
    {
        /// <summary>
        /// Process the request.
        /// </summary>
        /// <param name="context">HTTP context.</param>
        public void ProcessRequest(HttpContext context)
        {
            // Removes every character other than word characters, $ and dot from the callback
            // name, so 'cb(1);x' becomes 'cb1x'.
            string callback = Regex.Replace(context.Request.Params["callback"] ?? string.Empty, @"[^\w\$\.]", string.Empty);
            // Braces are doubled for string.Format, so callback 'cb' gives cb('{enabled:true}');
            string json = string.Format("{0}('{{enabled:true}}');", callback);

            context.Response.ContentType = "application/json";
            context.Response.ContentEncoding = Encoding.UTF8;
            context.Response.Write(json);
        }

        /// <summary>
        /// Gets a value indicating whether the handler is reusable.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return true;
            }
        }
    }
}
