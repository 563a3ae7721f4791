using System.IO;

namespace CMS.Base
{
    /// <summary>
    /// Debug log files.
    /// </summary>
    public static class DebugHelper
    {
        /// <summary>
        /// Folder of the debug log files, App_Data of the web application.
        /// </summary>
        public static string LogFolder
        {
            get
            {
                return Path.Combine(SystemContext.WebApplicationPhysicalPath, "App_Data");
            }
        }


        /// <summary>
        /// Whether every debug logs to its file (app setting CMSLogEverythingToFile, default false).
        /// </summary>
        public static bool LogEverythingToFile
        {
            get
            {
                return string.Equals(System.Configuration.ConfigurationManager.AppSettings["CMSLogEverythingToFile"], "true", System.StringComparison.OrdinalIgnoreCase);
            }
        }


        /// <summary>
        /// Creates the folders of the given file path that don't exist yet.
        /// </summary>
        /// <param name="path">File path</param>
        /// <param name="startingPath">Path the folders are created under</param>
        public static void EnsureDiskPath(string path, string startingPath)
        {
            var folder = Path.GetDirectoryName(path.Replace('\\', Path.DirectorySeparatorChar));
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
        }
    

        /// <summary>
        /// Whether the debugs are off for the current request (DisableDebug).
        /// </summary>
        public static bool DebugDisabled => (System.Web.HttpContext.Current != null) && (System.Web.HttpContext.Current.Items["CMSDebugDisabled"] != null);


        /// <summary>
        /// Turns the debugs off for the current request.
        /// </summary>
        public static void DisableDebug()
        {
            if (System.Web.HttpContext.Current != null)
            {
                System.Web.HttpContext.Current.Items["CMSDebugDisabled"] = true;
            }
        }


        [System.ThreadStatic]
        private static System.Collections.Generic.Stack<string> mContexts;


        /// <summary>
        /// Enters the named debug context of the current thread (e.g. "ShoppingCart" while a cart is evaluated).
        /// </summary>
        /// <param name="contextName">Context name</param>
        public static void SetContext(string contextName)
        {
            (mContexts ?? (mContexts = new System.Collections.Generic.Stack<string>())).Push(contextName);
        }


        /// <summary>
        /// Leaves the debug context entered last by SetContext.
        /// </summary>
        public static void ReleaseContext()
        {
            if ((mContexts != null) && (mContexts.Count > 0))
            {
                mContexts.Pop();
            }
        }
    }
}
