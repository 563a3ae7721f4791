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
    }
}
