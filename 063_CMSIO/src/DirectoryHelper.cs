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


        /// <summary>
        /// True when a file can be written to the folder (a test file is created and deleted).
        /// </summary>
        public static bool CheckPermissions(string path)
        {
            string test = System.IO.Path.Combine(Path.GetLocalPath(path), "permissions_" + System.Guid.NewGuid().ToString("N") + ".tmp");
            try
            {
                System.IO.File.WriteAllText(test, "");
                System.IO.File.Delete(test);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Creates the folder with its missing parents.
        /// </summary>
        public static DirectoryInfo CreateDirectory(string path)
        {
            return Directory.CreateDirectory(path);
        }


        /// <summary>
        /// Deletes the folder (with its content when recursive).
        /// </summary>
        public static void DeleteDirectory(string path, bool recursive)
        {
            Directory.Delete(path, recursive);
        }


        /// <summary>
        /// Copies the folder with its files and subfolders into the target folder (overwriting files).
        /// </summary>
        public static void CopyDirectory(string sourcePath, string targetPath)
        {
            string source = Path.GetLocalPath(sourcePath);
            string target = Path.GetLocalPath(targetPath);
            System.IO.Directory.CreateDirectory(target);
            foreach (string file in System.IO.Directory.GetFiles(source))
            {
                System.IO.File.Copy(file, System.IO.Path.Combine(target, System.IO.Path.GetFileName(file)), true);
            }
            foreach (string dir in System.IO.Directory.GetDirectories(source))
            {
                CopyDirectory(dir, System.IO.Path.Combine(target, System.IO.Path.GetFileName(dir)));
            }
        }
    }
}
