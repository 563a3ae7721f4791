using System.Web;

using CMS.IO;
using CMS.GlobalHelper;
using CMS.DataEngine;


namespace CMS.UIControls
{
    /// <summary>
    /// Provides file saving functionality.
    /// </summary>
    public static class SiteManagerFunctions
    {
        /// <summary>
        /// Saves the given content into a file specified by a file path.
        /// </summary>
        /// <param name="filename">Path of the file</param>
        /// <param name="content">Content to be saved</param>
        public static void SaveCodeFile(string filename, string content)
        {
            // The file name is a virtual path resolved against the application root.
            string filePath = HttpContext.Current.Server.MapPath(filename);

            // Missing folders below the application root are created before the file is written.
            DirectoryHelper.EnsureDiskPath(filePath, HttpContext.Current.Server.MapPath("~/"));

            // Save code
            using (StreamWriter wr = StreamWriter.New(filePath, false, System.Text.Encoding.UTF8))
            {
                // Line endings are normalised to CRLF; the file is overwritten, not appended, in
                // UTF-8.
                content = HTMLHelper.EnsureLineEnding(content, "\r\n");
                wr.Write(content);
            }
        }


        /// <summary>
        /// Indicates whether the library required by staging exists.
        /// </summary>
        public static bool CheckStagingDLL()
        {
            const string libName = "Microsoft.Web.Services3.dll";
            string target = HttpContext.Current.Server.MapPath("~/Bin/" + libName);
            // The library counts as missing only when the DLL is absent and a ".rename" copy
            // exists; with neither file present this returns true.
            if (!File.Exists(target) && File.Exists(target + ".rename"))
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Indicates whether OAuth library is exists 
        /// </summary>
        public static bool CheckSocialNetworkingDLL()
        {
            const string libName = "DotNetOpenAuth.dll";
            var target = HttpContext.Current.Server.MapPath("~/Bin/" + libName);
            // Same rule as the staging check: false only when the DLL is absent and its ".rename"
            // copy exists.
            if (!File.Exists(target) && File.Exists(target + ".rename"))
            {
                return false;
            }

            return true;
        }

    }
}
