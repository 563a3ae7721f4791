using System;
using System.Data;

using CMS.Base;
using CMS.CMSImportExport;
using CMS.ImportExport;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Helpers;
using CMS.IO;

namespace CMS.PortalEngine
{
    /// <summary>
    /// Inline control export data handlers, which are used for custom data processing during export.
    /// </summary>
    internal static class InlineControlExport
    {
        #region "Initialization"

        /// <summary>
        /// Handles events attached to export process.
        /// </summary>
        internal static void Init()
        {
            // Files are copied after the objects themselves are exported, so only controls
            // actually in the export data get their files packaged.
            ImportExportEvents.ExportObjects.After += Export_After;
        }

        #endregion


        #region "Event handlers"

        /// <summary>
        /// After export of inline controls, copies their files to the export package.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private static void Export_After(object sender, ExportEventArgs e)
        {
            string objectType = e.ObjectType;
            switch (objectType)
            {
                case InlineControlInfo.OBJECT_TYPE:
                    // Get export settings
                    SiteExportSettings settings = e.Settings;

                    // Check if 'Copy physical files' box is checked
                    if (!settings.CopyFiles)
                    {
                        // Without the copy files option only the database rows are exported, and
                        // the package holds no control sources.
                        return;
                    }

                    // Get the export objects
                    BaseInfo exportOnly = ModuleManager.GetReadOnlyObject(objectType);
                    DataSet ds = e.Data;
                    // The table is looked up through a read-only instance of the type, so it
                    // matches the table name the export used for these objects.
                    DataTable table = ObjectHelper.GetTable(ds, exportOnly);

                    if (DataHelper.DataSourceIsEmpty(table))
                    {
                        return;
                    }

                    // Get object type prefix
                    string safeTypeName = ImportExportHelper.GetSafeObjectTypeName(objectType);
                    string sourceFilePath = settings.WebsitePath;
                    // Files are placed under Data\Files\<safe type name>\ inside the temporary
                    // export folder; the import handler reads from the same layout.
                    string sourcePhysicalPath = DirectoryHelper.CombinePath(settings.TemporaryFilesPath, "Data", "Files") + "\\";
                    sourcePhysicalPath = DirectoryHelper.CombinePath(sourcePhysicalPath, safeTypeName) + "\\";
                    // Here "target" is the live website and "source" is the package folder; the
                    // argument order of CopySourceFiles below reflects that.
                    string targetPhysicalPath = sourceFilePath;

                    // Copying 'CMS_InlineControl' files
                    ExportProvider.LogProgress(LogStatusEnum.Info, settings, String.Format(settings.GetAPIString("ExportSite.CopyingFiles", "Copying '{0}' files"), ImportExportHelper.GetObjectTypeName(objectType, settings)));

                    foreach (DataRow dr in table.Rows)
                    {
                        // Stop the process if canceled
                        if (settings.ProcessCanceled)
                        {
                            // Cancellation is checked once per control, so a long file list can be
                            // stopped between copies.
                            ExportProvider.ExportCanceled();
                        }

                        string controlName = dr["ControlName"].ToString();
                        string cPath = dr["ControlFileName"].ToString();
                        if (cPath == String.Empty)
                        {
                            // The same code name plus ".ascx" fallback the provider uses, so files
                            // are found where the control resolves them.
                            cPath = controlName + ".ascx";
                        }

                        // Copy physical files
                        string sourceControlPath = FileHelper.GetFullPhysicalPath(cPath, InlineControlInfoProvider.InlineControlsDirectory, sourcePhysicalPath);
                        string targetControlPath = FileHelper.GetFullPhysicalPath(cPath, InlineControlInfoProvider.InlineControlsDirectory, targetPhysicalPath);

                        try
                        {
                            // Copy failures are swallowed so that one missing or locked file does
                            // not abort the whole export.
                            ExportProvider.CopySourceFiles(targetControlPath, sourceControlPath, sourceFilePath);
                        }
                        catch
                        {
                            // Do not throw an exception
                        }
                    }
                    break;
            }
        }

        #endregion
    }
}
