namespace CMS.GlobalHelper
{
    /// <summary>
    /// File and folder helpers.
    /// </summary>
    public static class FileHelper
    {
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
    }
}
