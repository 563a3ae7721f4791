/*
 * Imports a whole site from an export package. ImportSite runs a fixed sequence of steps. Each
 * step reads one table from an exported XML file through GetDataSetFromXml, creates objects with
 * fresh IDs, and records old-to-new ID pairs in hash tables that the class shares, so that later
 * steps can remap references. ClearHashTables empties those tables at the start. Every step
 * returns early once settings.CancelImport is set, wraps its work in InitAction and EndAction, and
 * on failure calls ExceptionAction and UpdateErrorLog before rethrowing. ImportSite then deletes
 * the new site. The Copy* methods mirror *.export files from the package's Data folder into the
 * website and drop their last extension.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Security.AccessControl;

using CMS.CMSHelper;
using CMS.DataEngine;
using CMS.EmailEngine;
using CMS.FileManager;
using CMS.GlobalHelper;
using CMS.LicenseProvider;
using CMS.Newsletter;
using CMS.PortalEngine;
using CMS.ResourceManager;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.TreeEngine;
using CMS.DocumentEngine;
using CMS.WorkflowEngine;
using DirectoryHelper = CMS.IO.DirectoryHelper;
using CMS.WebFarmSync;
using CMS.FormEngine;
using CMS.Forums;

namespace CMS.ImportExport
{
    /// <summary>
    /// Provides basic functionality import.
    /// </summary>
    public static partial class ImportProvider
    {
        #region "Constants"

        /// <summary>
        /// Max document log allowed level.
        /// </summary>
        public const int MAX_DOC_LOG_LEVEL = 2;

        /// <summary>
        /// Template path.
        /// </summary>
        public const string TEMPLATES_PATH = @"CMSSiteUtils\Templates";

        /// <summary>
        /// Blank site template name.
        /// </summary>
        public const string TEMPLATE_BLANK = "BlankSite";

        /// <summary>
        /// Corporate site template name.
        /// </summary>
        public const string TEMPLATE_CORPORATE = "CorporateSite";

        /// <summary>
        /// Corporate site (ASPX) template name.
        /// </summary>
        public const string TEMPLATE_CORPORATEASPX = "CorporateSiteASPX";

        /// <summary>
        /// Relative path for import.
        /// </summary>
        public const string IMPORT_RELATIVE_PATH = "~/CMSSiteUtils/Import";

        /// <summary>
        /// Folder path for import.
        /// </summary>
        public const string IMPORT_PATH = @"CMSSiteUtils\Import";

        /// <summary>
        /// The name of the Data folder in website.
        /// </summary>
        private const string DATA_PATH = "Data";

        /// <summary>
        /// The name of the COM folder in website.
        /// </summary>
        private const string COM_PATH = "COM";

        /// <summary>
        /// The name of the tmp folder in website.
        /// </summary>
        private const string TMP_PATH = "tmp";

        /// <summary>
        /// Object id value used when no object is imported.
        /// </summary>
        private const int NO_OBJECT_ID = 0;

        #endregion


        #region "Logging events"

        /// <summary>
        /// Progress log event handler.
        /// </summary>
        /// <param name="message">Message</param>
        public delegate void OnProgressLogEventHandler(string message);

        /// <summary>
        /// Occurs when data progress log event happens.
        /// </summary>
        public static event OnProgressLogEventHandler OnProgressLog;

        #endregion


        #region "ImportProvider methods"

        /// <summary>
        /// Called by OnProgressLog events.
        /// </summary>
        /// <param name="message">Message</param>
        public static void LogProgress(string message)
        {
            // Raise event if it is registered
            if (OnProgressLog != null)
            {
                // Subscribers get each progress message as it is logged. With no subscriber the
                // event is null, so the check above skips the call instead of throwing, and the
                // message is simply dropped.
                OnProgressLog(message);
            }
        }


        /// <summary>
        /// Imports the site.
        /// </summary>
        public static void ImportSite(SiteImportSettings settings)
        {
            // Reset the hash table
            ClearHashTables();

            // Starts from zero so that the site ID in settings belongs only to a site created by
            // this run. CreateSiteSkeleton is the step that fills it in after saving the new site.
            // In settings-only mode the skeleton is never built and the ID stays 0.
            settings.NewSiteId = 0;

            // Any exception from the steps below reaches the catch at the end of this method. The
            // catch deletes the site and rethrows. A cancel is not an exception: it just returns,
            // and whatever was already imported stays in place.
            try
            {
                // Load the cssStyleSheets data before proceeding to next steps
                if (settings.ImportCssStylesheets)
                {
                    // Stylesheets are loaded before the site exists because CreateSiteSkeleton
                    // maps the exported default stylesheet IDs through GetCssStyleSheetNewId. The
                    // same proceededCssStyles collection is handed to AddCssStyleSheetsToSite
                    // later, once the site and its root exist.
                    SetCssStyleSheets(settings, proceededCssStyles);
                }

                // Not only settings
                if (!settings.ImportOnlySettings)
                {
                    // Load countries
                    SetCountries(settings);

                    // Create site
                    CreateSiteSkeleton(settings);
                    // SetCountries and CreateSiteSkeleton run just before this step. The skeleton
                    // remaps the exported default country through GetCountryNewId, so countries
                    // must be loaded first. It also sets settings.NewSiteId, which the site-bound
                    // steps after it read.
                    SetSystemTables(settings);

                    // Import roles
                    if (settings.ImportRoles)
                    {
                        // Roles must be imported before users. SetUsersAndRoleRelations remaps
                        // each exported user-role pair through rolesHashTable. When roles are
                        // skipped, every lookup there yields 0 and the relation is not created.
                        SetRoles(settings);
                    }
                }

                // Import users and user-role relations
                if (settings.ImportUsers)
                {
                    // Users are imported even in settings-only mode. Only adding them to the new
                    // site and creating their role relations depend on a real site import.
                    SetUsersAndRoleRelations(settings);
                }

                // Import page templates
                SetPageTemplates(settings);

                // Import document types
                if (settings.ImportDocumentTypes != ImportObjectTypeEnum.Exclude)
                {
                    // Page templates, and later workflows, come before CreateSiteRoot. The root
                    // document remaps its page template, workflow step and stylesheet IDs through
                    // pagetemplatesHashTable, workflowstepsHashTable and cssStylesHashTable.
                    SetDocumentTypes(settings, null);
                }

                // Not only settings
                if (!settings.ImportOnlySettings)
                {
                    // Import workflows
                    SetWorkflows(settings);

                    // Create root
                    CreateSiteRoot(settings);

                    // Add css styles to site skeleton
                    if (settings.ImportCssStylesheets)
                    {
                        // Runs only after CreateSiteRoot, so the new site and its root already
                        // exist when the stylesheets loaded at the start are attached to the site.
                        AddCssStyleSheetsToSite(settings, proceededCssStyles);
                    }

                    // Domain aliases import
                    SetDomainAliases(settings);

                    // Cultures
                    SetCultures(settings);

                    // Email templates
                    SetEmailTemplates(settings);

                    // Settings
                    SetSettingsAndCategories(settings);

                    // Resources
                    SetResources(settings);

                    // Permissions
                    if (settings.ImportPermissions)
                    {
                        // Permissions run before documents and only when the settings ask for
                        // them.
                        SetPermissions(settings);
                    }

                    // Documents
                    if (settings.ImportDocuments)
                    {
                        // Documents follow CreateSiteRoot, which has already filled treeHashTable
                        // and documentsHashTable with the root's new node and document IDs.
                        SetDocuments(settings);
                    }

                    // Translations
                    SetTranslationResourcesAndUICultures(settings);

                    // Relationship names
                    SetRelationshipNames(settings);

                    // Forms
                    SetBizForms(settings);

                    // Newsletters
                    if (settings.ImportNewsletters)
                    {
                        // Newsletter import must stay ahead of the attachment step below.
                        SetNewsletters(settings);
                    }

                    // Attachments must be imported after Newsletters, documents in Newsletter issues are imported as well
                    if (settings.ImportDocuments)
                    {
                        // Gated by the same ImportDocuments flag as SetDocuments, so attachments
                        // are skipped whenever documents are.
                        SetAttachments(settings);
                    }

                    // Tasks
                    SetScheduledTasks(settings);

                    // Forums
                    SetForums(settings);

                    // Staging
                    SetStagingServers(settings);

                    // WebFarm
                    SetWebFarmServers(settings);

                    // Ecommerce
                    if (settings.ImportEcommerce)
                    {
                        // Ecommerce data is the last site-bound step and runs only when the
                        // settings include it.
                        SetEcommerce(settings);
                    }
                }

                // Controls and web parts
                SetInlineControls(settings);
                // Controls, web parts, containers and form controls run whatever the value of
                // ImportOnlySettings, unlike the site-bound block above.
                SetWebParts(settings);
                SetWebPartContainers(settings);
                SetFormUserControls(settings);

                // The site folder and the site App_Code folder are named after NewSiteName, so
                // they are copied only in a real site import. The template and global copies below
                // always run, and each applies its own conditions.
                if (!settings.ImportOnlySettings)
                {
                    // Copy site App_Code folder
                    CopySiteAppCodeFolder(settings);

                    // Copy site folder
                    CopySiteFolder(settings);
                }

                // Copy templates folder
                CopyTemplatesFolder(settings);

                // Copy global App_Code folder
                CopyGlobalAppCodeFolder(settings);

                // Copy global folder
                CopyGlobalFolder(settings);

                // Cancel if required
                if (settings.CancelImport)
                {
                    // Returns before any finish state is logged. Because no exception is raised,
                    // the partly imported site is not deleted.
                    return;
                }

                // The Copy* methods add an entry here when a target folder exists but fails the
                // permission check, and they skip that folder. A non-empty list therefore means
                // the import finished with some folders not copied.
                if (settings.PermissionWarningMessages.Count != 0)
                {
                    // Reports the run as finished with warnings. The text comes from the resource
                    // string selected by the permission check above.
                    settings.LogGlobalImportState(LogStatusEnum.Finish, ResHelper.GetString("siteimport.wzdstepfinish.completedWarnings"));
                }
                else
                {
                    // Reports a clean finish when no folder was skipped for permissions.
                    settings.LogGlobalImportState(LogStatusEnum.Finish, ResHelper.GetString("siteimport.wzdstepfinish.completed"));
                }
            }
            catch (Exception ex)
            {
                // Error -> delete the site
                DeleteSite(settings);

                // Rethrows with the same message and keeps the original exception as the inner
                // exception, after DeleteSite has removed the new site.
                throw new Exception(ex.Message, ex);
            }
        }


        /// <summary>
        /// Imports the templates folder.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void CopyTemplatesFolder(SiteImportSettings settings)
        {
            // Cancel if required
            if (settings.CancelImport)
            {
                return;
            }

            // Skipped only when the package is a web template and this is the first site.
            // Otherwise the copy also needs a non-installation run with overwrites allowed. The
            // source path is built as SourceFilePath + "Data" with no separator, so SourceFilePath
            // must end with one: "C:\pkg\" gives "C:\pkg\Data\Templates\CMSTemplates".
            if (!settings.IsWebTemplate || !settings.SiteIsFirst)
            {
                // Do not import templates folder during installation
                if (!settings.IsPartOfInstallation && settings.OverwriteAllowed)
                {
                    // Copy folder from the Data folder
                    string sourcePath = Path.Combine(Path.Combine(settings.SourceFilePath + DATA_PATH, "Templates"), "CMSTemplates");
                    // Templates go into the shared CMSTemplates folder at the website root, not
                    // into a per-site folder.
                    string targetPath = Path.Combine(settings.WebsitePath, "CMSTemplates");
                    // Permissions are checked only when the target already exists, because a
                    // missing target is created by CopyDirectoryImport. On failure a warning is
                    // recorded with the source, the target and ".export" as format arguments, and
                    // the whole folder is skipped while the import goes on.
                    if (Directory.Exists(targetPath) && !DirectoryHelper.CheckPermissions(targetPath))
                    {
                        settings.PermissionWarningMessages.Add(string.Format(ResHelper.GetString("ImportProvider.PermissionErrorDir"), sourcePath, targetPath, ".export"));

                        return;
                    }
                    // Writes a progress line to the import log before the copy starts.
                    UpdateLog(settings, "Copying 'CMSTemplates' folder", false);
                    // Only *.export files are copied, and each loses its last extension on the
                    // way.
                    CopyDirectoryImport(sourcePath, targetPath, "*.export");
                }
            }
        }


        /// <summary>
        /// Imports the site folder.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void CopySiteFolder(SiteImportSettings settings)
        {
            // Cancel if required
            if (settings.CancelImport)
            {
                return;
            }

            // Same template and first-site condition as CopyTemplatesFolder, but overwriting is
            // not required here, only a non-installation run.
            if (!settings.IsWebTemplate || !settings.SiteIsFirst)
            {
                // During installation the site folder is left untouched.
                if (!settings.IsPartOfInstallation)
                {
                    // Copy folder from the Data folder
                    string sourcePath = Path.Combine(settings.SourceFilePath + DATA_PATH, "SiteFolder");
                    // The site's own files land in a folder named after the new site, so importing
                    // under a different name places them in a different folder.
                    string targetPath = Path.Combine(settings.WebsitePath, settings.NewSiteName);
                    // A target without the needed permissions is reported as a warning and
                    // skipped, not raised as an error.
                    if (Directory.Exists(targetPath) && !DirectoryHelper.CheckPermissions(targetPath))
                    {
                        settings.PermissionWarningMessages.Add(string.Format(ResHelper.GetString("ImportProvider.PermissionErrorDir"), sourcePath, targetPath, ".export"));

                        return;
                    }
                    // Writes a progress line to the import log before the copy starts.
                    UpdateLog(settings, "Copying site folder", false);
                    // Only *.export files are copied, and each loses its last extension on the
                    // way.
                    CopyDirectoryImport(sourcePath, targetPath, "*.export");
                }
            }
        }


        /// <summary>
        /// Imports the App_Code folder for current site.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void CopySiteAppCodeFolder(SiteImportSettings settings)
        {
            // Cancel if required
            if (settings.CancelImport)
            {
                // Unlike the template and site folder copies, this method has no web-template or
                // installation condition. Apart from a cancel, only the caller decides whether it
                // runs.
                return;
            }

            // Copy data from the Data folder
            string sourcePath = Path.Combine(settings.SourceFilePath + DATA_PATH, "AppCodeFiles");
            // Site App_Code files go into a subfolder named after the new site, for example
            // App_Code\MySite for a site named MySite.
            string targetPath = Path.Combine(settings.WebsitePath, "App_Code\\" + settings.NewSiteName);
            // A target without the needed permissions is reported as a warning and skipped, not
            // raised as an error.
            if (Directory.Exists(targetPath) && !DirectoryHelper.CheckPermissions(targetPath))
            {
                settings.PermissionWarningMessages.Add(string.Format(ResHelper.GetString("ImportProvider.PermissionErrorDir"), sourcePath, targetPath, ".export"));

                return;
            }
            // Writes a progress line to the import log before the copy starts.
            UpdateLog(settings, "Copying site App_Code folder", false);
            // Only *.export files are copied, and each loses its last extension on the way.
            CopyDirectoryImport(sourcePath, targetPath, "*.export");
        }


        /// <summary>
        /// Imports the global App_Code folder.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void CopyGlobalAppCodeFolder(SiteImportSettings settings)
        {
            // Cancel if required
            if (settings.CancelImport)
            {
                // Returns before touching the file system once a cancel has been requested.
                return;
            }

            // Copy data from the Data folder
            string sourcePath = Path.Combine(settings.SourceFilePath + DATA_PATH, "GlobalAppCodeFiles");
            // Global code shares one App_Code\Global folder across all sites, so files from the
            // package replace same-named files already there.
            string targetPath = Path.Combine(settings.WebsitePath, "App_Code\\Global");
            // A target without the needed permissions is reported as a warning and skipped, not
            // raised as an error.
            if (Directory.Exists(targetPath) && !DirectoryHelper.CheckPermissions(targetPath))
            {
                settings.PermissionWarningMessages.Add(string.Format(ResHelper.GetString("ImportProvider.PermissionErrorDir"), sourcePath, targetPath, ".export"));

                return;
            }
            // Writes a progress line to the import log before the copy starts.
            UpdateLog(settings, "Copying global App_Code folder", false);
            // Only *.export files are copied, and each loses its last extension on the way.
            CopyDirectoryImport(sourcePath, targetPath, "*.export");
        }


        /// <summary>
        /// Imports the global files folder.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void CopyGlobalFolder(SiteImportSettings settings)
        {
            // Cancel if required
            if (settings.CancelImport)
            {
                // Returns before touching the file system once a cancel has been requested.
                return;
            }

            // Copy data from the Data folder
            string sourcePath = Path.Combine(settings.SourceFilePath + DATA_PATH, "GlobalFiles");
            // Global files from the package's GlobalFiles folder go into CMSGlobalFiles at the
            // website root.
            string targetPath = Path.Combine(settings.WebsitePath, "CMSGlobalFiles");
            // A target without the needed permissions is reported as a warning and skipped, not
            // raised as an error.
            if (Directory.Exists(targetPath) && !DirectoryHelper.CheckPermissions(targetPath))
            {
                settings.PermissionWarningMessages.Add(string.Format(ResHelper.GetString("ImportProvider.PermissionErrorDir"), sourcePath, targetPath, ".export"));

                return;
            }
            // Writes a progress line to the import log before the copy starts.
            UpdateLog(settings, "Copying global folder", false);
            // Only *.export files are copied, and each loses its last extension on the way.
            CopyDirectoryImport(sourcePath, targetPath, "*.export");
        }


        /// <summary>
        /// Imports the form user controls.
        /// </summary>
        private static void CopyFormUserControls(SiteImportSettings settings)
        {
            // Cancel if required
            if (settings.CancelImport)
            {
                // Returns before touching the file system once a cancel has been requested.
                return;
            }

            // Copy data from the Data folder
            string sourcePath = Path.Combine(settings.SourceFilePath + DATA_PATH, "FormUserControls");
            // Form control files go into CMSFormControls at the website root.
            string targetPath = Path.Combine(settings.WebsitePath, "CMSFormControls");
            // Uses the same permission check as the other copy methods: a folder that fails it
            // becomes a warning and is skipped.
            if (Directory.Exists(targetPath) && !DirectoryHelper.CheckPermissions(targetPath))
            {
                settings.PermissionWarningMessages.Add(string.Format(ResHelper.GetString("ImportProvider.PermissionErrorDir"), sourcePath, targetPath, ".export"));

                return;
            }
            // Writes a progress line to the import log before the copy starts.
            UpdateLog(settings, "Copying form controls' folder", false);
            // Only *.export files are copied, and each loses its last extension on the way.
            CopyDirectoryImport(sourcePath, targetPath, "*.export");
        }


        /// <summary>
        /// Copy directory, import.
        /// </summary>
        /// <param name="sourcePath">Source path</param>
        /// <param name="targetPath">Target path</param>
        /// <param name="mask">Filter</param>
        private static void CopyDirectoryImport(string sourcePath, string targetPath, string mask)
        {
            // Directory exists
            if (Directory.Exists(sourcePath))
            {
                // Does nothing when the source folder is missing, so a package without a given
                // folder is not an error. Paths are joined with backslashes, which assumes
                // Windows-style separators.
                DirectoryInfo source = new DirectoryInfo(sourcePath);

                // Directory not exists - copy directory structure
                if (!Directory.Exists(targetPath))
                {
                    // Create new directory
                    DirectoryHelper.CreateDirectory(targetPath);
                    // A newly created target folder gets its timestamps set to now and its
                    // attributes reset to Normal.
                    DirectoryInfo newDir = new DirectoryInfo(targetPath);
                    // Update creation time
                    newDir.CreationTime = DateTime.Now;
                    newDir.LastAccessTime = DateTime.Now;
                    newDir.LastWriteTime = DateTime.Now;
                    // Resetting to Normal clears attributes such as ReadOnly that could otherwise
                    // remain on the folder.
                    newDir.Attributes = FileAttributes.Normal;
                }

                // Get the folders
                foreach (DirectoryInfo dir in source.GetDirectories())
                {
                    // Copy child directories
                    CopyDirectoryImport(sourcePath + "\\" + dir.Name, targetPath + "\\" + dir.Name, mask);
                }

                // Get the files in current directory with mask
                string filename;

                // The recursion above runs for every subfolder whatever the mask. A target folder
                // is therefore created for each source subfolder, even one with no matching files.
                foreach (FileInfo file in source.GetFiles(mask))
                {
                    // Cuts the name at its last dot, so "default.aspx.export" is written as
                    // "default.aspx". Only files matching the mask reach this point, so each name
                    // has a dot to cut at.
                    filename = file.Name.Substring(0, file.Name.LastIndexOf('.'));
                    // Copy current directory files
                    CopyFile(sourcePath + "\\" + file.Name, targetPath + "\\" + filename, true);
                }
            }
        }


        #region "Site methods"

        /// <summary>
        /// Creates the site object.
        /// </summary>
        public static void CreateSiteSkeleton(SiteImportSettings settings)
        {
            // Cancel if required
            if (settings.CancelImport)
            {
                // Returns before InitAction once a cancel has been requested.
                return;
            }

            // Marks the start of this import action. EndAction closes it on success, and
            // ExceptionAction handles the failure path.
            InitAction(settings);

            // Reads the exported site from the "sites" table in siteinfo.xml.export. Only the
            // first row is used.
            SiteInfo newSite = null;
            DataSet ds = GetDataSetFromXml(settings, "siteinfo.xml.export", "sites");
            // A missing data set is fatal here: the else branch throws, and ImportSite then
            // deletes the site.
            if (ds != null)
            {
                UpdateLog(settings, "Creating site skeleton", false);

                try
                {
                    // These two variables are reused for both the default stylesheet and the
                    // editor stylesheet mappings below.
                    int cssStyleSheetId = 0;
                    int newStyleSheetId = 0;

                    // New site info
                    newSite = new SiteInfo(ds.Tables[0].Rows[0]);
                    // The exported ID is cleared so the saved site gets its own ID, which is read
                    // back from newSite after SetSiteInfo.
                    newSite.SiteID = ImportProvider.NO_OBJECT_ID;
                    newSite.DisplayName = settings.NewSiteDisplayName;
                    newSite.SiteName = settings.NewSiteName;
                    // Only null falls back to the exported domain. An empty string is kept as
                    // given. The chosen domain is written back to settings because
                    // SetDomainAliases later reads NewSiteDomain.
                    if (settings.NewSiteDomain == null)
                    {
                        string newSiteDomain = ValidationHelper.GetString(DataHelper.GetDataRowValue(ds.Tables[0].Rows[0], "SiteDomainName"), "");
                        newSite.DomainName = newSiteDomain;
                        settings.NewSiteDomain = newSiteDomain;
                    }
                    else
                    {
                        newSite.DomainName = settings.NewSiteDomain;
                    }
                    // Same rule as the domain: a null description takes the exported value and
                    // stores it back in settings, while an empty one is kept.
                    if (settings.NewSiteDescription == null)
                    {
                        string newSiteDescription = ValidationHelper.GetString(DataHelper.GetDataRowValue(ds.Tables[0].Rows[0], "SiteDescription"), "");
                        newSite.Description = newSiteDescription;
                        settings.NewSiteDescription = newSiteDescription;
                    }
                    else
                    {
                        newSite.Description = settings.NewSiteDescription;
                    }
                    // With no stylesheet chosen (0 or less), the exported default stylesheet ID is
                    // remapped. For example, exported ID 12 becomes the ID its imported copy
                    // received, and that result is also stored as NewSiteCssStyleId.
                    if (settings.NewSiteCssStyleId <= 0)
                    {
                        cssStyleSheetId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(ds.Tables[0].Rows[0], "SiteDefaultStyleSheetId"), 0);
                        newStyleSheetId = GetCssStyleSheetNewId(settings, cssStyleSheetId);
                        newSite.SiteDefaultStylesheetID = newStyleSheetId;

                        settings.NewSiteCssStyleId = newStyleSheetId;

                    }
                    else
                    {
                        newSite.SiteDefaultStylesheetID = settings.NewSiteCssStyleId;
                    }

                    // The editor stylesheet is always remapped from the exported row and has no
                    // override in settings.
                    cssStyleSheetId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(ds.Tables[0].Rows[0], "SiteDefaultEditorStyleSheet"), 0);
                    newStyleSheetId = GetCssStyleSheetNewId(settings, cssStyleSheetId);
                    newSite.SiteDefaultEditorStylesheet = newStyleSheetId;

                    // The exported default country is remapped to its ID on this installation,
                    // using the countries loaded before the skeleton was created.
                    int oldCountryId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(ds.Tables[0].Rows[0], "SiteDefaultCountryID"), 0);
                    int newCountryId = GetCountryNewId(oldCountryId);
                    newSite.SiteDefaultCountryID = newCountryId;

                    // The new site is saved in the Stopped state.
                    newSite.Status = SiteStatusEnum.Stopped;
                    SiteInfoProvider.SetSiteInfo(newSite);

                    // Later steps use this ID to attach aliases, roles and root documents to the
                    // new site.
                    settings.NewSiteId = newSite.SiteID;
                }
                catch (Exception ex)
                {
                    // Runs the failure handling and writes the error log before rethrowing the
                    // original message with the original exception inside.
                    ExceptionAction(settings);
                    UpdateErrorLog(settings, "Creating site skeleton", ex.Message, ex.StackTrace);

                    throw new Exception(ex.Message, ex);
                }
            }
            else
            {
                // Logs the missing site data before throwing. ImportSite's catch then deletes the
                // site.
                UpdateErrorLog(settings, "Data not found", "", "");

                throw new Exception("[ImportProvider.CreateSiteSkeleton]: Data not found.");
            }

            // Closes the action opened by InitAction. It is reached only when no exception was
            // raised and no cancel return happened.
            EndAction(settings);
        }


        /// <summary>
        /// Creates the site tree root.
        /// </summary>
        public static void CreateSiteRoot(SiteImportSettings settings)
        {
            // Cancel if required
            if (settings.CancelImport)
            {
                // Returns before InitAction once a cancel has been requested.
                return;
            }

            // Marks the start of this import action, closed by EndAction at the end of the method.
            InitAction(settings);

            // Load the Root document's data
            DataSet ds = GetDataSetFromXml(settings, "documents.xml.export", "documents");
            // A missing documents data set is fatal and is handled by the else branch below.
            if (ds != null)
            {
                UpdateLog(settings, "Creating site root", false);

                UserInfo adminUser = null;

                // A public (anonymous) current user cannot own the root, so the user named
                // "administrator" is loaded instead. If that user does not exist, the import
                // stops.
                if (((UserInfo)CMSContext.CurrentUser).IsPublic())
                {
                    // Set user information
                    adminUser = UserInfoProvider.GetUserInfo("administrator");
                    if (adminUser == null)
                    {
                        UpdateErrorLog(settings, "Unable to initialize user info for root creation.", "", "");

                        throw new Exception("[ImportProvider.CreateSiteRoot]: Unable to initialize user info for root creation.");
                    }
                }
                else
                {
                    // Any signed-in current user becomes the owner of the tree operations that
                    // create the root.
                    adminUser = CMSContext.CurrentUser;
                }

                // Create the root
                TreeProvider tree = new TreeProvider(adminUser);

                int newDocumentId = 0;
                bool rootCreated = false;
                TreeNode parentNode = null;
                TreeNode node = null;
                string parentDocumentCulture = "";
                string currentDocumentCulture = "";

                // The exported root documents sit in the "CMS.Root" table. When that table is
                // absent, the import stops with the explanation below.
                DataTable documentsTable = ds.Tables["CMS.Root"];
                if (documentsTable == null)
                {
                    throw new Exception("[ImportProvider.CreateSiteRoot]: The site you are trying to import does not contain the root document. (This could be caused by previous unsuccessful deletion of the site.)");
                }
                // Root rows are those at NodeLevel 0, one per culture version. The first row
                // processed creates the root, and each later row with a different culture adds a
                // culture version.
                DataRow[] docRows = documentsTable.Select("NodeLevel=0");
                bool checkFeatureRes;
                foreach (DataRow dataRow in docRows)
                {
                    // Cancel if required
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    try
                    {
                        currentDocumentCulture = dataRow["DocumentCulture"].ToString();

                        // The workflow license is checked for each row. Its negation is passed as
                        // the last argument when remapping the workflow step ID.
                        checkFeatureRes = LicenseHelper.CheckFeature(settings.CurrentUrl, FeatureEnum.Workflow);

                        // Create root
                        if (!rootCreated)
                        {
                            // The first root row creates a real root for the new site. The
                            // exported row is then pointed at the new root's parent and site, so
                            // that the node built from it belongs to the new site.
                            parentNode = tree.CreateSiteRoot(settings.NewSiteName);

                            dataRow["NodeParentID"] = parentNode.NodeParentID;
                            dataRow["NodeSiteID"] = parentNode.NodeSiteID;

                            node = new TreeNode(dataRow, dataRow["ClassName"].ToString(), tree);

                            // Ensure unique nodeguid and documentguid
                            EnsureUniqueGUID(node);

                            // The node keeps the exported column values but takes its identity
                            // from the created root: node ID, ACL, class and document ID. Update
                            // then overwrites that root rather than adding another node.
                            node.SetValue("NodeID", parentNode.NodeID);
                            node.SetValue("NodeACLID", parentNode.GetValue("NodeACLID"));
                            node.SetValue("NodeClassID", parentNode.GetValue("NodeClassID"));
                            node.SetValue("DocumentID", parentNode.GetValue("DocumentID"));
                            node.SetValue("DocumentNodeID", parentNode.NodeID);

                            // Reset the version IDs
                            node.SetValue("DocumentCheckedOutVersionHistoryID", null);
                            // The version history IDs are cleared because they refer to history
                            // records on the source site.
                            node.SetValue("DocumentPublishedVersionHistoryID", null);

                            // Reset the dependent properties
                            SetDependentDocumentProperty(settings, node, dataRow, "DocumentWorkflowStepID", workflowstepsHashTable, !checkFeatureRes);
                            SetDependentDocumentProperty(settings, node, dataRow, "DocumentPageTemplateID", pagetemplatesHashTable, false);
                            SetDependentDocumentProperty(settings, node, dataRow, "DocumentStylesheetID", cssStylesHashTable, !settings.ImportCssStylesheets);
                            SetDependentDocumentUserProperty(settings, node, dataRow, "DocumentCheckedOutByUserID");
                            SetDependentDocumentUserProperty(settings, node, dataRow, "DocumentCreatedByUserID");
                            SetDependentDocumentUserProperty(settings, node, dataRow, "DocumentModifiedByUserID");

                            // Saves the exported values onto the created root. From here on,
                            // parentNode is this saved root, and later culture rows build on it.
                            node.Update();
                            parentNode = node;

                            newDocumentId = node.DocumentID;
                            parentDocumentCulture = node.DocumentCulture;
                            // Records the mapping from the exported root node ID to the new node
                            // ID, for example exported 1 to whatever ID CreateSiteRoot assigned.
                            // Document import uses it later to find the new parent.
                            treeHashTable[Convert.ToInt32(dataRow["NodeID"])] = node.NodeID;
                            rootCreated = true;
                        }
                        else
                        {
                            // Create other cultures
                            if (parentDocumentCulture != currentDocumentCulture)
                            {
                                // A different-culture row is detached from any parent and bound to
                                // the new site. CopyNodeData then combines it with the root held
                                // in parentNode, and parentNode has its version IDs and dependent
                                // properties reset before being inserted as the new culture
                                // version.
                                dataRow["NodeParentID"] = ImportProvider.NO_OBJECT_ID;
                                dataRow["NodeSiteID"] = settings.NewSiteId;
                                node = new TreeNode(dataRow, dataRow["ClassName"].ToString());

                                DocumentHelper.CopyNodeData(node, parentNode, false, true, true, true, true);

                                // Ensure unique nodeguid and documentguid
                                EnsureUniqueGUID(node);

                                // Reset the version IDs
                                parentNode.SetValue("DocumentCheckedOutVersionHistoryID", null);
                                // The version history IDs are cleared on parentNode because they
                                // refer to history records on the source site.
                                parentNode.SetValue("DocumentPublishedVersionHistoryID", null);

                                // Reset the dependent properties
                                SetDependentDocumentProperty(settings, parentNode, dataRow, "DocumentWorkflowStepID", workflowstepsHashTable, !checkFeatureRes);
                                SetDependentDocumentProperty(settings, parentNode, dataRow, "DocumentPageTemplateID", pagetemplatesHashTable, false);
                                SetDependentDocumentProperty(settings, parentNode, dataRow, "DocumentStylesheetID", cssStylesHashTable, false);
                                SetDependentDocumentUserProperty(settings, parentNode, dataRow, "DocumentCheckedOutByUserID");
                                SetDependentDocumentUserProperty(settings, parentNode, dataRow, "DocumentCreatedByUserID");
                                SetDependentDocumentUserProperty(settings, parentNode, dataRow, "DocumentModifiedByUserID");

                                // Inserts parentNode as another culture version of the same root
                                // node.
                                parentNode.InsertAsNewCultureVersion();

                                // Rows whose culture equals the first root's culture create
                                // nothing. Their exported DocumentID is still mapped to the latest
                                // newDocumentId in the line that follows.
                                newDocumentId = parentNode.DocumentID;
                            }
                        }
                        // Store the new documentid, its reference will be used later for updating of LinkedDocuments
                        documentsHashTable[Convert.ToInt32(dataRow["DocumentID"])] = newDocumentId;
                    }
                    catch (Exception ex)
                    {
                        // Any failure for a root row ends the whole import. The error is logged
                        // and rethrown.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Creating site root", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }
            else
            {
                // A missing documents file is treated the same way as missing site data: it is
                // logged and the import stops.
                UpdateErrorLog(settings, "Data not found", "", "");

                throw new Exception("[ImportProvider.CreateSiteRoot]: Data not found.");
            }

            // Closes the action opened by InitAction. It is reached only when no exception was
            // raised and no cancel return happened.
            EndAction(settings);
        }


        /// <summary>
        /// Sets the site domain aliases.
        /// </summary>
        public static void SetDomainAliases(SiteImportSettings settings)
        {
            // Cancel if required
            if (settings.CancelImport)
            {
                // Returns before InitAction once a cancel has been requested.
                return;
            }

            InitAction(settings);

            try
            {
                // Unlike the skeleton step, a missing "domainaliases" table is not an error. The
                // alias loop is skipped and the localhost check still runs.
                DataSet ds = GetDataSetFromXml(settings, "siteinfo.xml.export", "domainaliases");
                if (ds != null)
                {
                    UpdateLog(settings, "Importing domain aliases", false);
                    // Create a new domain alias for each imported
                    string domain;
                    string culture;

                    foreach (DataRow dataRow in ds.Tables[0].Rows)
                    {
                        // Cancel if required
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        domain = dataRow["SiteDomainAliasName"].ToString();
                        // An alias that already exists for the new site is skipped, so running the
                        // step twice adds no duplicates.
                        if (!SiteInfoProvider.DomainAliasExists(domain, settings.NewSiteId))
                        {
                            // An empty default visitor culture is used when the row has no value.
                            culture = DataHelper.GetDataRowValue(dataRow, "DefaultVisitorCulture") == null ? "" : DataHelper.GetDataRowValue(dataRow, "DefaultVisitorCulture").ToString();
                            // Aliases are added by site name, not by ID.
                            SiteInfoProvider.AddDomainAlias(settings.NewSiteName, domain, culture);
                        }
                    }
                }

                // Add also domain alias for 'localhost', if result does not already exist, so that it can be used in VS IDE (if imported site is on local server)
                if (settings.NewSiteDomain.Contains(":"))
                {
                    try
                    {
                        if (!SiteInfoProvider.DomainAliasExists("localhost", settings.NewSiteId))
                        {
                            SiteInfoProvider.AddDomainAlias(settings.NewSiteName, "localhost", "");
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the alias loop ends the import. The error is logged and rethrown.
                ExceptionAction(settings);
                UpdateErrorLog(settings, "Importing domain aliases", ex.Message, ex.StackTrace);

                throw new Exception(ex.Message, ex);
            }

            // Closes the action opened by InitAction. It is reached only when no exception was
            // raised and no cancel return happened.
            EndAction(settings);
        }


        /// <summary>
        /// Sets the site roles.
        /// </summary>
        public static void SetRoles(SiteImportSettings settings)
        {
            // Cancel if required
            if (settings.CancelImport)
            {
                // Returns before InitAction once a cancel has been requested.
                return;
            }

            // Marks the start of this import action, closed by EndAction at the end of the method.
            InitAction(settings);

            // A missing roles data set is not an error: the loop is skipped and rolesHashTable
            // stays empty.
            DataSet ds = GetDataSetFromXml(settings, "roles.xml.export", "roles");
            if (ds != null)
            {
                UpdateLog(settings, "Importing roles", false);

                string roleName;
                bool imported;
                int newRoleID;
                RoleInfo role;

                foreach (DataRow dataRow in ds.Tables[0].Rows)
                {
                    // Cancel if required
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Role names are lowercased before they are compared with SelectedRoles, so
                    // that array must hold lowercase names to match.
                    roleName = dataRow["RoleName"].ToString().ToLower();
                    try
                    {
                        imported = (settings.SelectedRoles != null) && (Array.IndexOf(settings.SelectedRoles, roleName) != -1);
                        // An unselected role keeps ID 0 and is still recorded in rolesHashTable.
                        // The relation import then skips every user-role pair that points to it.
                        newRoleID = 0;

                        // Create the role if selected
                        if (settings.IsWebTemplate || imported || settings.OverwriteAll)
                        {
                            // A role is created when the package is a web template, the role is
                            // selected, or OverwriteAll is set. It always goes in as a new role
                            // bound to the new site.
                            role = new RoleInfo(dataRow);
                            role.RoleID = ImportProvider.NO_OBJECT_ID;
                            role.SiteID = settings.NewSiteId;
                            RoleInfoProvider.SetRoleInfo(role);
                            // Set new role ID
                            newRoleID = role.RoleID;
                        }

                        // Remember the IDs
                        rolesHashTable[Convert.ToInt32(dataRow["RoleID"])] = newRoleID;
                    }
                    catch (Exception ex)
                    {
                        ExceptionAction(settings);
                        // The role name is included in the error log so the failing row can be
                        // identified.
                        UpdateErrorLog(settings, "Importing role '" + roleName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Closes the action opened by InitAction. It is reached only when no exception was
            // raised and no cancel return happened.
            EndAction(settings);
        }


        /// <summary>
        /// Sets the users and their relation with roles.
        /// </summary>
        public static void SetUsersAndRoleRelations(SiteImportSettings settings)
        {
            // Cancel if required
            if (settings.CancelImport)
            {
                // Returns before InitAction once a cancel has been requested.
                return;
            }

            // Marks the start of this import action, closed by EndAction at the end of the method.
            InitAction(settings);

            // Users come from users.xml.export, and their role relations come later from
            // roles.xml.export.
            DataSet ds = GetDataSetFromXml(settings, "users.xml.export", "users");
            int newUserId;
            string userName;
            bool imported;
            UserInfo selectedUser;
            UserInfo userInfo;
            if (ds != null)
            {
                UpdateLog(settings, "Importing users", false);

                foreach (DataRow dataRow in ds.Tables[0].Rows)
                {
                    // Cancel if required
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // User names are lowercased before they are compared with SelectedUsers, so
                    // that array must hold lowercase names to match.
                    userName = dataRow["UserName"].ToString().ToLower();
                    try
                    {
                        newUserId = 0;
                        imported = (settings.SelectedUsers != null) && (Array.IndexOf(settings.SelectedUsers, userName) != -1);

                        // Get the existing user
                        selectedUser = UserInfoProvider.GetUserInfo(userName);
                        // An existing user with the same name is mapped by its current ID even
                        // when not selected, so relations and site membership can still attach to
                        // it.
                        if (selectedUser != null)
                        {
                            // Ensure existing user id
                            newUserId = selectedUser.UserID;
                        }

                        if (settings.IsWebTemplate || imported || settings.OverwriteAll)
                        {
                            // Overwrite the existing user
                            if (selectedUser != null)
                            {
                                // An existing user is replaced with the exported data only when
                                // OverwriteAllowed is set. Otherwise it stays unchanged but
                                // remains mapped.
                                if (settings.OverwriteAllowed)
                                {
                                    // Update the user
                                    userInfo = new UserInfo(dataRow, (DataTable)null, (DataTable)null);
                                    userInfo.UserID = selectedUser.UserID;

                                    UserInfoProvider.SetUserInfo(userInfo);
                                }
                            }
                            else
                            {
                                // Add user
                                userInfo = new UserInfo(dataRow, (DataTable)null, (DataTable)null);
                                // A new user is saved with its exported ID cleared. The ID the
                                // saved user receives becomes its mapping.
                                userInfo.UserID = ImportProvider.NO_OBJECT_ID;
                                UserInfoProvider.SetUserInfo(userInfo);
                                // Set new user id
                                newUserId = userInfo.UserID;
                            }
                        }

                        // Site membership is granted only in a real site import, and only to users
                        // that resolved to an ID, whether existing or newly created.
                        if (!settings.ImportOnlySettings)
                        {
                            // Add imported user to newly created site (only if site is really being imported and it's not just a massive user import)
                            if (newUserId != ImportProvider.NO_OBJECT_ID)
                            {
                                // The user is added to the site by name, not by ID.
                                UserInfoProvider.AddUserToSite(userName, settings.NewSiteName);
                            }
                        }

                        // Remember the IDs
                        usersHashTable[Convert.ToInt32(dataRow["UserID"])] = newUserId;
                    }
                    catch (Exception ex)
                    {
                        ExceptionAction(settings);
                        // The user name is included in the error log so the failing row can be
                        // identified.
                        UpdateErrorLog(settings, "Importing user '" + userName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Relations need the new site, so settings-only runs skip them.
            if (!settings.ImportOnlySettings)
            {
                // These four variables hold the exported user and role IDs and their remapped
                // values for each relation row.
                int userInRoleId;
                int roleInUserId;
                int newUserInRoleId = 0;
                int newRoleInUserId = 0;

                // Import user-role relations
                ds = GetDataSetFromXml(settings, "roles.xml.export", "relationships");
                // A missing relationships table is not an error; no relations are created.
                if (ds != null)
                {
                    UpdateLog(settings, "Importing user-role relations", false);

                    foreach (DataRow dataRow in ds.Tables[0].Rows)
                    {
                        // Cancel if required
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        // The exported IDs are remapped through the tables filled by SetRoles and
                        // the user loop above. A missing key gives null, which Convert.ToInt32
                        // turns into 0. For example, exported user 5 mapped to 42 with unselected
                        // role 3 gives (42, 0), and that relation is skipped.
                        userInRoleId = Convert.ToInt32(dataRow["UserID"]);
                        roleInUserId = Convert.ToInt32(dataRow["RoleID"]);

                        // Get the new ids
                        newUserInRoleId = Convert.ToInt32(usersHashTable[userInRoleId]);
                        // The role side uses rolesHashTable, filled by SetRoles, which ImportSite
                        // runs before this method.
                        newRoleInUserId = Convert.ToInt32(rolesHashTable[roleInUserId]);

                        // Only pairs where both sides resolved to an ID are added.
                        if ((newUserInRoleId != ImportProvider.NO_OBJECT_ID) && (newRoleInUserId != ImportProvider.NO_OBJECT_ID))
                        {
                            // Get the user name
                            string user = UserInfoProvider.GetUserNameById(newUserInRoleId);
                            // The role is looked up by its new ID to get the name that
                            // AddUserToRole needs.
                            string role = RoleInfoProvider.GetRoleInfo(newRoleInUserId).RoleName;
                            try
                            {
                                // The relation is added by user name, role name and new site name.
                                UserInfoProvider.AddUserToRole(user, role, settings.NewSiteName);
                            }
                            catch (Exception ex)
                            {
                                ExceptionAction(settings);
                                // The user and role names are both included in the error log so
                                // the failing relation can be identified.
                                UpdateErrorLog(settings, "Importing relation '" + user + "' to '" + role + "'", ex.Message, ex.StackTrace);

                                throw new Exception(ex.Message, ex);
                            }
                        }
                    }
                }
            }

            // Closes the action opened by InitAction. It is reached only when no exception was
            // raised and no cancel return happened.
            EndAction(settings);
        }
        #endregion
    #endregion
    }
}
