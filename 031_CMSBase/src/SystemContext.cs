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
        private static string mServerName;


        /// <summary>
        /// Name of this web farm server: the app setting CMSWebFarmServerName unless set.
        /// </summary>
        public static string ServerName
        {
            get
            {
                return mServerName ?? (mServerName = System.Configuration.ConfigurationManager.AppSettings["CMSWebFarmServerName"] ?? "");
            }
            set
            {
                mServerName = value;
            }
        }


        /// <summary>
        /// True when the application runs in an Azure role (AzureHelper.IsRunningOnAzure).
        /// </summary>
        public static bool IsRunningOnAzure
        {
            get
            {
                return CMS.DataEngine.AzureHelper.IsRunningOnAzure;
            }
        }


        /// <summary>
        /// True when the application runs as a web site.
        /// </summary>
        public static bool IsWebSite
        {
            get
            {
                return HttpRuntime.AppDomainAppId != null;
            }
        }


        /// <summary>
        /// Virtual path of the application ("/" at the site root), empty outside a web site.
        /// </summary>
        public static string ApplicationPath
        {
            get
            {
                return HttpRuntime.AppDomainAppVirtualPath ?? "";
            }
        }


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

    }
}
