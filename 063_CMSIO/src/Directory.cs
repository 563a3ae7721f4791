namespace CMS.IO
{
    /// <summary>
    /// Folders of the application storage, which is the local disk. Paths may use \ or / as separators.
    /// </summary>
    public static class Directory
    {
        /// <summary>
        /// True if the folder exists.
        /// </summary>
        public static bool Exists(string path)
        {
            return System.IO.Directory.Exists(Path.GetLocalPath(path));
        }


        /// <summary>
        /// Creates the folder with the folders above it that don't exist yet.
        /// </summary>
        public static DirectoryInfo CreateDirectory(string path)
        {
            return DirectoryInfo.New(System.IO.Directory.CreateDirectory(Path.GetLocalPath(path)).FullName);
        }


        /// <summary>
        /// Deletes the folder; with recursive, its files and folders too.
        /// </summary>
        public static void Delete(string path, bool recursive)
        {
            System.IO.Directory.Delete(Path.GetLocalPath(path), recursive);
        }
    }


    /// <summary>
    /// A folder of the application storage.
    /// </summary>
    public class DirectoryInfo
    {
        private readonly System.IO.DirectoryInfo mInfo;


        private DirectoryInfo(string path)
        {
            mInfo = new System.IO.DirectoryInfo(Path.GetLocalPath(path));
        }


        /// <summary>
        /// The folder with the given path.
        /// </summary>
        public static DirectoryInfo New(string path)
        {
            return new DirectoryInfo(path);
        }


        /// <summary>
        /// Files of the folder whose names match the pattern (such as "*.log").
        /// </summary>
        public FileInfo[] GetFiles(string searchPattern)
        {
            return System.Array.ConvertAll(mInfo.GetFiles(searchPattern), f => new FileInfo(f));
        }
    }


    /// <summary>
    /// A file of the application storage.
    /// </summary>
    public class FileInfo
    {
        private readonly System.IO.FileInfo mInfo;


        internal FileInfo(System.IO.FileInfo info)
        {
            mInfo = info;
        }


        /// <summary>
        /// File name with its extension.
        /// </summary>
        public string Name
        {
            get { return mInfo.Name; }
        }


        /// <summary>
        /// Full path of the file.
        /// </summary>
        public string FullName
        {
            get { return mInfo.FullName; }
        }


        /// <summary>
        /// Extension with its dot (".log").
        /// </summary>
        public string Extension
        {
            get { return mInfo.Extension; }
        }
    }
}
