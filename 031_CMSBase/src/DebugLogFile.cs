using System;
using System.Web;
using CMS.Core;
using System.Web.Hosting;

namespace CMS.Base
{
    /// <summary>
    /// Debug log storing for admin account.
    /// </summary>
    /// <example>
    /// You can use this class this way instead of using <see cref="DebugHelper"/>:
    /// <para></para><code>
    /// DebugLogFile.Instance.Value = @"C:\Debug.txt"
    /// DebugLogFile.Instance.Value.AppendLine("Data to log")
    /// </code>
    /// </example>
    [Obsolete("Class was not designed to be used in custom code and will be removed.")]
    public class DebugLogFile : CMSLazy<string>
    {
        #region "Methods"

        /// <summary>
        /// Gives the file for the log.
        /// </summary>
        /// <param name="fileName">File name</param>
        public static string GetLogFileName(string fileName)
        {
            // Joined with a literal backslash, so a fileName holding folder parts ends up under
            // LogFolder as a subpath.
            string logFileName = DebugHelper.LogFolder + @"\" + fileName;

            // The folder is created before the path is returned, so callers can write to it
            // directly.
            DebugHelper.EnsureDiskPath(logFileName, SystemContext.WebApplicationPhysicalPath);

            return logFileName;
        }


        /// <summary>
        /// Returns false if Value is not ready to be intialized to prevent property settings out of context.
        /// </summary>
        protected override bool CanInitialize()
        {
            // With no HttpContext, for example on a background thread, the value stays
            // uninitialized instead of taking out-of-context settings.
            if (HttpContext.Current == null)
            {
                return false;
            }
            return base.CanInitialize();
        }

        #endregion
    }
}
