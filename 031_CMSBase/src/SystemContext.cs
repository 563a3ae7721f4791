using System;
using System.Web;

namespace CMS.Base
{
    /// <summary>
    /// Facts of the running application.
    /// </summary>
    public static class SystemContext
    {
        private static string mWebApplicationPhysicalPath;


        /// <summary>
        /// Name of the machine the application runs on.
        /// </summary>
        public static string MachineName
        {
            get
            {
                return Environment.MachineName;
            }
        }


        /// <summary>
        /// Physical path of the web application root: the site folder when hosted, the application base folder otherwise.
        /// </summary>
        public static string WebApplicationPhysicalPath
        {
            get
            {
                return mWebApplicationPhysicalPath ?? (HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory).TrimEnd('\\', '/');
            }
            set
            {
                mWebApplicationPhysicalPath = value;
            }
        }


        /// <summary>
        /// Virtual path of the application ("/" at the root).
        /// </summary>
        public static string ApplicationPath => CMS.GlobalHelper.URLHelper.ApplicationPath;
    }
}
