using System.Text.RegularExpressions;

namespace CMS.DocumentEngine
{
    /// <summary>
    /// Alias paths of the content tree ("/a/b").
    /// </summary>
    public static class TreePathUtils
    {
        /// <summary>
        /// Path of the parent: "/a/b" gives "/a", "/a" and "a" give "/", the root "/" itself (and
        /// an empty path) give "/", so that walking up always ends at the root.
        /// </summary>
        /// <param name="path">Alias path</param>
        public static string GetParentPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "/";
            }
            path = path.TrimEnd('/');
            int slash = path.LastIndexOf('/');
            return (slash <= 0) ? "/" : path.Substring(0, slash);
        }


        /// <summary>
        /// Virtual URL of the document with the alias path: "~/a/b.aspx"; the root (or an empty path) gives "~/".
        /// </summary>
        /// <param name="aliasPath">Alias path</param>
        public static string GetUrl(string aliasPath)
        {
            string path = (aliasPath ?? "").Trim().TrimEnd('/');
            if (path == "")
            {
                return "~/";
            }
            return "~" + (path.StartsWith("/") ? "" : "/") + path + ".aspx";
        }


        /// <summary>
        /// Node alias made from a name: characters other than letters, digits, "_", "-" and "."
        /// become "-", none at the ends ("My file (1).txt" gives "My-file-1-.txt"); the same for
        /// every site.
        /// </summary>
        /// <param name="name">Document or folder name</param>
        /// <param name="siteName">Site name</param>
        public static string GetSafeNodeAlias(string name, string siteName)
        {
            string alias = Regex.Replace(name ?? "", @"[^\w\-\.]+", "-");
            return Regex.Replace(alias, "-{2,}", "-").Trim('-');
        }
    }
}
