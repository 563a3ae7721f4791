using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace CMS.ZipUtilities
{
    /// <summary>
    /// Builds a zip package from folders, over the framework's System.IO.Compression.
    /// </summary>
    public class ZipProvider
    {
        private readonly string mFileName;
        private readonly List<string> mDirectories = new List<string>();


        /// <summary>
        /// Creates the provider for the given zip file (relative paths to the current directory).
        /// </summary>
        /// <param name="fileName">Zip file name</param>
        public ZipProvider(string fileName)
        {
            mFileName = fileName;
        }


        /// <summary>
        /// Adds the folder with all its files; entry names are its path as given, with '/'.
        /// </summary>
        /// <param name="directory">Folder path (relative to the current directory)</param>
        public void AddDirectory(string directory)
        {
            mDirectories.Add(directory);
        }


        /// <summary>
        /// Writes the zip file with the added folders.
        /// </summary>
        public void Save()
        {
            using (ZipArchive archive = ZipFile.Open(mFileName, ZipArchiveMode.Create))
            {
                foreach (string directory in mDirectories)
                {
                    string root = Path.GetFullPath(directory);
                    string prefix = directory.Replace('\\', '/').TrimEnd('/') + "/";
                    foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                    {
                        string name = prefix + file.Substring(root.Length).Replace('\\', '/').TrimStart('/');
                        archive.CreateEntryFromFile(file, name);
                    }
                }
            }
        }
    }
}
