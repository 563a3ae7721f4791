using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Runtime.Serialization;

using CMS.SiteProvider;
using CMS.GlobalHelper;
using CMS.CMSHelper;

namespace CMS.ImportExport
{
    /// <summary>
    /// Site import settings: available commands, import state, ...
    /// </summary>
    [Serializable]
    public partial class SiteImportSettings : ISerializable
    {
        #region "Constants"

        /// <summary>
        /// Separator for serialization of string sets (each separate note has its own status: info, warning, error, finish).
        /// </summary>
        public const char SEPARATOR = '\n';

        #endregion


        #region "Private variables"

        private string mSourceFilePath = null;
        private string mNewSiteDisplayName = null;
        private string mNewSiteName = null;
        private string mNewSiteDomain = null;
        private string mNewSiteDescription = null;
        private int mNewSiteCssStyleId = 0;
        /// <summary>
        /// This is an object rather than a bool so that null can mean "not set yet". The
        /// OverwriteAllowed getter then reads the app setting once and caches the boxed result.
        /// </summary>
        private object mOverwriteAllowed = null;

        private bool mIsWebTemplate = false;
        private bool mIsPartOfInstallation = false;
        private bool mImportOnlySettings = false;
        private bool mTempFilesCreated = false;
        private bool mDeleteTempFiles = false;

        private int mEventLogId = 0;

        private bool mOverwriteAll = false;

        /// <summary>
        /// The global state is four SEPARATOR-delimited fields: status letter, info text, error
        /// text and warning text. This initial value splits into exactly four pieces: "I", the
        /// preparing message followed by "&lt;br /&gt;", "" and "". LogGlobalImportState depends on
        /// that count.
        /// </summary>
        private string mGlobalImportState = "I" + SEPARATOR + ResHelper.GetString("SiteImport.PreparingImport") + "<br />" + SEPARATOR + SEPARATOR;
        /// <summary>
        /// The partial state is three SEPARATOR-delimited fields: status letter, info text and
        /// error text. "I" followed by two separators splits into { "I", "", "" }.
        /// LogPartialImportState throws if the count is not three.
        /// </summary>
        private string mPartialImportState = "I" + SEPARATOR + SEPARATOR;

        private string mWebsitePath = null;
        private string mVersion = null;

        private int mNewSiteId = 0;

        ArrayList mPermissionWarningMessages = new ArrayList();

        private CultureInfo mOldCulture = null;
        private CultureInfo mOldUICulture = null;

        // SelectedOptions:
        private string[] mSelectedDocumentTypes = null;
        private string[] mSelectedUsers = null;
        private string[] mSelectedLayouts = null;
        private string[] mSelectedPageTemplates = null;
        private string[] mSelectedWebParts = null;
        private string[] mSelectedFormUserControls = null;
        private string[] mSelectedCssStyles = null;
        private string[] mSelectedInlineControls = null;
        private string[] mSelectedRelationshipNames = null;
        private string[] mSelectedBizFormClasses = null;
        private string[] mSelectedWebPartContainers = null;
        private string[] mSelectedWorkflows = null;
        private string[] mSelectedRoles = null;
        private string[] mSelectedSiteSettings = null;
        private string[] mSelectedLocalEmailTemplates = null;
        private string[] mSelectedGlobalEmailTemplates = null;
        private string[] mSelectedCountries = null;
        private string[] mSelectedSysTables = null;
        private string[] mSelectedWebFarmServers = null;
        private string[] mSelectedManufacturers = null;
        private string[] mSelectedSuppliers = null;
        private string[] mSelectedTaxClasses = null;
        private string[] mSelectedDiscountCoupons = null;
        private string[] mSelectedInternalStatuses = null;
        private string[] mSelectedPublicStatuses = null;
        private string[] mSelectedDepartments = null;
        private string[] mSelectedCurrencies = null;
        private string[] mSelectedExTables = null;
        private string[] mSelectedOrderStatuses = null;
        private string[] mSelectedCustomers = null;
        private string[] mSelectedSKUs = null;

        // Conflicts:
        private string[] mConflictDocumentTypes = null;
        private string[] mConflictUsers = null;
        private string[] mConflictLayouts = null;
        private string[] mConflictPageTemplates = null;
        private string[] mConflictWebParts = null;
        private string[] mConflictFormUserControls = null;
        private string[] mConflictCssStyles = null;
        private string[] mConflictInlineControls = null;
        private string[] mConflictRelationshipNames = null;
        private string[] mConflictBizFormClasses = null;
        private string[] mConflictWebPartContainers = null;
        private string[] mConflictWorkflows = null;
        private string[] mConflictEmailTemplates = null;
        private string[] mConflictCountries = null;
        private string[] mConflictWebFarmServers = null;

        private bool mCancelImport = false;

        private ImportObjectTypeEnum mImportDocumentTypes = ImportObjectTypeEnum.Global;
        private bool mImportDocuments = true;
        private bool mImportEcommerce = true;

        private bool mImportUsers = true;
        private bool mImportRoles = true;
        private bool mImportPermissions = true;
        private bool mImportCssStylesheets = true;
        private bool mImportNewsletters = true;
        private bool mImportDocumentHistory = true;

        private bool mLogDocumentsImport = true;

        private string mNewSiteDefaultCulture = "";

        /// <summary>
        /// Field initializers run for both constructors, so this site query also runs on
        /// deserialization. The value is not serialized, so a restored instance always recomputes
        /// it from the current sites.
        /// </summary>
        private bool mSiteIsFirst = DataHelper.DataSourceIsEmpty(SiteInfoProvider.GetAllSites());

        #endregion


        #region "Public properties"

        /// <summary>
        /// Id of new (imported) site. This property has to be initialized during site creation while the selected documents are being imported.
        /// </summary>
        public int NewSiteId
        {
            get
            {
                // Zero means no site has been created yet. The site-creation step must set this
                // before the selected documents are imported.
                return mNewSiteId;
            }
            set
            {
                mNewSiteId = value;
            }
        }


        /// <summary>
        /// If true, import process should be canceled as soon as possible.
        /// </summary>
        public bool CancelImport
        {
            // This flag has no setter; only Cancel sets it to true. It is not written by
            // GetObjectData, so a deserialized instance always starts with false.
            get
            {
                return mCancelImport;
            }
        }


        /// <summary>
        /// If true, all the versions of all the documents are imported. Otherwise, only the lastest versions are imported.
        /// </summary>
        public bool ImportDocumentHistory
        {
            get
            {
                return mImportDocumentHistory;
            }
            set
            {
                mImportDocumentHistory = value;
            }
        }


        /// <summary>
        /// Indicates whether import of documents should be logged
        /// </summary>
        public bool LogDocumentsImport
        {
            get
            {
                return mLogDocumentsImport;
            }
            set
            {
                mLogDocumentsImport = value;
            }
        }


        /// <summary>
        /// If set to "Exclude", document types are not imported, otherwise they are imported.
        /// </summary>
        public ImportObjectTypeEnum ImportDocumentTypes
        {
            get
            {
                return mImportDocumentTypes;
            }
            set
            {
                mImportDocumentTypes = value;
            }
        }


        /// <summary>
        /// If true, documents are imported, otherwise the documents are not imported (even if requested).
        /// </summary>
        public bool ImportDocuments
        {
            get
            {
                // If "Exclude" selected for document types import documents are not possible
                if (ImportDocumentTypes == ImportObjectTypeEnum.Exclude)
                {
                    // The getter writes the field, not just the return value. Once Exclude has
                    // been seen, ImportDocuments stays false even if ImportDocumentTypes is
                    // changed back later, until the setter is called again.
                    mImportDocuments = false;
                }
                return mImportDocuments;
            }
            set
            {
                mImportDocuments = value;
            }
        }


        /// <summary>
        /// If true, ecommerce settings will be imported to the site.
        /// </summary>
        public bool ImportEcommerce
        {
            get
            {
                return mImportEcommerce;
            }
            set
            {
                mImportEcommerce = value;
            }
        }


        /// <summary>
        /// If true, users are imported, otherwise the users are not imported (even if requested).
        /// </summary>
        public bool ImportUsers
        {
            get
            {
                return mImportUsers;
            }
            set
            {
                mImportUsers = value;
            }
        }


        /// <summary>
        /// If true, roles are imported, otherwise the roles are not imported (even if requested).
        /// </summary>
        public bool ImportRoles
        {
            get
            {
                return mImportRoles;
            }
            set
            {
                mImportRoles = value;
            }
        }


        /// <summary>
        /// If true, permissions are imported, otherwise the permissions are not imported (even if requested).
        /// </summary>
        public bool ImportPermissions
        {
            get
            {
                return mImportPermissions;
            }
            set
            {
                mImportPermissions = value;
            }
        }


        /// <summary>
        /// If true, css stylesheets are imported, otherwise the css stylesheets are not imported (even if requested).
        /// </summary>
        public bool ImportCssStylesheets
        {
            get
            {
                return mImportCssStylesheets;
            }
            set
            {
                mImportCssStylesheets = value;
            }
        }


        /// <summary>
        /// If true, newsletters are imported, otherwise the newsletters are not imported (even if requested).
        /// </summary>
        public bool ImportNewsletters
        {
            get
            {
                return mImportNewsletters;
            }
            set
            {
                mImportNewsletters = value;
            }
        }


        /// <summary>
        /// Old culture (culture used on server when export was made).
        /// </summary>
        public CultureInfo OldCulture
        {
            get
            {
                return mOldCulture;
            }
            set
            {
                mOldCulture = value;
            }
        }


        /// <summary>
        /// Old UI culture (culture used on server when export was made).
        /// </summary>
        public CultureInfo OldUICulture
        {
            get
            {
                return mOldUICulture;
            }
            set
            {
                mOldUICulture = value;
            }
        }


        /// <summary>
        /// Indicates whether all the existing objects should be overwritten.
        /// </summary>
        public bool OverwriteAll
        {
            get
            {
                return mOverwriteAll;
            }
            set
            {
                mOverwriteAll = value;
            }
        }


        /// <summary>
        /// Status message of global import process.
        /// </summary>
        public string GlobalImportState
        {
            // The raw four-field SEPARATOR-delimited string is returned. Callers must split it
            // themselves; the fields hold HTML fragments ending in "<br />".
            get
            {
                return mGlobalImportState;
            }
        }


        /// <summary>
        /// Status message of partial import process (one partial import occurs during import of single site or document subtree).
        /// </summary>
        public string PartialImportState
        {
            // The raw three-field SEPARATOR-delimited string is returned, in the same format as
            // described for mPartialImportState.
            get
            {
                return mPartialImportState;
            }
        }


        /// <summary>
        /// Gets the url of current request.
        /// </summary>
        public string CurrentUrl
        {
            get
            {
                // Web.config file should contain this context to allow HttpRequest properties
                if (HttpContext.Current != null)
                {
                    // This returns the full absolute URL of the current request, including the
                    // query string.
                    return HttpContext.Current.Request.Url.AbsoluteUri;
                }
                // Return localhost URL for non-web applications
                return "http://localhost";
            }
        }


        /// <summary>
        /// Web site path. If HttpContext.Current != null, the value is computed automaticaly, otherwise it must be set from outside.
        /// </summary>
        public string WebsitePath
        {
            get
            {
                // On the first call in a web request the mapped application root is cached. The
                // returned value always ends with exactly one backslash; for example "C:\Web\" and
                // "C:\Web" both come back as "C:\Web\".
                if ((mWebsitePath == null) && (HttpContext.Current != null))
                {
                    mWebsitePath = HttpContext.Current.Server.MapPath("~/");
                    return mWebsitePath.TrimEnd('\\') + '\\';
                }
                else if (mWebsitePath == null)
                {
                    // Outside a web request the path must be set first. GetObjectData reads this
                    // property, so serializing an instance without a path also throws here.
                    throw new Exception("[SiteImportSettings]: WebsitePath not initialized!");
                }
                else
                {
                    return mWebsitePath.TrimEnd('\\') + '\\';
                }
            }
            set
            {
                // In a web request the value is treated as a virtual path and mapped to a physical
                // one. If MapPath rejects it, for example when it is already a physical path as in
                // the deserialization constructor, the empty catch keeps the value unchanged.
                string path = value;
                if (HttpContext.Current != null)
                {
                    try
                    {
                        path = HttpContext.Current.Server.MapPath(path);
                    }
                    catch
                    {
                    }
                }
                // The trailing backslash is not added here; the getter normalizes it on every
                // read.
                mWebsitePath = path;
            }
        }


        /// <summary>
        /// If true, temporary files which were used during import process will be deleted, otherwise deletion is not executed.
        /// </summary>
        public bool DeleteTempFiles
        {
            get
            {
                return mDeleteTempFiles;
            }
            set
            {
                mDeleteTempFiles = value;
            }
        }


        /// <summary>
        /// Id of event log which holds log of import which uses this settings.
        /// </summary>
        public int EventLogId
        {
            get
            {
                return mEventLogId;
            }
            set
            {
                mEventLogId = value;
            }
        }


        /// <summary>
        /// Permission warning messages - returns an array of warning messages to be shown when ImportPermissions == false.
        /// </summary>
        public ArrayList PermissionWarningMessages
        {
            get
            {
                // The list is returned by reference, so callers that add messages change this
                // instance's list directly.
                return mPermissionWarningMessages;
            }
            set
            {
                mPermissionWarningMessages = value;
            }
        }


        /// <summary>
        /// If true, no pages are imported, only settings.
        /// </summary>
        public bool ImportOnlySettings
        {
            get
            {
                return mImportOnlySettings;
            }
            set
            {
                mImportOnlySettings = value;
            }
        }


        /// <summary>
        /// Default culture of the new web site.
        /// </summary>
        public string NewSiteDefaultCulture
        {
            get
            {
                return mNewSiteDefaultCulture;
            }
            set
            {
                mNewSiteDefaultCulture = value;
            }
        }


        /// <summary>
        /// Set the value to true if you are importing new site during global system installation.
        /// </summary>
        public bool IsPartOfInstallation
        {
            get
            {
                return mIsPartOfInstallation;
            }
            set
            {
                mIsPartOfInstallation = value;
            }
        }


        /// <summary>
        /// Gets or sets the file path of selected site package.
        /// </summary>
        public string SourceFilePath
        {
            get
            {
                return mSourceFilePath;
            }
            set
            {
                // Outside a web request the value is stored exactly as given, without mapping or a
                // trailing backslash.
                string sourcePath = value;
                try
                {
                    if (HttpContext.Current != null)
                    {
                        sourcePath = HttpContext.Current.Server.MapPath(sourcePath);
                        // Any value not ending in ".zip" is treated as a folder and given exactly
                        // one trailing backslash. For example "~/Import/Site" maps to
                        // "...\Import\Site\". The comparison is case-sensitive, so ".ZIP" is
                        // treated as a folder.
                        if (!sourcePath.EndsWith(".zip"))
                        {
                            // Ensure ending \ of path
                            sourcePath = sourcePath.TrimEnd('\\') + '\\';
                        }
                    }
                }
                catch
                {
                }
                mSourceFilePath = sourcePath;
            }
        }


        /// <summary>
        /// If you want to create new site by using this settings, you need to set this variable to display name of new site.
        /// </summary>
        public string NewSiteDisplayName
        {
            get
            {
                return mNewSiteDisplayName;
            }
            set
            {
                mNewSiteDisplayName = value;
            }
        }


        /// <summary>
        /// If you want to create new site by using this settings, you need to set this variable to code name of new site.
        /// </summary>
        public string NewSiteName
        {
            get
            {
                return mNewSiteName;
            }
            set
            {
                mNewSiteName = value;
            }
        }


        /// <summary>
        /// If you want to create new site by using this settings, you need to set this variable to id of CSS stylesheet.
        /// </summary>
        public int NewSiteCssStyleId
        {
            get
            {
                return mNewSiteCssStyleId;
            }
            set
            {
                mNewSiteCssStyleId = value;
            }
        }


        /// <summary>
        /// Normal site = false, Web template = true.
        /// </summary>
        public bool IsWebTemplate
        {
            get
            {
                return mIsWebTemplate;
            }
            set
            {
                mIsWebTemplate = value;
            }
        }


        /// <summary>
        /// CMS version on the source website.
        /// </summary>
        public string Version
        {
            get
            {
                return mVersion;
            }
            set
            {
                mVersion = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of web farm servers codenames to be imported.
        /// </summary>
        public string[] SelectedWebFarmServers
        {
            get
            {
                return mSelectedWebFarmServers;
            }
            set
            {
                mSelectedWebFarmServers = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of document types to be imported.
        /// </summary>
        public string[] SelectedDocumentTypes
        {
            get
            {
                return mSelectedDocumentTypes;
            }
            set
            {
                mSelectedDocumentTypes = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of roles to be imported.
        /// </summary>
        public string[] SelectedRoles
        {
            get
            {
                return mSelectedRoles;
            }
            set
            {
                mSelectedRoles = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of users to be imported.
        /// </summary>
        public string[] SelectedUsers
        {
            get
            {
                return mSelectedUsers;
            }
            set
            {
                mSelectedUsers = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of site settings to be imported.
        /// </summary>
        public string[] SelectedSiteSettings
        {
            get
            {
                return mSelectedSiteSettings;
            }
            set
            {
                mSelectedSiteSettings = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of layouts to be imported.
        /// </summary>
        public string[] SelectedLayouts
        {
            get
            {
                return mSelectedLayouts;
            }
            set
            {
                mSelectedLayouts = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of page templates to be imported.
        /// </summary>
        public string[] SelectedPageTemplates
        {
            get
            {
                return mSelectedPageTemplates;
            }
            set
            {
                mSelectedPageTemplates = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of webparts to be imported.
        /// </summary>
        public string[] SelectedWebParts
        {
            get
            {
                return mSelectedWebParts;
            }
            set
            {
                mSelectedWebParts = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of BizForms user controls to be imported.
        /// </summary>
        public string[] SelectedFormUserControls
        {
            get
            {
                return mSelectedFormUserControls;
            }
            set
            {
                mSelectedFormUserControls = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of CSS stylesheets to be imported.
        /// </summary>
        public string[] SelectedCssStyles
        {
            get
            {
                return mSelectedCssStyles;
            }
            set
            {
                mSelectedCssStyles = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of inline controls to be imported.
        /// </summary>
        public string[] SelectedInlineControls
        {
            get
            {
                return mSelectedInlineControls;
            }
            set
            {
                mSelectedInlineControls = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of relationship names to be imported.
        /// </summary>
        public string[] SelectedRelationshipNames
        {
            get
            {
                return mSelectedRelationshipNames;
            }
            set
            {
                mSelectedRelationshipNames = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of bizform classes to be imported.
        /// </summary>
        public string[] SelectedBizFormClasses
        {
            get
            {
                return mSelectedBizFormClasses;
            }
            set
            {
                mSelectedBizFormClasses = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of webpart containers to be imported.
        /// </summary>
        public string[] SelectedWebPartContainers
        {
            get
            {
                return mSelectedWebPartContainers;
            }
            set
            {
                mSelectedWebPartContainers = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of workflows to be imported.
        /// </summary>
        public string[] SelectedWorkflows
        {
            get
            {
                return mSelectedWorkflows;
            }
            set
            {
                mSelectedWorkflows = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of local email templates to be imported.
        /// </summary>
        public string[] SelectedLocalEmailTemplates
        {
            get
            {
                return mSelectedLocalEmailTemplates;
            }
            set
            {
                mSelectedLocalEmailTemplates = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of global email templates to be imported.
        /// </summary>
        public string[] SelectedGlobalEmailTemplates
        {
            get
            {
                return mSelectedGlobalEmailTemplates;
            }
            set
            {
                mSelectedGlobalEmailTemplates = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of countries and states to be imported.
        /// </summary>
        public string[] SelectedCountries
        {
            get
            {
                return mSelectedCountries;
            }
            set
            {
                mSelectedCountries = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of system tables to be imported.
        /// </summary>
        public string[] SelectedSysTables
        {
            get
            {
                return mSelectedSysTables;
            }
            set
            {
                mSelectedSysTables = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of manufacturers to be imported.
        /// </summary>
        public string[] SelectedManufacturers
        {
            get
            {
                return mSelectedManufacturers;
            }
            set
            {
                mSelectedManufacturers = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of suppliers to be imported.
        /// </summary>
        public string[] SelectedSuppliers
        {
            get
            {
                return mSelectedSuppliers;
            }
            set
            {
                mSelectedSuppliers = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of tax classes to be imported.
        /// </summary>
        public string[] SelectedTaxClasses
        {
            get
            {
                return mSelectedTaxClasses;
            }
            set
            {
                mSelectedTaxClasses = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of discount coupons to be imported.
        /// </summary>
        public string[] SelectedDiscountCoupons
        {
            get
            {
                return mSelectedDiscountCoupons;
            }
            set
            {
                mSelectedDiscountCoupons = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of internal statuses to be imported.
        /// </summary>
        public string[] SelectedInternalStatuses
        {
            get
            {
                return mSelectedInternalStatuses;
            }
            set
            {
                mSelectedInternalStatuses = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of public statuses to be imported.
        /// </summary>
        public string[] SelectedPublicStatuses
        {
            get
            {
                return mSelectedPublicStatuses;
            }
            set
            {
                mSelectedPublicStatuses = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of departments to be imported.
        /// </summary>
        public string[] SelectedDepartments
        {
            get
            {
                return mSelectedDepartments;
            }
            set
            {
                mSelectedDepartments = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of currencies to be imported.
        /// </summary>
        public string[] SelectedCurrencies
        {
            get
            {
                return mSelectedCurrencies;
            }
            set
            {
                mSelectedCurrencies = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of custom tables to be imported.
        /// </summary>
        public string[] SelectedExTables
        {
            get
            {
                return mSelectedExTables;
            }
            set
            {
                mSelectedExTables = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of order statuses to be imported.
        /// </summary>
        public string[] SelectedOrderStatuses
        {
            get
            {
                return mSelectedOrderStatuses;
            }
            set
            {
                mSelectedOrderStatuses = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of customers to be imported.
        /// </summary>
        public string[] SelectedCustomers
        {
            get
            {
                return mSelectedCustomers;
            }
            set
            {
                mSelectedCustomers = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of SKUs to be imported.
        /// </summary>
        public string[] SelectedSKUs
        {
            get
            {
                return mSelectedSKUs;
            }
            set
            {
                mSelectedSKUs = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of web farm servers with name conflict.
        /// </summary>
        public string[] ConflictWebFarmServers
        {
            get
            {
                return mConflictWebFarmServers;
            }
            set
            {
                mConflictWebFarmServers = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of document types with name conflict.
        /// </summary>
        public string[] ConflictDocumentTypes
        {
            get
            {
                return mConflictDocumentTypes;
            }
            set
            {
                mConflictDocumentTypes = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of users with name conflict.
        /// </summary>
        public string[] ConflictUsers
        {
            get
            {
                return mConflictUsers;
            }
            set
            {
                mConflictUsers = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of layouts with name conflict.
        /// </summary>
        public string[] ConflictLayouts
        {
            get
            {
                return mConflictLayouts;
            }
            set
            {
                mConflictLayouts = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of page templates with name conflict.
        /// </summary>
        public string[] ConflictPageTemplates
        {
            get
            {
                return mConflictPageTemplates;
            }
            set
            {
                mConflictPageTemplates = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of webparts with name conflict.
        /// </summary>
        public string[] ConflictWebParts
        {
            get
            {
                return mConflictWebParts;
            }
            set
            {
                mConflictWebParts = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of BizForms user controls with name conflict.
        /// </summary>
        public string[] ConflictFormUserControls
        {
            get
            {
                return mConflictFormUserControls;
            }
            set
            {
                mConflictFormUserControls = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of CSS stylesheets with name conflict.
        /// </summary>
        public string[] ConflictCssStyles
        {
            get
            {
                return mConflictCssStyles;
            }
            set
            {
                mConflictCssStyles = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of inline controls with name conflict.
        /// </summary>
        public string[] ConflictInlineControls
        {
            get
            {
                return mConflictInlineControls;
            }
            set
            {
                mConflictInlineControls = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of relationship names with name conflict.
        /// </summary>
        public string[] ConflictRelationshipNames
        {
            get
            {
                return mConflictRelationshipNames;
            }
            set
            {
                mConflictRelationshipNames = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of bizform classes with name conflict.
        /// </summary>
        public string[] ConflictBizFormClasses
        {
            get
            {
                return mConflictBizFormClasses;
            }
            set
            {
                mConflictBizFormClasses = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of webpart containers with name conflict.
        /// </summary>
        public string[] ConflictWebPartContainers
        {
            get
            {
                return mConflictWebPartContainers;
            }
            set
            {
                mConflictWebPartContainers = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of workflows with name conflict.
        /// </summary>
        public string[] ConflictWorkflows
        {
            get
            {
                return mConflictWorkflows;
            }
            set
            {
                mConflictWorkflows = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of email templates with name conflict.
        /// </summary>
        public string[] ConflictEmailTemplates
        {
            get
            {
                return mConflictEmailTemplates;
            }
            set
            {
                mConflictEmailTemplates = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of countries with name conflict.
        /// </summary>
        public string[] ConflictCountries
        {
            get
            {
                return mConflictCountries;
            }
            set
            {
                mConflictCountries = value;
            }
        }


        /// <summary>
        /// Gets or sets domain name of the new site.
        /// </summary>
        public string NewSiteDomain
        {
            get
            {
                return mNewSiteDomain;
            }
            set
            {
                mNewSiteDomain = value;
            }
        }


        /// <summary>
        /// Gets or sets description of the new site.
        /// </summary>
        public string NewSiteDescription
        {
            get
            {
                return mNewSiteDescription;
            }
            set
            {
                mNewSiteDescription = value;
            }
        }


        /// <summary>
        /// Gets or sets whether the overwriting is allowed or not.
        /// </summary>
        public bool OverwriteAllowed
        {
            get
            {
                // Initialize from the web.config if not set
                if (mOverwriteAllowed == null)
                {
                    // The second argument is the fallback used when the CMSOverwriteAllowed app
                    // setting is absent or not a boolean. The result is cached, so later changes
                    // to the setting are not seen by this instance.
                    mOverwriteAllowed = ValidationHelper.GetBoolean(ConfigurationManager.AppSettings["CMSOverwriteAllowed"], true);
                }
                // The unboxing cast is valid because the field only ever holds null, replaced
                // above, or a bool from the setter.
                return (bool)mOverwriteAllowed;
            }
            set
            {
                mOverwriteAllowed = value;
            }
        }


        /// <summary>
        /// Gets or sets whether the temporary files were created or not.
        /// </summary>
        public bool TempFilesCreated
        {
            get
            {
                // This only records that temporary files were created. Whether they are removed is
                // controlled separately by DeleteTempFiles.
                return mTempFilesCreated;
            }
            set
            {
                mTempFilesCreated = value;
            }
        }


        /// <summary>
        /// Gets or sets whether the site being imported is first.
        /// </summary>
        public bool SiteIsFirst
        {
            get
            {
                // The value reflects whether there were no sites when this instance was
                // constructed. It is not refreshed after a site is created unless it is set
                // explicitly.
                return mSiteIsFirst;
            }
            set
            {
                mSiteIsFirst = value;
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor creates new SiteImportSettings instance.
        /// </summary>
        public SiteImportSettings()
        {
            // Only the parameterless constructor clears the ImportProvider hash tables. The
            // deserialization constructor does not, so restoring saved settings leaves those
            // tables as they are.
            ImportProvider.ClearHashTables();
        }

        #endregion


        #region "Methods overrides"

        /// <summary>
        /// Gets the serializable data
        /// </summary>
        /// <param name="info">Serialization info</param> 
        /// <param name="ctxt">Context</param> 
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // Every key written here must match a key read in the deserialization constructor; a
            // missing key makes deserialization throw. CancelImport and SiteIsFirst are
            // deliberately not part of this set.
            info.AddValue("SelectedManufacturers", SelectedManufacturers);
            info.AddValue("SelectedSuppliers", SelectedSuppliers);
            info.AddValue("SelectedTaxClasses", SelectedTaxClasses);
            info.AddValue("SelectedDiscountCoupons", SelectedDiscountCoupons);
            info.AddValue("SelectedInternalStatuses", SelectedInternalStatuses);
            info.AddValue("SelectedPublicStatuses", SelectedPublicStatuses);
            info.AddValue("SelectedDepartments", SelectedDepartments);
            info.AddValue("SelectedCurrencies", SelectedCurrencies);
            info.AddValue("SelectedExTables", SelectedExTables);
            info.AddValue("SelectedOrderStatuses", SelectedOrderStatuses);
            info.AddValue("SelectedCustomers", SelectedCustomers);
            info.AddValue("SelectedSKUs", SelectedSKUs);
            info.AddValue("GlobalImportState", GlobalImportState);
            info.AddValue("PartialImportState", PartialImportState);
            info.AddValue("Version", Version);
            info.AddValue("OldCulture", OldCulture);
            info.AddValue("OldUICulture", OldUICulture);
            info.AddValue("ImportDocumentHistory", ImportDocumentHistory);
            info.AddValue("ImportDocumentTypes", ImportDocumentTypes);
            // This is read through the getter, so an Exclude setting for document types is saved
            // as false here.
            info.AddValue("ImportDocuments", ImportDocuments);
            info.AddValue("ImportEcommerce", ImportEcommerce);
            info.AddValue("ImportUsers", ImportUsers);
            info.AddValue("ImportRoles", ImportRoles);
            info.AddValue("ImportPermissions", ImportPermissions);
            info.AddValue("ImportCssStylesheets", ImportCssStylesheets);
            info.AddValue("ImportNewsletters", ImportNewsletters);
            // This getter can throw when there is no HttpContext and no path was set, which aborts
            // serialization.
            info.AddValue("WebsitePath", WebsitePath);
            info.AddValue("OverwriteAll", OverwriteAll);
            info.AddValue("EventLogId", EventLogId);
            info.AddValue("PermissionWarningMessages", PermissionWarningMessages);
            info.AddValue("ImportOnlySettings", ImportOnlySettings);
            info.AddValue("IsPartOfInstallation", IsPartOfInstallation);
            info.AddValue("NewSiteDescription", NewSiteDescription);
            info.AddValue("NewSiteCssStyleId", NewSiteCssStyleId);
            info.AddValue("NewSiteDomain", NewSiteDomain);
            info.AddValue("NewSiteDisplayName", NewSiteDisplayName);
            info.AddValue("NewSiteName", NewSiteName);
            info.AddValue("NewSiteId", NewSiteId);
            info.AddValue("NewSiteDefaultCulture", NewSiteDefaultCulture);
            info.AddValue("SourceFilePath", SourceFilePath);
            // The getter resolves the lazy config value, so a concrete bool is always stored here,
            // never the unset state.
            info.AddValue("OverwriteAllowed", OverwriteAllowed);
            info.AddValue("TempFilesCreated", TempFilesCreated);
            info.AddValue("DeleteTempFiles", DeleteTempFiles);

            info.AddValue("SelectedDocumentTypes", SelectedDocumentTypes);
            info.AddValue("SelectedUsers", SelectedUsers);
            info.AddValue("SelectedSiteSettings", SelectedSiteSettings);
            info.AddValue("SelectedLayouts", SelectedLayouts);
            info.AddValue("SelectedPageTemplates", SelectedPageTemplates);
            info.AddValue("SelectedWebParts", SelectedWebParts);
            info.AddValue("SelectedFormUserControls", SelectedFormUserControls);
            info.AddValue("SelectedCssStyles", SelectedCssStyles);
            info.AddValue("SelectedInlineControls", SelectedInlineControls);
            info.AddValue("SelectedRelationshipNames", SelectedRelationshipNames);
            info.AddValue("SelectedBizFormClasses", SelectedBizFormClasses);
            info.AddValue("SelectedWebPartContainers", SelectedWebPartContainers);
            info.AddValue("SelectedWorkflows", SelectedWorkflows);
            info.AddValue("SelectedLocalEmailTemplates", SelectedLocalEmailTemplates);
            info.AddValue("SelectedGlobalEmailTemplates", SelectedGlobalEmailTemplates);
            info.AddValue("SelectedRoles", SelectedRoles);
            info.AddValue("SelectedCountries", SelectedCountries);
            info.AddValue("SelectedSysTables", SelectedSysTables);
            info.AddValue("SelectedWebFarmServers", SelectedWebFarmServers);

            info.AddValue("ConflictDocumentTypes", ConflictDocumentTypes);
            info.AddValue("ConflictUsers", ConflictUsers);
            info.AddValue("ConflictLayouts", ConflictLayouts);
            info.AddValue("ConflictPageTemplates", ConflictPageTemplates);
            info.AddValue("ConflictWebParts", ConflictWebParts);
            info.AddValue("ConflictFormUserControls", ConflictFormUserControls);
            info.AddValue("ConflictCssStyles", ConflictCssStyles);
            info.AddValue("ConflictInlineControls", ConflictInlineControls);
            info.AddValue("ConflictRelationshipNames", ConflictRelationshipNames);
            info.AddValue("ConflictBizFormClasses", ConflictBizFormClasses);
            info.AddValue("ConflictWebPartContainers", ConflictWebPartContainers);
            info.AddValue("ConflictWorkflows", ConflictWorkflows);
            info.AddValue("ConflictEmailTemplates", ConflictEmailTemplates);
            info.AddValue("ConflictCountries", ConflictCountries);
            info.AddValue("ConflictWebFarmServers", ConflictWebFarmServers);
        }


        /// <summary>
        /// Constructor supporting deserialization
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="ctxt">Context</param>
        public SiteImportSettings(SerializationInfo info, StreamingContext ctxt)
        {
            // Values are assigned through the property setters. The WebsitePath and SourceFilePath
            // setters therefore run MapPath again on the already physical stored paths.
            this.SelectedManufacturers = (string[])info.GetValue("SelectedManufacturers", typeof(string[]));
            this.SelectedSuppliers = (string[])info.GetValue("SelectedSuppliers", typeof(string[]));
            this.SelectedTaxClasses = (string[])info.GetValue("SelectedTaxClasses", typeof(string[]));
            this.SelectedDiscountCoupons = (string[])info.GetValue("SelectedDiscountCoupons", typeof(string[]));
            this.SelectedInternalStatuses = (string[])info.GetValue("SelectedInternalStatuses", typeof(string[]));
            this.SelectedPublicStatuses = (string[])info.GetValue("SelectedPublicStatuses", typeof(string[]));
            this.SelectedDepartments = (string[])info.GetValue("SelectedDepartments", typeof(string[]));
            this.SelectedCurrencies = (string[])info.GetValue("SelectedCurrencies", typeof(string[]));
            this.SelectedExTables = (string[])info.GetValue("SelectedExTables", typeof(string[]));
            this.SelectedOrderStatuses = (string[])info.GetValue("SelectedOrderStatuses", typeof(string[]));
            this.SelectedCustomers = (string[])info.GetValue("SelectedCustomers", typeof(string[]));
            this.SelectedSKUs = (string[])info.GetValue("SelectedSKUs", typeof(string[]));
            // ImportDocumentTypes is restored before ImportDocuments. The restored ImportDocuments
            // value was already forced to false on save when Exclude was set.
            this.ImportDocumentTypes = (ImportObjectTypeEnum)info.GetValue("ImportDocumentTypes", typeof(ImportObjectTypeEnum));
            this.ImportDocumentHistory = info.GetBoolean("ImportDocumentHistory");
            this.ImportDocuments = info.GetBoolean("ImportDocuments");
            this.ImportEcommerce = info.GetBoolean("ImportEcommerce");
            this.ImportUsers = info.GetBoolean("ImportUsers");
            this.ImportRoles = info.GetBoolean("ImportRoles");
            this.ImportPermissions = info.GetBoolean("ImportPermissions");
            this.ImportCssStylesheets = info.GetBoolean("ImportCssStylesheets");
            this.ImportNewsletters = info.GetBoolean("ImportNewsletters");
            this.OldUICulture = (CultureInfo)info.GetValue("OldUICulture", typeof(CultureInfo));
            this.OldCulture = (CultureInfo)info.GetValue("OldCulture", typeof(CultureInfo));
            this.Version = (string)info.GetValue("Version", typeof(string));
            // The two state strings have no setters, so their fields are assigned directly.
            this.mGlobalImportState = (string)info.GetValue("GlobalImportState", typeof(string));
            this.mPartialImportState = (string)info.GetValue("PartialImportState", typeof(string));
            this.WebsitePath = (string)info.GetValue("WebsitePath", typeof(string));
            this.OverwriteAll = (bool)info.GetValue("OverwriteAll", typeof(bool));
            this.EventLogId = (int)info.GetValue("EventLogId", typeof(int));
            // This can be null only if null was serialized; otherwise GetWarningMessages iterates
            // over the restored list.
            this.PermissionWarningMessages = (ArrayList)info.GetValue("PermissionWarningMessages", typeof(ArrayList));
            this.IsPartOfInstallation = (bool)info.GetValue("IsPartOfInstallation", typeof(bool));
            this.ImportOnlySettings = (bool)info.GetValue("ImportOnlySettings", typeof(bool));
            this.NewSiteDefaultCulture = (string)info.GetValue("NewSiteDefaultCulture", typeof(string));
            this.NewSiteDescription = (string)info.GetValue("NewSiteDescription", typeof(string));
            this.NewSiteCssStyleId = (int)info.GetValue("NewSiteCssStyleId", typeof(int));
            this.NewSiteDomain = (string)info.GetValue("NewSiteDomain", typeof(string));
            this.NewSiteDisplayName = (string)info.GetValue("NewSiteDisplayName", typeof(string));
            this.NewSiteName = (string)info.GetValue("NewSiteName", typeof(string));
            // GetInt32 already returns int, so the cast has no effect.
            this.NewSiteId = (int)info.GetInt32("NewSiteId");
            this.SourceFilePath = (string)info.GetValue("SourceFilePath", typeof(string));
            this.OverwriteAllowed = (bool)info.GetValue("OverwriteAllowed", typeof(bool));
            this.TempFilesCreated = (bool)info.GetValue("TempFilesCreated", typeof(bool));
            this.DeleteTempFiles = (bool)info.GetValue("DeleteTempFiles", typeof(bool));

            this.SelectedDocumentTypes = (string[])info.GetValue("SelectedDocumentTypes", typeof(string[]));
            this.SelectedUsers = (string[])info.GetValue("SelectedUsers", typeof(string[]));
            this.SelectedSiteSettings = (string[])info.GetValue("SelectedSiteSettings", typeof(string[]));
            this.SelectedLayouts = (string[])info.GetValue("SelectedLayouts", typeof(string[]));
            this.SelectedPageTemplates = (string[])info.GetValue("SelectedPageTemplates", typeof(string[]));
            this.SelectedWebParts = (string[])info.GetValue("SelectedWebParts", typeof(string[]));
            this.SelectedFormUserControls = (string[])info.GetValue("SelectedFormUserControls", typeof(string[]));
            this.SelectedCssStyles = (string[])info.GetValue("SelectedCssStyles", typeof(string[]));
            this.SelectedInlineControls = (string[])info.GetValue("SelectedInlineControls", typeof(string[]));
            this.SelectedRelationshipNames = (string[])info.GetValue("SelectedRelationshipNames", typeof(string[]));
            this.SelectedBizFormClasses = (string[])info.GetValue("SelectedBizFormClasses", typeof(string[]));
            this.SelectedWebPartContainers = (string[])info.GetValue("SelectedWebPartContainers", typeof(string[]));
            this.SelectedWorkflows = (string[])info.GetValue("SelectedWorkflows", typeof(string[]));
            this.SelectedRoles = (string[])info.GetValue("SelectedRoles", typeof(string[]));
            this.SelectedLocalEmailTemplates = (string[])info.GetValue("SelectedLocalEmailTemplates", typeof(string[]));
            this.SelectedGlobalEmailTemplates = (string[])info.GetValue("SelectedGlobalEmailTemplates", typeof(string[]));
            this.SelectedCountries = (string[])info.GetValue("SelectedCountries", typeof(string[]));
            this.SelectedSysTables = (string[])info.GetValue("SelectedSysTables", typeof(string[]));
            this.SelectedWebFarmServers = (string[])info.GetValue("SelectedWebFarmServers", typeof(string[]));

            this.ConflictDocumentTypes = (string[])info.GetValue("ConflictDocumentTypes", typeof(string[]));
            this.ConflictUsers = (string[])info.GetValue("ConflictUsers", typeof(string[]));
            this.ConflictLayouts = (string[])info.GetValue("ConflictLayouts", typeof(string[]));
            this.ConflictPageTemplates = (string[])info.GetValue("ConflictPageTemplates", typeof(string[]));
            this.ConflictWebParts = (string[])info.GetValue("ConflictWebParts", typeof(string[]));
            this.ConflictFormUserControls = (string[])info.GetValue("ConflictFormUserControls", typeof(string[]));
            this.ConflictCssStyles = (string[])info.GetValue("ConflictCssStyles", typeof(string[]));
            this.ConflictInlineControls = (string[])info.GetValue("ConflictInlineControls", typeof(string[]));
            this.ConflictRelationshipNames = (string[])info.GetValue("ConflictRelationshipNames", typeof(string[]));
            this.ConflictBizFormClasses = (string[])info.GetValue("ConflictBizFormClasses", typeof(string[]));
            this.ConflictWebPartContainers = (string[])info.GetValue("ConflictWebPartContainers", typeof(string[]));
            this.ConflictWorkflows = (string[])info.GetValue("ConflictWorkflows", typeof(string[]));
            this.ConflictEmailTemplates = (string[])info.GetValue("ConflictEmailTemplates", typeof(string[]));
            this.ConflictCountries = (string[])info.GetValue("ConflictCountries", typeof(string[]));
            this.ConflictWebFarmServers = (string[])info.GetValue("ConflictWebFarmServers", typeof(string[]));
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Returns a string built from all the warning messages.
        /// </summary>
        public string GetWarningMessages()
        {
            // Messages are joined with "<br/>" and no separator follows the last one. For example
            // ["a", "b"] gives "a<br/>b". An empty list returns "".
            string result = "";
            for (int i = 0; i < PermissionWarningMessages.Count; i++)
            {
                if (i == PermissionWarningMessages.Count - 1)
                {
                    result += PermissionWarningMessages[i];
                }
                else
                {
                    result += PermissionWarningMessages[i] + "<br/>";
                }
            }

            return result;
        }


        /// <summary>
        /// Logs the information about state of global import.
        /// </summary>
        /// <param name="type">Type of log message</param>
        /// <param name="message">Message text</param>
        public void LogGlobalImportState(LogStatusEnum type, string message)
        {
            // In the shown format strings every field is joined with SEPARATOR. A message
            // containing SEPARATOR would therefore add extra fields on the next split.
            string[] stateSet = GlobalImportState.Split(SEPARATOR);
            // Check format
            if (stateSet.Length != 4)
            {
                mGlobalImportState = "F" + SEPARATOR + "" + SEPARATOR + "" + SEPARATOR + "";
            }
            switch (type)
            {
                case LogStatusEnum.Info:
                    // New message -> actualize status
                    stateSet[0] = "I";
                    // Info messages are prepended, so the newest message is shown first. After "A"
                    // and then "B", the field reads "B<br />A<br />...".
                    stateSet[1] = message + "<br />" + stateSet[1];
                    break;
                case LogStatusEnum.Error:
                    // Error -> actualize status
                    stateSet[0] = "E";
                    // Errors are appended, oldest first, and set the status letter to "E" until a
                    // later Info or Finish overwrites it.
                    stateSet[2] += message + "<br />";
                    break;
                case LogStatusEnum.Warning:
                    // Warning -> don't actualize status
                    stateSet[3] += message + "<br />";
                    break;
                case LogStatusEnum.Finish:
                    stateSet[0] = "F";
                    // The finish message is bolded and prepended, so it appears above all earlier
                    // info messages.
                    stateSet[1] = "<b>" + message + "</b><br />" + stateSet[1];
                    break;
            }
            // The string is rebuilt from the four fields in their fixed order. A type without a
            // case above leaves the fields unchanged.
            mGlobalImportState = stateSet[0] + SEPARATOR + stateSet[1] + SEPARATOR + stateSet[2] + SEPARATOR + stateSet[3];
        }


        /// <summary>
        /// Logs the information about state of partial import.
        /// </summary>
        /// <param name="type">Type of log message</param>
        /// <param name="message">Message text</param>
        public void LogPartialImportState(LogStatusEnum type, string message)
        {
            string[] stateSet = PartialImportState.Split(SEPARATOR);
            // Check format
            if (stateSet.Length != 3)
            {
                // Unlike the global state, a malformed partial state is not rebuilt; the call
                // throws instead.
                throw new Exception("[SiteImportSettings.LogPratialImportState]: Wrong internal status format!");
            }
            switch (type)
            {
                case LogStatusEnum.Info:
                    // New message -> actualize status
                    stateSet[0] = "I";
                    // Partial info messages are appended, oldest first, which is the reverse of
                    // the global info order.
                    stateSet[1] += message + "<br />";
                    break;
                case LogStatusEnum.Error:
                    // Error -> actualize status
                    stateSet[0] = "E";
                    stateSet[2] += message + "<br />";
                    break;
                case LogStatusEnum.Finish:
                    stateSet[0] = "F";
                    // The finish message is appended in bold at the end of the info text.
                    stateSet[1] += "<b>" + message + "</b><br />";
                    break;
                case LogStatusEnum.Start:
                    // Start import -> delete old text
                    stateSet[0] = "I";
                    // Start replaces the info text so that the next partial import begins fresh.
                    // Errors from earlier partial imports are kept in the error field.
                    stateSet[1] = message + "<br />";
                    break;
            }
            // The string is rebuilt from the three fields in their fixed order. Types without a
            // case, such as Warning, leave it unchanged.
            mPartialImportState = stateSet[0] + SEPARATOR + stateSet[1] + SEPARATOR + stateSet[2];
        }


        /// <summary>
        /// Cancel import process.
        /// </summary>
        public void Cancel()
        {
            // The finish message is logged before the flag is raised. Anything that polls
            // CancelImport will therefore already see the cancellation text in GlobalImportState.
            LogGlobalImportState(LogStatusEnum.Finish, "Import process has been canceled.");
            mCancelImport = true;
        }
        #endregion
    }
}
