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
        /// Physical path of the virtual path ("~/...") within the web application.
        /// </summary>
        public static string GetPhysicalPath(string virtualPath)
        {
            if (HostingEnvironment.IsHosted)
            {
                return HostingEnvironment.MapPath(virtualPath);
            }

            string relative = virtualPath.TrimStart('~').TrimStart('/').Replace('/', System.IO.Path.DirectorySeparatorChar);
            return System.IO.Path.Combine(SystemContext.WebApplicationPhysicalPath, relative);
        }
    }
}
