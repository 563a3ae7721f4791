namespace CMS.IO
{
    /// <summary>
    /// Files of the application storage, which is the local disk.
    /// </summary>
    public static class File
    {
        /// <summary>
        /// True if the file exists.
        /// </summary>
        public static bool Exists(string path)
        {
            return System.IO.File.Exists(path);
        }
    }
}
