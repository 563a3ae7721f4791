// Stands in for SQL Server's database: a SQLite file, created on first use from the plain SQL file
// CMS.sql next to it (web/App_Data/CMS.sql) when the file does not exist yet; SQLite has no stored
// procedures, so the procedures of CMS.sql (CREATE PROCEDURE name ... AS / BEGIN / ... / END) are kept
// out of the database and their bodies read from CMS.sql when called.
using System;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using Mono.Data.Sqlite;

namespace CMS.SqlServerStub
{
    /// <summary>
    /// Resolves the database file of a connection string and creates the database when it is missing.
    /// </summary>
    public static class Database
    {
        private static readonly object mLock = new object();
        private static readonly Regex Procedure = new Regex(@"^CREATE\s+PROCEDURE\s+(\w+)\b.*?^AS\s*^BEGIN\s*$(.*?)^END\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);


        /// <summary>
        /// The body of the stored procedure of CMS.sql next to the database of the connection string, null for none.
        /// </summary>
        public static string GetProcedureBody(string connectionString, string name)
        {
            var builder = new DbConnectionStringBuilder();
            builder.ConnectionString = Prepare(connectionString);
            string script = Path.Combine(Path.GetDirectoryName(Convert.ToString(builder["Data Source"])), "CMS.sql");
            foreach (Match match in Procedure.Matches(File.ReadAllText(script)))
            {
                if (string.Equals(match.Groups[1].Value, name, StringComparison.OrdinalIgnoreCase))
                {
                    return match.Groups[2].Value;
                }
            }
            return null;
        }


        /// <summary>
        /// The connection string with its data source as a full path ("|DataDirectory|" is the
        /// site's App_Data folder, "~/" the site folder); a missing database file is created from
        /// CMS.sql in its folder.
        /// </summary>
        public static string Prepare(string connectionString)
        {
            var builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            object source;
            if (!builder.TryGetValue("Data Source", out source) || (Convert.ToString(source) == ":memory:"))
            {
                return connectionString;
            }

            string path = Resolve(Convert.ToString(source));
            builder["Data Source"] = path;
            // GUIDs as text, so that SQL comparing a uniqueidentifier with its text ('...') finds it, as on SQL Server
            builder["BinaryGUID"] = "False";
            // Servers sharing the file wait up to 30 seconds for its lock
            builder["Default Timeout"] = "30";

            lock (mLock)
            {
                string script = Path.Combine(Path.GetDirectoryName(path), "CMS.sql");
                if (!File.Exists(path) && File.Exists(script))
                {
                    Create(builder.ConnectionString, path, File.ReadAllText(script));
                }
            }

            return builder.ConnectionString;
        }


        private static string Resolve(string path)
        {
            string site = HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory;
            if (path.StartsWith("|DataDirectory|", StringComparison.OrdinalIgnoreCase))
            {
                string dataDirectory = (AppDomain.CurrentDomain.GetData("DataDirectory") as string) ?? Path.Combine(site, "App_Data");
                path = Path.Combine(dataDirectory, path.Substring("|DataDirectory|".Length).TrimStart('/', '\\'));
            }
            else if (path.StartsWith("~/"))
            {
                path = Path.Combine(site, path.Substring(2));
            }
            return Path.GetFullPath(path);
        }


        private static void Create(string connectionString, string path, string script)
        {
            try
            {
                using (var connection = new SqliteConnection(connectionString))
                {
                    connection.Open();
                    using (var command = new SqliteCommand(TSqlRewriter.Rewrite(Procedure.Replace(script, "")), connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch
            {
                // A half-made database is dropped so that the next use creates it again
                File.Delete(path);
                throw;
            }
        }
    }
}
