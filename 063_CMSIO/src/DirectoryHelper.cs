namespace CMS.IO
{
    /// <summary>
    /// Folders of the application storage, which is the local disk.
    /// </summary>
    public static class DirectoryHelper
    {
        /// <summary>
        /// Creates the folders of the given path that don't exist yet; a path ending with a
        /// separator names a folder, otherwise the last part is a file name.
        /// </summary>
        /// <param name="path">File or folder path</param>
        /// <param name="startingPath">Path the folders are created under</param>
        public static void EnsureDiskPath(string path, string startingPath)
        {
            string folder = System.IO.Path.GetDirectoryName(Path.GetLocalPath(path));
            if (!string.IsNullOrEmpty(folder))
            {
                System.IO.Directory.CreateDirectory(folder);
            }
        }


        /// <summary>
        /// The path ending with a separator (see <see cref="Path.EnsureEndBackslash"/>).
        /// </summary>
        public static string EnsurePathBackSlash(string path)
        {
            return Path.EnsureEndBackslash(path);
        }


        /// <summary>
        /// Joins the parts into one path (see <see cref="Path.Combine"/>).
        /// </summary>
        public static string CombinePath(params string[] paths)
        {
            string result = "";
            foreach (string path in paths)
            {
                result = Path.Combine(result, path);
            }
            return result;
        }
    }
}
