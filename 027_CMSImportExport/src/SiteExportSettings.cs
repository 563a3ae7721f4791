/*
 * Holds the settings and live status of one site export: the site, where the export zip goes, the
 * website root, the objects chosen per category, and a table of skeleton files keyed by relative
 * path. The path getters resolve their values lazily through the current HTTP request when none
 * was set, and always return them with one trailing backslash. GetObjectData writes the state
 * under fixed keys, and the (SerializationInfo, StreamingContext) constructor reads it back by the
 * same keys. Progress is kept in one string, a status letter, SEPARATOR and an HTML message log,
 * which LogExportState rewrites and Cancel finishes before raising the cancel flag.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Web;

using CMS.GlobalHelper;
using CMS.SiteProvider;

namespace CMS.ImportExport
{
    /// <summary>
    /// Site export settings.
    /// </summary>
    [Serializable]
    public partial class SiteExportSettings
    {
        #region "Public constants"

        /// <summary>
        /// Message separator.
        /// </summary>
        public const char SEPARATOR = '\n';

        #endregion


        #region "Private variables"

        // Selected objects for export
        private string[] mSelectedDocumentTypes;
        /// <summary>
        /// Each selection array stays null until assigned, and GetSelectedObjects hands it back as
        /// is.
        /// </summary>
        private string[] mSelectedUsers;
        private string[] mSelectedLayouts;
        private string[] mSelectedPageTemplates;
        private string[] mSelectedWebParts;
        private string[] mSelectedFormUserControls;
        private string[] mSelectedCssStyles;
        private string[] mSelectedInlineControls;
        private string[] mSelectedWebPartContainers;

        /// <summary>
        /// Zero and null until a site-based constructor fills them from the site record; the
        /// parameterless constructor leaves them that way.
        /// </summary>
        private int mSiteId = 0;
        private string mSiteName = null;
        /// <summary>
        /// Plain flag with no logic attached in this class; it is not written by GetObjectData, so
        /// a deserialized instance starts with false.
        /// </summary>
        private bool mExportSelected = false;

        /// <summary>
        /// Null path fields mean "not set"; the TargetPath and WebsitePath getters treat null as
        /// the cue to map a default from the current request.
        /// </summary>
        private string mTargetFileName = null;
        private string mTargetPath = null;
        private string mWebsitePath = null;
        /// <summary>
        /// Keyed by relative file path with the XML skeleton as value; the constructors replace
        /// this null with an empty dictionary.
        /// </summary>
        private Dictionary<string, string> mExportTable = null;

        /// <summary>
        /// Starts in the two-part form LogExportState expects: status "I", then SEPARATOR, then the
        /// localized preparing message as the first log line, e.g. "I\nPreparing export...&lt;br
        /// /&gt;".
        /// </summary>
        private string mExportState = "I" + SEPARATOR + ResHelper.GetString("SiteExport.PreparingExport") + "<br />";
        /// <summary>
        /// Only Cancel sets this; nothing in the class clears it, and it is not serialized, so a
        /// deserialized instance is never canceled.
        /// </summary>
        private bool mCancelExport = false;
        /// <summary>
        /// Defaults to true, so history is included unless a caller turns it off; it is carried
        /// across serialization.
        /// </summary>
        private bool mExportDocumentHistory = true;

        #endregion


        #region "Public properties"

        /// <summary>
        /// Indicates if export is demanded to be canceled.
        /// </summary>
        public bool CancelExport
        {
            // Read-only from outside; the flag is set by Cancel.
            get
            {
                return this.mCancelExport;
            }
        }


        /// <summary>
        /// Determines if document history should be exported or not.
        /// </summary>
        public bool ExportDocumentHistory
        {
            get
            {
                return this.mExportDocumentHistory;
            }
            set
            {
                this.mExportDocumentHistory = value;
            }
        }


        /// <summary>
        /// Export state.
        /// </summary>
        public string ExportState
        {
            // Read-only; the text changes through LogExportState, Cancel and the deserializing
            // constructor.
            get
            {
                return this.mExportState;
            }
        }


        /// <summary>
        /// Site Id to export.
        /// </summary>
        public int SiteId
        {
            get
            {
                return mSiteId;
            }
            set
            {
                mSiteId = value;
            }
        }


        /// <summary>
        /// Site name to export.
        /// </summary>
        public string SiteName
        {
            get
            {
                return mSiteName;
            }
            set
            {
                mSiteName = value;
            }
        }

        
        /// <summary>
        /// Indicates whether only selected objects should be exported.
        /// </summary>
        public bool ExportSelected
        {
            get
            {
                return mExportSelected;
            }
            set
            {
                mExportSelected = value;
            }
        }


        /// <summary>
        /// Export zip file name.
        /// </summary>
        public string TargetFileName
        {
            get
            {
                return this.mTargetFileName;
            }
            set
            {
                this.mTargetFileName = value;
            }
        }


        /// <summary>
        /// Path to website.
        /// </summary>
        public string WebsitePath
        {
            get
            {
                // First read with no stored path: inside a request the application root is mapped
                // and cached; outside one there is no fallback and the getter throws.
                if (this.mWebsitePath == null)
                {
                    if (HttpContext.Current != null)
                    {
                        this.mWebsitePath = HttpContext.Current.Server.MapPath("~/");
                        // The cached value keeps whatever trailing slashes MapPath gave; trimming
                        // every trailing backslash and adding one gives a single separator, e.g.
                        // "C:\Web\\" becomes "C:\Web\".
                        return this.mWebsitePath.TrimEnd('\\') + '\\';
                    }
                    else
                    {
                        throw new Exception("[SiteExportSettings]: WebsitePath not initialized!");
                    }
                }
                return this.mWebsitePath.TrimEnd('\\') + '\\';
            }
            set
            {
                // Inside a request the value is treated as a virtual path and mapped; if MapPath
                // throws, the value passed in is stored unchanged.
                string website = value;
                if (HttpContext.Current != null)
                {
                    try
                    {
                        website = HttpContext.Current.Server.MapPath(website);
                    }
                    catch
                    {
                    }
                }
                this.mWebsitePath = website;
            }
        }


        /// <summary>
        /// Path where the export zip file is saved.
        /// </summary>
        public string TargetPath
        {
            get
            {
                // Same lazy scheme as WebsitePath, defaulting to the CMSSiteUtils/Export folder
                // under the application root.
                if (this.mTargetPath == null)
                {
                    if (HttpContext.Current != null)
                    {
                        this.mTargetPath = HttpContext.Current.Server.MapPath("~/CMSSiteUtils/Export/");
                        return this.mTargetPath.TrimEnd('\\') + '\\';
                    }
                    else
                    {
                        throw new Exception("[SiteExportSettings]: TargetPath not initialized!");
                    }
                }
                return this.mTargetPath.TrimEnd('\\') + '\\';
            }
            set
            {
                // As with WebsitePath, a value MapPath cannot map is stored as given rather than
                // rejected.
                string target = value;
                if (HttpContext.Current != null)
                {
                    try
                    {
                        target = HttpContext.Current.Server.MapPath(target);
                    }
                    catch
                    {
                    }
                }
                this.mTargetPath = target;
            }
        }


        /// <summary>
        /// Full path to the export zip file.
        /// </summary>
        public string TargetFullPath
        {
            get
            {
                // Works because TargetPath always ends in a backslash, e.g. TargetPath "C:\Export"
                // and file "site.zip" give "C:\Export\site.zip"; reading this can throw when
                // TargetPath is unset outside a request.
                return this.TargetPath + TargetFileName;
            }
        }


        /// <summary>
        /// Table to store the page templates, layouts, user controls, document types, form user controls and CSS to the export.
        /// </summary>
        public Dictionary<string, string> ExportTable
        {
            get
            {
                return this.mExportTable;
            }
            set
            {
                this.mExportTable = value;
            }
        }


        /// <summary>
        /// Queries for document types to export.
        /// </summary>
        public string[] SelectedDocumentTypes
        {
            // This one array also answers the "queries" and "transformations" tags in
            // GetSelectedObjects.
            get
            {
                return this.mSelectedDocumentTypes;
            }
            set
            {
                this.mSelectedDocumentTypes = value;
            }
        }


        /// <summary>
        /// Selected users for export.
        /// </summary>
        public string[] SelectedUsers
        {
            get
            {
                return this.mSelectedUsers;
            }
            set
            {
                this.mSelectedUsers = value;
            }
        }


        /// <summary>
        /// Selected layouts for export.
        /// </summary>
        public string[] SelectedLayouts
        {
            get
            {
                return this.mSelectedLayouts;
            }
            set
            {
                this.mSelectedLayouts = value;
            }
        }


        /// <summary>
        /// Selected page templates for export.
        /// </summary>
        public string[] SelectedPageTemplates
        {
            get
            {
                return this.mSelectedPageTemplates;
            }
            set
            {
                this.mSelectedPageTemplates = value;
            }
        }


        /// <summary>
        /// Selected web parts for export.
        /// </summary>
        public string[] SelectedWebParts
        {
            get
            {
                return this.mSelectedWebParts;
            }
            set
            {
                this.mSelectedWebParts = value;
            }
        }


        /// <summary>
        /// Selected user controls for export.
        /// </summary>
        public string[] SelectedFormUserControls
        {
            get
            {
                return this.mSelectedFormUserControls;
            }
            set
            {
                this.mSelectedFormUserControls = value;
            }
        }


        /// <summary>
        /// Selected css styles for export.
        /// </summary>
        public string[] SelectedCssStyles
        {
            get
            {
                return this.mSelectedCssStyles;
            }
            set
            {
                this.mSelectedCssStyles = value;
            }
        }


        /// <summary>
        /// Selected inline controls for export.
        /// </summary>
        public string[] SelectedInlineControls
        {
            get
            {
                return this.mSelectedInlineControls;
            }
            set
            {
                this.mSelectedInlineControls = value;
            }
        }


        /// <summary>
        /// Selected web part containers for export.
        /// </summary>
        public string[] SelectedWebPartContainers
        {
            get
            {
                return this.mSelectedWebPartContainers;
            }
            set
            {
                this.mSelectedWebPartContainers = value;
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public SiteExportSettings()
        {
            // The table is created here so AddToExportTable and ClearExportTable work on a fresh
            // instance; SiteId stays 0 and SiteName null.
            this.ExportTable = new Dictionary<string, string>();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="siteId">Site ID</param>
        /// <param name="targetFileName">Export file (zip) name</param>
        public SiteExportSettings(int siteId, string targetFileName)
        {
            // The site must exist; its ID and name come from the stored record, not from the
            // argument, and a missing site stops construction with an exception.
            SiteInfo si = SiteInfoProvider.GetSiteInfo(siteId);
            if (si == null)
            {
                throw new Exception("[SiteExportSettings]: Site doesn't exist!");
            }

            this.SiteId = si.SiteID;
            this.SiteName = si.SiteName;
            this.TargetFileName = targetFileName;
            this.ExportTable = new Dictionary<string, string>();
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="siteId">Site ID</param>
        /// <param name="targetPath">Export file (zip) directory</param>
        /// <param name="targetFile">Export file (zip) name</param>
        public SiteExportSettings(int siteId, string targetPath, string targetFile)
            : this(siteId, targetFile)
        {
            // Runs after the chained constructor has checked the site, then passes the directory
            // through the mapping setter.
            this.TargetPath = targetPath;
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="siteId">Site ID</param>
        /// <param name="targetPath">Export file (zip) directory</param>
        /// <param name="targetFile">Export file (zip) name</param>
        /// <param name="websitePath">Website path</param>
        public SiteExportSettings(int siteId, string targetPath, string targetFile, string websitePath)
            : this(siteId, targetPath, targetFile)
        {
            // Chains through both constructors above, so the site check and target path setting
            // come first, then the website path is mapped the same way.
            this.WebsitePath = websitePath;
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Clears the export table.
        /// </summary>
        public void ClearExportTable()
        {
            // Empties the table in place, keeping the same dictionary instance.
            this.ExportTable.Clear();
        }


        /// <summary>
        /// Adds the skeleton file to the export table.
        /// </summary>
        /// <param name="relativePath">Relative path to the file that should be created on the import from skeleton</param>
        /// <param name="xmlSkeleton">XML skeleton from which the file will be created.</param>
        public void AddToExportTable(string relativePath, string xmlSkeleton)
        {
            // Dictionary.Add throws on a key already present, so each relative path can be added
            // only once until the table is cleared.
            this.ExportTable.Add(relativePath, xmlSkeleton);
        }


        /// <summary>
        /// Serialization to string.
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="ctxt">Serialization context</param>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // The paths are read through their getters, so the stored values are normalized with a
            // trailing backslash, and outside a request an unset path makes this throw.
            info.AddValue("TargetFileName", TargetFileName);
            info.AddValue("TargetPath", TargetPath);
            info.AddValue("WebsitePath", WebsitePath);
            info.AddValue("SiteId", SiteId);
            info.AddValue("SiteName", SiteName);
            info.AddValue("ExportTable", ExportTable);

            // Selected objects
            info.AddValue("SelectedDocumentTypes", SelectedDocumentTypes);
            // Null arrays are written as null and come back as null.
            info.AddValue("SelectedUsers", SelectedUsers);
            info.AddValue("SelectedLayouts", SelectedLayouts);
            info.AddValue("SelectedPageTemplates", SelectedPageTemplates);
            info.AddValue("SelectedWebParts", SelectedWebParts);
            info.AddValue("SelectedFormUserControls", SelectedFormUserControls);
            info.AddValue("SelectedCssStyles", SelectedCssStyles);
            info.AddValue("SelectedInlineControls", SelectedInlineControls);
            info.AddValue("SelectedWebPartContainers", SelectedWebPartContainers);

            // Export State
            info.AddValue("ExportState", ExportState);

            // Export Document version history
            info.AddValue("ExportDocumentHistory", ExportDocumentHistory);
        }

        #endregion


        #region "Constructor - Deserialization"

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="ctxt">Serialization context</param>
        public SiteExportSettings(SerializationInfo info, StreamingContext ctxt)
        {
            // Values are looked up by key, so the read order need not match the write order; the
            // keys must match those in GetObjectData exactly.
            this.ExportTable = (Dictionary<string, string>)info.GetValue("ExportTable", typeof(Dictionary<string, string>));
            this.SiteName = (string)info.GetValue("SiteName", typeof(string));
            this.SiteId = (int)info.GetValue("SiteId", typeof(int));
            this.TargetFileName = (string)info.GetValue("TargetFileName", typeof(string));
            // The paths go back through their setters, so inside a request they are passed to
            // MapPath again, and if that throws the stored string is kept.
            this.TargetPath = (string)info.GetValue("TargetPath", typeof(string));
            this.WebsitePath = (string)info.GetValue("WebsitePath", typeof(string));

            // Selected objects
            this.SelectedDocumentTypes = (string[])info.GetValue("SelectedDocumentTypes", typeof(string[]));
            this.SelectedUsers = (string[])info.GetValue("SelectedUsers", typeof(string[]));
            this.SelectedLayouts = (string[])info.GetValue("SelectedLayouts", typeof(string[]));
            this.SelectedPageTemplates = (string[])info.GetValue("SelectedPageTemplates", typeof(string[]));
            this.SelectedWebParts = (string[])info.GetValue("SelectedWebParts", typeof(string[]));
            this.SelectedFormUserControls = (string[])info.GetValue("SelectedFormUserControls", typeof(string[]));
            this.SelectedCssStyles = (string[])info.GetValue("SelectedCssStyles", typeof(string[]));
            this.SelectedInlineControls = (string[])info.GetValue("SelectedInlineControls", typeof(string[]));
            this.SelectedWebPartContainers = (string[])info.GetValue("SelectedWebPartContainers", typeof(string[]));

            // Export State
            this.mExportState = (string)info.GetValue("ExportState", typeof(string));

            // Export Document version history
            this.ExportDocumentHistory = info.GetBoolean("ExportDocumentHistory");
        }

        #endregion


        #region "Other public methods"

        /// <summary>
        /// Gets selected objects based on given tag name.
        /// </summary>
        /// <param name="tagName">Tag name</param>
        public string[] GetSelectedObjects(string tagName)
        {
            // Matching is exact and case-sensitive; "types", "queries" and "transformations" share
            // the document type selection, and the result may be null if that selection was never
            // set.
            switch (tagName)
            {
                case "types":
                case "queries":
                case "transformations":
                    return this.SelectedDocumentTypes;

                case "users":
                    return this.SelectedUsers;

                case "layouts":
                    return this.SelectedLayouts;

                case "pagetemplates":
                    return this.SelectedPageTemplates;

                case "webparts":
                    return this.SelectedWebParts;

                case "containers":
                    return this.SelectedWebPartContainers;

                case "formusercontrols":
                    return this.SelectedFormUserControls;

                case "cssstylesheets":
                    return this.SelectedCssStyles;

                case "inlinecontrols":
                    return this.SelectedInlineControls;

                default:
                    // Any tag without a selection list, including a differently cased known tag,
                    // ends here with an exception rather than a null result.
                    throw new Exception("[ExportSettings]: The tag'" + tagName + "' doesn't have selected objects!");
            }
        }


        /// <summary>
        /// Adds the message to the export state.
        /// </summary>
        /// <param name="type">Message type</param>
        /// <param name="message">Message text</param>
        public void LogExportState(LogStatusEnum type, string message)
        {
            // The state is split into the status letter and the accumulated log text.
            string[] exportState = this.mExportState.Split(SEPARATOR);
            if (exportState.Length != 2)
            {
                this.mExportState = "F" + SEPARATOR;
            }

            // Replace export state
            switch (type)
            {
                // Info message
                case LogStatusEnum.Info:
                    exportState[0] = "I";
                    exportState[1] = message + "<br />" + exportState[1];
                    break;

                // Add error message
                case LogStatusEnum.Error:
                    exportState[0] = "E";
                    exportState[1] = message + "<br />";
                    break;

                // Add finished message
                case LogStatusEnum.Finish:
                    exportState[0] = "F";
                    exportState[1] = "<b>" + message + "</b><br />" + exportState[1];
                    break;
            }

            // The two parts are joined back with SEPARATOR, keeping the two-part form for the next
            // call.
            this.mExportState = exportState[0] + SEPARATOR + exportState[1];
        }


        /// <summary>
        /// Cancel export.
        /// </summary>
        public void Cancel()
        {
            // The canceled message is logged as Finish before the flag is set, so the state shows
            // status "F" with the bolded message on top of the log once CancelExport reads true.
            this.LogExportState(LogStatusEnum.Finish, ResHelper.GetString("ExportSite.ExportCanceled"));
            this.mCancelExport = true;
        }

        #endregion
    }
}
