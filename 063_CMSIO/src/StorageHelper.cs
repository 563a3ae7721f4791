using System;

using CMS.Base;

namespace CMS.IO
{
    /// <summary>
    /// The application storage, which is the local disk: no path is mapped to an external storage.
    /// </summary>
    public static class StorageHelper
    {
        /// <summary>
        /// True if the path is mapped to an external storage (never: the storage is the local disk).
        /// </summary>
        public static bool IsExternalStorage(string path)
        {
            return false;
        }


        /// <summary>
        /// Physical path of a path that is virtual ("~/App_Data"), relative to the web application or already full.
        /// </summary>
        /// <param name="path">Path</param>
        /// <param name="webFullPath">Physical path of the web application, null for the running one</param>
        public static string GetFullFilePhysicalPath(string path, string webFullPath)
        {
            string local = Path.GetLocalPath(path);
            if (System.IO.Path.IsPathRooted(local))
            {
                return local;
            }
            return Path.Combine(webFullPath ?? SystemContext.WebApplicationPhysicalPath, local.TrimStart('~').TrimStart(System.IO.Path.DirectorySeparatorChar));
        }


        /// <summary>
        /// Deletes the files of the folder last written before the given time; a missing folder is no error.
        /// </summary>
        /// <param name="path">Folder</param>
        /// <param name="dateTo">Files written before this time are deleted</param>
        /// <param name="recursive">Also the files of the subfolders</param>
        public static void DeleteOldFiles(string path, DateTime dateTo, bool recursive)
        {
            var folder = new System.IO.DirectoryInfo(Path.GetLocalPath(path));
            if (!folder.Exists)
            {
                return;
            }
            foreach (var file in folder.GetFiles("*", recursive ? System.IO.SearchOption.AllDirectories : System.IO.SearchOption.TopDirectoryOnly))
            {
                if (file.LastWriteTime < dateTo)
                {
                    file.Delete();
                }
            }
        }
    }
}
