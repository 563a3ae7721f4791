// Stands in for SQL Server: rewrites the few T-SQL forms the code uses into SQLite SQL.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace CMS.SqlServerStub
{
    /// <summary>
    /// Rewrites only these T-SQL forms: SELECT TOP n / TOP (n) -> LIMIT n, SCOPE_IDENTITY() ->
    /// last_insert_rowid(), GETDATE() -> datetime('now','localtime'), WITH (NOLOCK) -> removed,
    /// N'...' -> '...', "int NOT NULL IDENTITY(1,1) PRIMARY KEY" -> "INTEGER PRIMARY KEY AUTOINCREMENT",
    /// DATEADD(day, n, CURRENT_TIMESTAMP) -> datetime('now','localtime','n days') (local time, as SQL Server's),
    /// INFORMATION_SCHEMA.TABLES -> the tables of sqlite_master, OBJECTPROPERTY(object_id(t), N'IsUserTable') -> 1
    /// (sqlite_master's tables are the user's), db_name() -> the file of the main database.
    /// String literals are left untouched.
    /// </summary>
    public static class TSqlRewriter
    {
        private const RegexOptions Opts = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

        // A line comment or a string literal; a literal taken out is marked \u0001 index \u0002
        private static readonly Regex Literal = new Regex(@"--[^\r\n]*|'(?:[^']|'')*'", Opts);
        private static readonly Regex LiteralMark = new Regex("\u0001(\\d+)\u0002", Opts);

        private static readonly Regex NPrefix = new Regex("(?<![\\w\\]])N(?=\u0001)", Opts);
        private static readonly Regex ScopeIdentity = new Regex(@"\bSCOPE_IDENTITY\s*\(\s*\)", Opts);
        private static readonly Regex GetDate = new Regex(@"\bGETDATE\s*\(\s*\)", Opts);
        private static readonly Regex DateAddDays = new Regex(@"\bDATEADD\s*\(\s*day\s*,\s*(-?)\s*(\d+)\s*,\s*CURRENT_TIMESTAMP\s*\)", Opts);
        private static readonly Regex InformationSchemaTables = new Regex(@"\bINFORMATION_SCHEMA\.TABLES\b", Opts);
        private static readonly Regex IsUserTable = new Regex(@"\bOBJECTPROPERTY\s*\(\s*object_id\s*\(\s*\w+\s*\)\s*,\s*\u0001(\d+)\u0002\s*\)", Opts);
        private static readonly Regex DbName = new Regex(@"\bdb_name\s*\(\s*\)", Opts);
        private static readonly Regex NoLock = new Regex(@"\s*\bWITH\s*\(\s*NOLOCK\s*\)", Opts);
        private static readonly Regex Identity = new Regex(
            @"(?:\bint\b|\[int\])\s+(?:NOT\s+NULL\s+)?IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s+(?:NOT\s+NULL\s+)?PRIMARY\s+KEY(?:\s+(?:NON)?CLUSTERED)?", Opts);
        private static readonly Regex Top = new Regex(
            @"\bSELECT(\s+DISTINCT)?\s+TOP\s*(?:\(\s*(\d+|@\w+)\s*\)|(\d+))\s*", Opts);
        private static readonly Regex SetOperatorAfter = new Regex(@"\G\s+(?:UNION|EXCEPT|INTERSECT)\b", Opts);
        private static readonly Regex SetOperatorBefore = new Regex(@"\b(?:UNION(?:\s+ALL)?|EXCEPT|INTERSECT)\s*$", Opts);


        /// <summary>
        /// Returns the query with the T-SQL forms above rewritten for SQLite.
        /// </summary>
        public static string Rewrite(string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                return sql;
            }

            // Take the string literals out so that nothing inside them is rewritten; drop line comments
            var literals = new List<string>();
            string text = Literal.Replace(sql, m =>
            {
                if (m.Value.StartsWith("--"))
                {
                    return "";
                }
                literals.Add(m.Value);
                return "\u0001" + (literals.Count - 1) + "\u0002";
            });

            text = NPrefix.Replace(text, "");
            text = ScopeIdentity.Replace(text, "last_insert_rowid()");
            text = GetDate.Replace(text, "datetime('now','localtime')");
            text = DateAddDays.Replace(text, "datetime('now','localtime','$1$2 days')");
            text = NoLock.Replace(text, "");
            text = InformationSchemaTables.Replace(text, "(SELECT name AS TABLE_NAME, 'BASE TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%')");
            text = IsUserTable.Replace(text, m => string.Equals(literals[int.Parse(m.Groups[1].Value)], "'IsUserTable'", StringComparison.OrdinalIgnoreCase) ? "1" : m.Value);
            text = DbName.Replace(text, "(SELECT file FROM pragma_database_list WHERE name = 'main')");
            text = Identity.Replace(text, "INTEGER PRIMARY KEY AUTOINCREMENT");
            text = RewriteTop(text);

            return LiteralMark.Replace(text, m => literals[int.Parse(m.Groups[1].Value)]);
        }


        /// <summary>
        /// Each "SELECT [DISTINCT] TOP n" loses its TOP and gets "LIMIT n" at the end of its own
        /// statement: before the closing parenthesis of its subquery, the next ';' or the end. A branch of a
        /// UNION (EXCEPT, INTERSECT) ends at the operator and becomes "SELECT * FROM (... LIMIT n)", as SQLite
        /// takes no LIMIT in a branch.
        /// </summary>
        private static string RewriteTop(string text)
        {
            Match m;
            while ((m = Top.Match(text)).Success)
            {
                string count = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
                string head = "SELECT" + (m.Groups[1].Success ? " DISTINCT" : "") + " ";
                int start = m.Index + m.Length;
                int end = FindStatementEnd(text, start);
                bool branch = SetOperatorAfter.IsMatch(text, end) || SetOperatorBefore.IsMatch(text.Substring(0, m.Index));

                var sb = new StringBuilder();
                sb.Append(text, 0, m.Index);
                sb.Append(branch ? "SELECT * FROM (" + head : head);
                sb.Append(text.Substring(start, end - start).TrimEnd());
                sb.Append(" LIMIT ").Append(count).Append(branch ? ")" : "");
                sb.Append(text.Substring(end));
                text = sb.ToString();
            }
            return text;
        }


        private static int FindStatementEnd(string text, int start)
        {
            int depth = 0;
            for (int i = start; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '(')
                {
                    depth++;
                }
                else if (c == ')')
                {
                    if (depth == 0)
                    {
                        return i;
                    }
                    depth--;
                }
                else if ((depth == 0) && ((c == ';') || SetOperatorAfter.IsMatch(text, i)))
                {
                    return i;
                }
            }
            return text.Length;
        }
    }
}
