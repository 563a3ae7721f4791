using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Web;

using CMS.GlobalHelper;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Security debug (the security checks of a request, logged when the app setting CMSDebugSecurity is on) and hashes.
    /// </summary>
    public static partial class SecurityHelper
    {
        private const string LOG_KEY = "CMSSecurityLog";


        /// <summary>
        /// True if the security checks of the current request are logged (app setting CMSDebugSecurity, default false).
        /// </summary>
        public static bool DebugCurrentRequest
        {
            get
            {
                return (HttpContext.Current != null) && ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSDebugSecurity"], false);
            }
        }


        /// <summary>
        /// Security checks logged for the current request (columns SecurityOperation, UserName, Resource, Name,
        /// Result, SiteName, Indent, Time); null when nothing is logged.
        /// </summary>
        private static DataTable CurrentRequestLog
        {
            get
            {
                var context = HttpContext.Current;
                return (context != null) ? context.Items[LOG_KEY] as DataTable : null;
            }
        }


        private static DataTable EnsureLog()
        {
            var table = CurrentRequestLog;
            if (table == null)
            {
                table = new DataTable("SecurityLog");
                table.Columns.Add("SecurityOperation", typeof(string));
                table.Columns.Add("UserName", typeof(string));
                table.Columns.Add("Resource", typeof(string));
                table.Columns.Add("Name", typeof(string));
                table.Columns.Add("Result", typeof(bool));
                table.Columns.Add("SiteName", typeof(string));
                table.Columns.Add("Indent", typeof(int));
                table.Columns.Add("Time", typeof(DateTime));
                HttpContext.Current.Items[LOG_KEY] = table;
            }
            return table;
        }


        /// <summary>
        /// Adds the entry of a security check that is starting, so the checks it makes on its way are logged
        /// after it; null when the request's security checks are not logged. SetLogItemData fills it in.
        /// </summary>
        /// <param name="operation">Name of the check</param>
        public static DataRow ReserveSecurityLogItem(string operation)
        {
            if (!DebugCurrentRequest)
            {
                return null;
            }

            var table = EnsureLog();
            DataRow row = table.NewRow();
            row["SecurityOperation"] = operation;
            row["Indent"] = 0;
            row["Time"] = DateTime.Now;
            table.Rows.Add(row);
            return row;
        }


        /// <summary>
        /// Fills in the entry reserved by ReserveSecurityLogItem; does nothing for null.
        /// </summary>
        public static void SetLogItemData(DataRow item, string userName, string resource, string name, bool result, string siteName)
        {
            if (item == null)
            {
                return;
            }

            item["UserName"] = userName;
            item["Resource"] = resource;
            item["Name"] = name;
            item["Result"] = result;
            item["SiteName"] = siteName;
        }


        /// <summary>
        /// Logs a finished security check when the request's security checks are logged.
        /// </summary>
        /// <param name="indent">Nesting level of the check, -1 for none</param>
        public static void LogSecurityOperation(string userName, string operation, string resource, string name, bool result, string siteName, int indent)
        {
            DataRow row = ReserveSecurityLogItem(operation);
            if (row != null)
            {
                row["Indent"] = Math.Max(indent, 0);
                SetLogItemData(row, userName, resource, name, result, siteName);
            }
        }


        /// <summary>
        /// SHA-256 hash of the text (UTF-8) as lower-case hex; an empty string is hashed too, null is taken as empty.
        /// </summary>
        public static string GetSHA2Hash(string text)
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
                var sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
