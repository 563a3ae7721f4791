using System;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// File and folder helpers.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// Physical path of the file: a virtual path ("~/...") within the web application (or under webFullPath when given), other paths as given.
        /// </summary>
        public static string GetFullFilePhysicalPath(string path, string webFullPath)
        {
            if (!path.StartsWith("~/"))
            {
                return path;
            }
            return (webFullPath == null) ? URLHelper.GetPhysicalPath(path) : System.IO.Path.Combine(webFullPath, path.Substring(2));
        }


        /// <summary>
        /// Physical folder of the uploaded files of the kind (attachments, metafiles, avatars) of the site: ~/App_Data/Files/site/kind/.
        /// </summary>
        public static string GetFilesFolderPath(string siteName, string kind)
        {
            return URLHelper.GetPhysicalPath("~/App_Data/Files/" + siteName + "/" + kind + "/");
        }


        /// <summary>
        /// Writes the data to the file of the folder (made when missing).
        /// </summary>
        public static void SaveFileToDisk(string folderPath, string fileName, byte[] data)
        {
            System.IO.Directory.CreateDirectory(folderPath);
            System.IO.File.WriteAllBytes(System.IO.Path.Combine(folderPath, fileName), data);
        }


        /// <summary>
        /// Deletes the files of the folder (and its subfolders) whose names match the pattern; a missing folder has none.
        /// </summary>
        public static void DeleteFiles(string folderPath, string pattern)
        {
            if (System.IO.Directory.Exists(folderPath))
            {
                foreach (string file in System.IO.Directory.GetFiles(folderPath, pattern, System.IO.SearchOption.AllDirectories))
                {
                    System.IO.File.Delete(file);
                }
            }
        }


        /// <summary>
        /// Physical path of the folder (see GetFullFilePhysicalPath).
        /// </summary>
        public static string GetFullFolderPhysicalPath(string path, string webFullPath)
        {
            return GetFullFilePhysicalPath(path, webFullPath);
        }


        /// <summary>
        /// Copies the folder with its files and subfolders into the target folder (made when missing),
        /// overwriting files of the same name; paths may take \ or / as separators.
        /// </summary>
        /// <param name="sourcePath">Source folder</param>
        /// <param name="targetPath">Target folder</param>
        public static void CopyDirectory(string sourcePath, string targetPath)
        {
            string source = CMS.IO.Path.GetLocalPath(sourcePath);
            string target = CMS.IO.Path.GetLocalPath(targetPath);
            System.IO.Directory.CreateDirectory(target);
            foreach (string file in System.IO.Directory.GetFiles(source))
            {
                System.IO.File.Copy(file, System.IO.Path.Combine(target, System.IO.Path.GetFileName(file)), true);
            }
            foreach (string folder in System.IO.Directory.GetDirectories(source))
            {
                CopyDirectory(folder, System.IO.Path.Combine(target, System.IO.Path.GetFileName(folder)));
            }
        }
    


        /// <summary>
        /// Physical path of a file URL: a URL not starting with "~/" lies in the default directory; the
        /// path is within the web application, or within webFullPath when given (export and import roots).
        /// </summary>
        /// <param name="fileUrl">File URL ("~/..." or a path within the default directory)</param>
        /// <param name="defaultDirectory">Default directory ("~/...")</param>
        /// <param name="webFullPath">Physical root of the web application, null for the running one</param>
        public static string GetFullPhysicalPath(string fileUrl, string defaultDirectory, string webFullPath)
        {
            if (!fileUrl.StartsWith("~/", StringComparison.Ordinal))
            {
                fileUrl = defaultDirectory.TrimEnd('/') + "/" + fileUrl.TrimStart('/');
            }
            if (webFullPath == null)
            {
                return URLHelper.GetPhysicalPath(fileUrl);
            }
            return System.IO.Path.Combine(webFullPath, fileUrl.Substring(2).Replace('/', System.IO.Path.DirectorySeparatorChar));
        }


        /// <summary>
        /// Copies a control's source (.ascx) and its code file (.ascx.cs) when there is one, pointing the
        /// copy's CodeFile at the new code file name.
        /// </summary>
        /// <param name="sourcePath">Physical path of the source control</param>
        /// <param name="targetPath">Physical path of the copy</param>
        /// <param name="targetFileName">File name (URL) of the copy</param>
        public static void CloneControlSource(string sourcePath, string targetPath, string targetFileName)
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
            string text = System.IO.File.ReadAllText(sourcePath);
            string codeFile = sourcePath + ".cs";
            if (System.IO.File.Exists(codeFile))
            {
                System.IO.File.Copy(codeFile, targetPath + ".cs", true);
                text = text.Replace(System.IO.Path.GetFileName(codeFile), System.IO.Path.GetFileName(targetFileName) + ".cs");
            }
            System.IO.File.WriteAllText(targetPath, text);
        }
    }
}
