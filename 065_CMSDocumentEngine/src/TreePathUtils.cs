using System;
using System.Linq;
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


        /// <summary>
        /// Caption of a menu item: the menu caption, else the document name.
        /// </summary>
        public static string GetMenuCaption(string menuCaption, string documentName)
        {
            return string.IsNullOrEmpty(menuCaption) ? documentName : menuCaption;
        }


        /// <summary>
        /// URL a menu item redirects to: the redirection URL with its macros resolved, else (redirecting to the first child)
        /// the URL of the document's first child; null for neither.
        /// </summary>
        /// <param name="documentGuid">GUID of the culture version</param>
        /// <param name="siteId">Site of the document</param>
        /// <param name="redirectUrl">Redirection URL of the menu item</param>
        /// <param name="redirectToFirstChild">Redirect to the first child</param>
        /// <param name="resolver">Resolver of the URL's macros</param>
        public static string GetRedirectionUrl(Guid documentGuid, int siteId, string redirectUrl, bool redirectToFirstChild, CMS.DataEngine.MacroResolver resolver)
        {
            if (!string.IsNullOrEmpty(redirectUrl))
            {
                return (resolver != null) ? resolver.ResolveMacros(redirectUrl) : redirectUrl;
            }
            if (!redirectToFirstChild || (documentGuid == Guid.Empty))
            {
                return null;
            }
            var tree = new TreeProvider();
            string siteName = CMS.SiteProvider.SiteInfoProvider.GetSiteName(siteId);
            var parent = tree.SelectNodes(siteName, "/%", TreeProvider.ALL_CULTURES, false, null, "DocumentGUID = '" + documentGuid + "'", null, -1, false).Tables.Cast<System.Data.DataTable>().SelectMany(t => t.Rows.Cast<System.Data.DataRow>()).FirstOrDefault();
            if (parent == null)
            {
                return null;
            }
            var child = tree.SelectNodes(siteName, parent["NodeAliasPath"].ToString().TrimEnd('/') + "/%", parent["DocumentCulture"].ToString(), true, null, "NodeParentID = " + parent["NodeID"], "NodeName", 1, true)
                .Tables.Cast<System.Data.DataTable>().SelectMany(t => t.Rows.Cast<System.Data.DataRow>()).OrderBy(r => r["NodeName"].ToString()).FirstOrDefault();
            return (child != null) ? GetUrl(child["NodeAliasPath"].ToString()) : null;
        }
    }
}
