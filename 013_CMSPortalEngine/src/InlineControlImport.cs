using System;
using System.Data;

using CMS.CMSImportExport;
using CMS.ImportExport;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Helpers;
using CMS.IO;

namespace CMS.PortalEngine
{
    /// <summary>
    /// Inline control import data handlers, which are used for custom data processing during import.
    /// </summary>
    internal static class InlineControlImport
    {
        #region "Initialization"

        /// <summary>
        /// Handles events attached to import process.
        /// </summary>
        public static void Init()
        {
            ImportExportEvents.ImportObjectType.After += Import_After;
        }

        #endregion


        #region "Event handlers"

        /// <summary>
        /// Performs moving of uploaded inline control files (either to different physical or different virtual path).
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private static void Import_After(object sender, ImportDataEventArgs e)
        {
            string objectType = e.ObjectType;
            switch (objectType)
            {
                case InlineControlInfo.OBJECT_TYPE:

                    // Get the parameters
                    SiteImportSettings settings = e.Settings;
                    // Tells IsProcessed whether these objects are being imported as site-bound or
                    // global ones.
                    bool siteBinding = e.SiteObjects;

                    DataSet ds = e.Data;
                    // Both the whole data set and the CMS_InlineControl table are checked, so an
                    // import without inline controls does nothing.
                    if (DataHelper.DataSourceIsEmpty(ds) || (DataHelper.DataSourceIsEmpty(ds.Tables["CMS_InlineControl"])))
                    {
                        return;
                    }

                    // Get object type prefix
                    string safeTypeName = ImportExportHelper.GetSafeObjectTypeName(objectType);

                    // Move inline control files
                    string sourcePhysicalPath = DirectoryHelper.CombinePath(settings.TemporaryFilesPath, "Data", "Files") + "\\" + safeTypeName + "\\";
                    // GetTargetPath takes the import settings into account, so the files can land
                    // in a different physical or virtual root than the package came from.
                    string targetPhysicalPath = ImportProvider.GetTargetPath(settings, settings.WebsitePath);

                    DataTable inlineControlsTable = ds.Tables["CMS_InlineControl"];

                    foreach (DataRow inlineControlDr in inlineControlsTable.Rows)
                    {
                        //Stop process if cancelled
                        if (settings.ProcessCanceled)
                        {
                            // Cancellation is checked once per control before any more files are
                            // queued.
                            ImportProvider.ImportCanceled();
                        }

                        string controlName = inlineControlDr["ControlName"].ToString();
                        string cPath = inlineControlDr["ControlFileName"].ToString();
                        if (cPath == String.Empty)
                        {
                            // The same code name plus ".ascx" fallback as in export, so the file
                            // found in the package matches the exported one.
                            cPath = controlName + ".ascx";
                        }

                        // Files are queued only for controls the user chose to import; deselected
                        // controls leave their files in the package.
                        if (settings.IsProcessed(InlineControlInfo.OBJECT_TYPE, controlName, siteBinding))
                        {
                            string sourceControlPath = FileHelper.GetFullPhysicalPath(cPath, InlineControlInfoProvider.InlineControlsDirectory, sourcePhysicalPath);
                            string targetControlPath = FileHelper.GetFullPhysicalPath(cPath, InlineControlInfoProvider.InlineControlsDirectory, targetPhysicalPath);

                            // Add source files into list of to be processed
                            ImportProvider.AddSourceFiles(objectType, settings, sourceControlPath, targetControlPath);
                        }
                    }
                    break;
            }
        }

        #endregion
    }
}
