using System;
using System.IO;

using CMS.GlobalHelper;
using CMS.PortalEngine;

namespace CMS.ImportExport
{
    /// <summary>
    /// Import settings: the members the import handlers read.
    /// </summary>
    public partial class SiteImportSettings
    {
        /// <summary>
        /// Folder of the (unzipped) package.
        /// </summary>
        public string TemporaryFilesPath => SourceFilePath;


        /// <summary>
        /// True when the import was canceled.
        /// </summary>
        public bool ProcessCanceled => CancelImport;


        /// <summary>
        /// Points SourceFilePath at the physical folder of the unzipped package, as it is (the setter
        /// maps its value as a virtual path during a request).
        /// </summary>
        internal void SetSourceFolder(string path)
        {
            mSourceFilePath = path;
        }


        /// <summary>
        /// True when the package's version is lower than the given one (its numbers; "6.0beta" is 6.0).
        /// </summary>
        /// <param name="version">Version (major.minor)</param>
        public bool IsLowerVersion(string version)
        {
            System.Version own;
            return System.Version.TryParse(this.Version, out own) && (own < new System.Version(System.Text.RegularExpressions.Regex.Match(version, @"^\d+(\.\d+)*").Value));
        }


        /// <summary>
        /// True when the object is imported: all objects of a web template or with OverwriteAll, else
        /// the selected ones (inline controls by their code name).
        /// </summary>
        /// <param name="objectType">Object type</param>
        /// <param name="codeName">Code name of the object</param>
        /// <param name="siteObjects">Site objects (true) or global ones</param>
        public bool IsProcessed(string objectType, string codeName, bool siteObjects)
        {
            string[] selected = (objectType == InlineControlInfo.OBJECT_TYPE) ? SelectedInlineControls : null;
            return IsWebTemplate || OverwriteAll || ((selected != null) && (Array.IndexOf(selected, codeName.ToLowerInvariant()) >= 0));
        }
    }


    /// <summary>
    /// Export settings: the members the export handlers read.
    /// </summary>
    public partial class SiteExportSettings
    {
        /// <summary>
        /// True when the physical files of the objects are copied to the package.
        /// </summary>
        public bool CopyFiles { get; set; } = true;


        /// <summary>
        /// Folder the package is built in before it is zipped.
        /// </summary>
        public string TemporaryFilesPath => Path.Combine(TargetPath, "tmp");


        /// <summary>
        /// True when the export was canceled.
        /// </summary>
        public bool ProcessCanceled => CancelExport;


        /// <summary>
        /// The resource string, or the default text when it has none.
        /// </summary>
        public string GetAPIString(string name, string defaultValue)
        {
            return ResHelper.GetAPIString(name, defaultValue);
        }
    }
}
