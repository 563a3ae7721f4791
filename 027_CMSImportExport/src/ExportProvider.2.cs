using System;
using System.IO;

using CMS.GlobalHelper;

using DirectoryHelper = CMS.IO.DirectoryHelper;

namespace CMS.ImportExport
{
    /// <summary>
    /// Export provider: the members the export handlers call.
    /// </summary>
    public static partial class ExportProvider
    {
        /// <summary>
        /// Logs the progress message to the export state.
        /// </summary>
        public static void LogProgress(LogStatusEnum type, SiteExportSettings settings, string message)
        {
            settings.LogExportState(type, message);
        }


        /// <summary>
        /// Stops the export as canceled.
        /// </summary>
        public static void ExportCanceled()
        {
            throw new ProcessCanceledException(ResHelper.GetString("ExportSite.ExportCanceled"));
        }


        /// <summary>
        /// Copies the source file to the target (the package) with the export extension, creating its folder.
        /// </summary>
        /// <param name="sourcePath">Source file</param>
        /// <param name="targetPath">Target file in the package</param>
        /// <param name="websitePath">Website path</param>
        public static void CopySourceFiles(string sourcePath, string targetPath, string websitePath)
        {
            if (File.Exists(sourcePath))
            {
                DirectoryHelper.EnsureDiskPath(targetPath, websitePath);
                File.Copy(sourcePath, targetPath + EXPORT_EXTENSION, true);
            }
        }
    }
}
