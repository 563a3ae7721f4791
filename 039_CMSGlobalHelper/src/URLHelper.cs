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
