using System;
using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.ImportExport;
using CMS.PortalEngine;

namespace CMS.CMSImportExport
{
    /// <summary>
    /// Events of the import and export: the handlers change the package data or move the files
    /// of their object types.
    /// </summary>
    public static class ImportExportEvents
    {
        private static bool mInitialized;

        /// <summary>
        /// Raised when the data of an object type are read from the package (for selection or import).
        /// </summary>
        public static readonly AdvancedHandler<ImportGetDataEventArgs> GetImportData = new AdvancedHandler<ImportGetDataEventArgs>();

        /// <summary>
        /// Raised around the import of the objects of one type.
        /// </summary>
        public static readonly AdvancedHandler<ImportDataEventArgs> ImportObjectType = new AdvancedHandler<ImportDataEventArgs>();

        /// <summary>
        /// Raised around the export of the objects of one type.
        /// </summary>
        public static readonly AdvancedHandler<ExportEventArgs> ExportObjects = new AdvancedHandler<ExportEventArgs>();


        /// <summary>
        /// Attaches the handlers of the settings keys and inline controls (once, at the application start).
        /// </summary>
        public static void Init()
        {
            if (!mInitialized)
            {
                mInitialized = true;
                SettingsImport.Init();
                InlineControlImport.Init();
                InlineControlExport.Init();
            }
        }
    }


    /// <summary>
    /// Arguments of GetImportData: the package data of an object type.
    /// </summary>
    public class ImportGetDataEventArgs : EventArgs
    {
        public SiteImportSettings Settings { get; set; }

        public string ObjectType { get; set; }

        public DataSet Data { get; set; }

        /// <summary>
        /// True when the data are read only to choose the objects, not to import them.
        /// </summary>
        public bool SelectionOnly { get; set; }
    }


    /// <summary>
    /// Arguments of ImportObjectType: the imported objects of one type.
    /// </summary>
    public class ImportDataEventArgs : EventArgs
    {
        public SiteImportSettings Settings { get; set; }

        public string ObjectType { get; set; }

        public DataSet Data { get; set; }

        /// <summary>
        /// True when the site objects are imported, false for the global ones.
        /// </summary>
        public bool SiteObjects { get; set; }
    }


    /// <summary>
    /// Arguments of ExportObjects: the exported objects of one type.
    /// </summary>
    public class ExportEventArgs : EventArgs
    {
        public SiteExportSettings Settings { get; set; }

        public string ObjectType { get; set; }

        public DataSet Data { get; set; }
    }


    /// <summary>
    /// Events of the special cases of the import, handled per module.
    /// </summary>
    public static class SpecialActionsEvents
    {
        /// <summary>
        /// Raised around the import of one main object.
        /// </summary>
        public static readonly AdvancedHandler<ImportEventArgs> ProcessMainObject = new AdvancedHandler<ImportEventArgs>();
    }


    /// <summary>
    /// Arguments of ProcessMainObject: the imported object and how it is imported.
    /// </summary>
    public class ImportEventArgs : EventArgs
    {
        public SiteImportSettings Settings { get; set; }

        public BaseInfo Object { get; set; }

        public ImportParameters Parameters { get; set; }
    }


    /// <summary>
    /// How one object is imported: the object of the database it replaces, if any.
    /// </summary>
    public class ImportParameters
    {
        /// <summary>
        /// The existing object of the same code name, null for a new one.
        /// </summary>
        public BaseInfo ExistingObject { get; set; }

        /// <summary>
        /// True when the existing object is kept as it is.
        /// </summary>
        public bool SkipObjectUpdate { get; set; }
    }


    /// <summary>
    /// Helper methods of the import and export handlers.
    /// </summary>
    public static class ImportExportHelper
    {
        /// <summary>
        /// The object type as a folder name: dots replaced by underscores.
        /// </summary>
        public static string GetSafeObjectTypeName(string objectType)
        {
            return objectType.Replace('.', '_');
        }


        /// <summary>
        /// Display name of the object type: the resource string ObjectType.{safe name}.
        /// </summary>
        public static string GetObjectTypeName(string objectType, SiteExportSettings settings)
        {
            return settings.GetAPIString("ObjectType." + GetSafeObjectTypeName(objectType), objectType);
        }


        /// <summary>
        /// Finds the table of the object type in the data; false when there is none or it is empty.
        /// </summary>
        public static bool GetDataTable(DataSet ds, string objectType, ref DataTable dt)
        {
            dt = null;
            if (ds != null)
            {
                BaseInfo info = ModuleManager.GetReadOnlyObject(objectType);
                dt = (info != null) ? ObjectHelper.GetTable(ds, info) : null;
            }
            return !DataHelper.DataSourceIsEmpty(dt);
        }
    }
}


namespace CMS.ImportExport
{
    /// <summary>
    /// Thrown when the user cancels the import or export process.
    /// </summary>
    public class ProcessCanceledException : Exception
    {
        public ProcessCanceledException(string message)
            : base(message)
        {
        }
    }
}
