using System;
using System.Data;
using System.IO;

using CMS.CMSImportExport;
using CMS.GlobalHelper;
using CMS.PortalEngine;

using DirectoryHelper = CMS.IO.DirectoryHelper;

namespace CMS.ImportExport
{
    /// <summary>
    /// Export provider: the members the export handlers call.
    /// </summary>
    public static partial class ExportProvider
    {
        /// <summary>
        /// Raises ExportObjects for the inline controls of the exported site (their table named
        /// CMS_InlineControl), so the handlers add the controls' files to the package.
        /// </summary>
        private static void ExportInlineControlObjects(SiteExportSettings settings)
        {
            if (settings.SiteId > 0)
            {
                DataSet ds = InlineControlInfoProvider.GetInlineControlsForSite(settings.SiteId);
                ds.Tables[0].TableName = "CMS_InlineControl";
                var e = new ExportEventArgs { Settings = settings, ObjectType = InlineControlInfo.OBJECT_TYPE, Data = ds };
                ImportExportEvents.ExportObjects.StartEvent(e).FinishEvent();
            }
        }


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
        /// Copies the source file to the target (the package, where the export extension is added), creating its folder.
        /// </summary>
        /// <param name="sourcePath">Source file</param>
        /// <param name="targetPath">Target file in the package</param>
        /// <param name="websitePath">Website path</param>
        public static void CopySourceFiles(string sourcePath, string targetPath, string websitePath)
        {
            if (File.Exists(sourcePath))
            {
                DirectoryHelper.EnsureDiskPath(targetPath, websitePath);
                File.Copy(sourcePath, targetPath, true);
            }
        }
    }
}
