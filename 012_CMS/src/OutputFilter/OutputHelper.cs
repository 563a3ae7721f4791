using System;
using System.Diagnostics;
using System.IO;

using CMS.GlobalHelper;

namespace CMS.OutputFilter
{
    /// <summary>
    /// Logging of the response output.
    /// </summary>
    public static class OutputHelper
    {
        private static readonly object lockObject = new object();


        /// <summary>
        /// True if the output of the current request is logged to ~/App_Data/logs/output.log, by the setting CMSLogOutputToFile unless set for the request.
        /// </summary>
        public static bool LogCurrentOutputToFile
        {
            get
            {
                object value = System.Web.HttpContext.Current?.Items["CMSLogOutputToFile"];
                return (value != null) ? (bool)value : ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSLogOutputToFile"], false);
            }
            set
            {
                System.Web.HttpContext.Current.Items["CMSLogOutputToFile"] = value;
            }
        }


        /// <summary>
        /// True if the output of the current request goes to the debug output, by the setting CMSDebugOutput.
        /// </summary>
        public static bool DebugCurrentRequest
        {
            get
            {
                return ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSDebugOutput"], false);
            }
        }


        /// <summary>
        /// Appends the output of the URL to the output log file.
        /// </summary>
        public static void LogOutputToFile(string url, string output)
        {
            string path = URLHelper.GetPhysicalPath("~/App_Data/logs/output.log");
            lock (lockObject)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.AppendAllText(path, DateTime.Now.ToString("s") + " " + url + Environment.NewLine + output + Environment.NewLine);
            }
        }


        /// <summary>
        /// Writes the output of the URL to the debug output.
        /// </summary>
        public static void LogOutputToDebug(string url, string output)
        {
            Trace.WriteLine(output, url);
        }
    }
}
