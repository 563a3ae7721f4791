/*
 * Reads export packages and turns their XML into data for the site import, and supplies the shared
 * helpers the import steps use. A package is a folder or a .zip file in the import folder.
 * GetDataSetFromXml creates the temporary files on first use and returns one tagged section of a
 * Data XML file as a DataSet. As objects are imported, static hashtables map IDs from the source
 * site to the IDs of the new records, and lookup helpers such as GetCountryNewId translate foreign
 * keys through them, throwing when a required dependency has no mapping. InitAction switches the
 * thread to en-us culture, EndAction or ExceptionAction restores the saved culture, and
 * UpdateErrorLog appends failures to the import's event log record.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Threading;
using System.Globalization;
using System.Diagnostics;
using System.Web;
using System.Web.UI;

using StreamWriter = System.IO.StreamWriter;

using CMS.CMSHelper;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.TreeEngine;
using CMS.DocumentEngine;
using CMS.WorkflowEngine;
using CMS.LicenseProvider;
using CMS.SettingsProvider;
using CMS.PortalEngine;
using CMS.SiteProvider;
using CMS.FormEngine;
using DirectoryHelper = CMS.IO.DirectoryHelper;
using CMS.EventLog;
using CMS.Scheduler;
using CMS.EmailEngine;
using CMS.Forums;
using CMS.ResourceManager;
using CMS.Staging;
using CMS.Synchronization;
using CMS.WebFarmSync;
using CMS.Ecommerce;
using CMS.CMSEcommerce;


namespace CMS.ImportExport
{
    /// <summary>
    /// Import provider - base class for import operations
    /// </summary>
    public static partial class ImportProvider
    {

        #region "Hash tables - variables"

        /// <summary>
        /// These tables hold old-to-new ID mappings for dependent objects, keyed by the ID in the
        /// source package. The lookup helpers below read them, and a missing key converts to 0,
        /// which they treat as not imported. The tables are static, so every import running in the
        /// process shares them until ClearHashTables empties them.
        /// </summary>
        private static Hashtable rolesHashTable = new Hashtable();
        private static Hashtable usersHashTable = new Hashtable();
        private static Hashtable documenttypeHashTable = new Hashtable();
        private static Hashtable resourcesHashTable = new Hashtable();
        private static Hashtable treeHashTable = new Hashtable();
        private static Hashtable settingsCategoryHashTable = new Hashtable();
        private static Hashtable permissionsHashTable = new Hashtable();
        private static Hashtable aclsHashTable = new Hashtable();
        private static Hashtable layoutsHashTable = new Hashtable();
        private static Hashtable workflowsHashTable = new Hashtable();
        private static Hashtable pageTemplatesCategoriesHashTable = new Hashtable();
        private static Hashtable workflowstepsHashTable = new Hashtable();
        private static Hashtable documentsHashTable = new Hashtable();
        private static Hashtable versionHistoriesHashTable = new Hashtable();
        private static Hashtable pagetemplatesHashTable = new Hashtable();
        private static Hashtable webPartHashTable = new Hashtable();
        private static Hashtable formUserControlHashTable = new Hashtable();
        private static Hashtable webPartCategoriesHashTable = new Hashtable();
        private static Hashtable uiCulturesHashTable = new Hashtable();
        private static Hashtable cssStylesHashTable = new Hashtable();
        private static Hashtable relationshipNamesHashTable = new Hashtable();
        private static Hashtable countryHashTable = new Hashtable();
        private static Hashtable stateHashTable = new Hashtable();
        private static Hashtable sysTablesHashTable = new Hashtable();
        private static Hashtable comManufacturersHashTable = new Hashtable();
        private static Hashtable comCustomersHashTable = new Hashtable();
        private static Hashtable comSuppliersHashTable = new Hashtable();
        private static Hashtable comTaxClassHashTable = new Hashtable();
        private static Hashtable comDiscountCouponsHashTable = new Hashtable();
        private static Hashtable comInternalStatusesHashTable = new Hashtable();
        private static Hashtable comPublicStatusesHashTable = new Hashtable();
        private static Hashtable comDepartmentsHashTable = new Hashtable();
        private static Hashtable comCurrenciesHashTable = new Hashtable();
        private static Hashtable comOrderStatusesHashTable = new Hashtable();
        private static Hashtable comOrdersHashTable = new Hashtable();
        private static Hashtable comExTablesHashTable = new Hashtable();
        private static Hashtable comShippingOptionsHashTable = new Hashtable();
        private static Hashtable comPaymentOptionsHashTable = new Hashtable();
        private static Hashtable comAddressesHashTable = new Hashtable();
        private static Hashtable comStatusesHashTable = new Hashtable();
        private static Hashtable comSKUsHashTable = new Hashtable();
        private static Hashtable comShoppingCartsHashTable = new Hashtable();

        // keeps guids of documents
        private static Hashtable nodeGuidsHashTable = new Hashtable();

        private static Hashtable attachmentHistoriesHashTable = new Hashtable();

        private static ArrayList proceededCssStyles = new ArrayList();

        #endregion

        #region "Private methods - update error log"

        /// <summary>
        /// Logs the error to import log.
        /// </summary>
        /// <param name="settings">Import settings</param>
        /// <param name="description">Description of the error situation</param>
        /// <param name="exception">Exception that caused the problem</param>
        /// <param name="stackTrace">Stack trace of the exception</param>
        private static void UpdateErrorLog(SiteImportSettings settings, string description, string exception, string stackTrace)
        {
            // Replace newlines in stack trace
            stackTrace = stackTrace.Replace("\r\n", "<br />");

            // A non-zero EventLogId points at the event log record kept for this import, and the
            // error is appended to that record.
            if (settings.EventLogId != 0)
            {
                GeneralConnection conn = ConnectionHelper.GetConnection();
                DataClass dc = new DataClass("CMS.EventLog", settings.EventLogId, conn);

                // If the event log Object doesn't exist
                if (dc.IsEmpty())
                {
                    // When no record with that ID exists, CreateLog makes a new one and the error
                    // is appended to it instead.
                    dc = CreateLog(settings, "Site creation and import", "SITECREATION", "Import restored");
                }

                string oldDesc = Convert.ToString(dc.GetValue("EventDescription"));
                dc.SetValue("EventType", "E");

                // The error text is added after the existing description rather than replacing it,
                // so earlier entries in the same record stay visible. The line breaks are HTML,
                // which matches the stack trace conversion above.
                string errDesc = "<br/><br/>ERROR: " + description + "<br/>Exception: " + exception + "<br/>Stack trace: " + stackTrace + "<br/>";
                string newDesc = oldDesc + errDesc;

                dc.SetValue("EventDescription", newDesc);
                dc.Update();

                // The same text is also written to both the global and the partial import state
                // logs.
                settings.LogGlobalImportState(LogStatusEnum.Error, errDesc);
                settings.LogPartialImportState(LogStatusEnum.Error, errDesc);
            }
            else
            {
                // Without a record ID, a fixed message is logged under the current user, and the
                // passed description, exception and stack trace are not included.
                EventLogProvider logProvider = new EventLogProvider();
                logProvider.LogEvent("E", DateTime.Now, "Site creation and import", "SITEERROR", CMSContext.CurrentUser.UserID, CMSContext.CurrentUser.UserName, 0, "", "", "Logging site creation and import process unexpectly stopped", 0, "");
            }
        }

        #endregion


        #region "Private work with file methods"

        /// <summary>
        /// Gets the array of files and directories in the import folder.
        /// </summary>
        public static object[] GetImportFiles()
        {
            // Outside a web request there is no Server.MapPath, so the method returns null. It
            // also returns null when the import folder does not exist.
            if (HttpContext.Current != null)
            {
                string importPath = HttpContext.Current.Server.MapPath(IMPORT_RELATIVE_PATH);
                if (Directory.Exists(importPath))
                {
                    ArrayList array = new ArrayList();

                    // Get directories in import folder
                    string[] directories = Directory.GetDirectories(importPath);

                    string temp;
                    for (int i = 0; i < directories.Length; i++)
                    {
                        // Only the last path segment is kept, so a full path whose last segment is
                        // MySite yields MySite.
                        temp = directories[i].Substring(directories[i].LastIndexOf(Path.DirectorySeparatorChar) + 1);

                        // Skip temporary directory
                        if (temp != TMP_PATH)
                        {
                            array.Add(temp);
                        }
                    }

                    // Get zip files in import folder
                    string[] files = Directory.GetFiles(importPath, "*.zip");

                    // Zip archives are added after the directories, reduced the same way to bare
                    // file names. Other file types are not listed.
                    for (int i = 0; i < files.Length; i++)
                    {
                        array.Add(files[i].Substring(files[i].LastIndexOf(Path.DirectorySeparatorChar) + 1));
                    }

                    return array.ToArray();
                }
            }

            return null;
        }

        #endregion


        #region "Import process private methods"

        /// <summary>
        /// Gets the dataset from xml file.
        /// </summary>
        /// <param name="settings">Import settings</param>
        /// <param name="fileName">XML filename</param>
        /// <param name="tagName">Desired XML tag</param>
        public static DataSet GetDataSetFromXml(SiteImportSettings settings, String fileName, String tagName)
        {
            // If temporary folder is not set, create it
            if (!settings.TempFilesCreated)
            {
                // Creation is skipped once TempFilesCreated is true, so only the first read
                // creates the files.
                CreateTemporaryFiles(settings);
            }

            string file = settings.SourceFilePath + "Data\\" + fileName;

            DataSet ds = new DataSet();
            MemoryStream m = new MemoryStream();

            // Read the xml file
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, the loader does not fetch external DTDs or entities referenced by
            // the file.
            xmlDoc.XmlResolver = null;

            // Any load failure, including a missing file or malformed XML, comes back as null
            // rather than an exception, so callers must handle null.
            try
            {
                // Load XML file
                xmlDoc.Load(file);
            }
            catch
            {
                return null;
            }

            // Create the XML Writer
            XmlWriter xw = XmlWriter.Create(m);

            // Get the version of XML file
            if (settings.Version == null && xmlDoc.DocumentElement.HasAttribute("version"))
            {
                // The version is taken from the root element of the first file that carries the
                // attribute and is kept in settings. Later files do not overwrite it.
                settings.Version = xmlDoc.DocumentElement.Attributes["version"].Value;
            }

            // Content of the desired node
            XmlNode node = xmlDoc.ChildNodes[0].SelectSingleNode("//" + tagName);
            // SelectSingleNode with // returns the first element of that name anywhere in the
            // document, so for names that repeat in Tags the first match in document order wins.
            // An absent element or one without children gives null.
            if ((node != null) && node.HasChildNodes)
            {
                // Only the element's children are written, not the element itself.
                node.WriteContentTo(xw);

                xw.Flush();
                xw.Close();
                m.Flush();

                // The stream must be rewound after writing, otherwise ReadXml would start at the
                // end and read nothing.
                m.Seek(0, SeekOrigin.Begin);

                // Read the data from the stream
                ds.ReadXml(m);
                m.Close();

                return ds;
            }

            return null;
        }


        /// <summary>
        /// Deletes the site using the delete method and delete of the directory.
        /// </summary>
        public static void DeleteSite(SiteImportSettings settings)
        {
            // Nothing is removed unless the import recorded a new site ID. The site tree and its
            // attachments are deleted before the site record.
            if (settings.NewSiteId != 0)
            {
                TreeProvider tp = null;

                // Delete site tree including attachments
                DocumentHelper.DeleteSiteTree(settings.NewSiteName, tp);

                // Delete site
                SiteInfoProvider.DeleteSite(settings.NewSiteName);
            }
        }


        /// <summary>
        /// Clears the hash tables used for dependent objects.
        /// </summary>
        public static void ClearHashTables()
        {
            // Call this between imports, because otherwise these static mappings would let a later
            // import resolve IDs against records created by an earlier one.
            rolesHashTable.Clear();
            usersHashTable.Clear();
            documenttypeHashTable.Clear();
            resourcesHashTable.Clear();
            treeHashTable.Clear();
            settingsCategoryHashTable.Clear();
            permissionsHashTable.Clear();
            aclsHashTable.Clear();
            layoutsHashTable.Clear();
            workflowsHashTable.Clear();
            pageTemplatesCategoriesHashTable.Clear();
            workflowstepsHashTable.Clear();
            documentsHashTable.Clear();
            versionHistoriesHashTable.Clear();
            pagetemplatesHashTable.Clear();
            webPartCategoriesHashTable.Clear();
            uiCulturesHashTable.Clear();
            cssStylesHashTable.Clear();
            webPartHashTable.Clear();
            formUserControlHashTable.Clear();
            relationshipNamesHashTable.Clear();

            proceededCssStyles.Clear();

            countryHashTable.Clear();
            stateHashTable.Clear();
            sysTablesHashTable.Clear();
            comAddressesHashTable.Clear();
            comCurrenciesHashTable.Clear();
            comCustomersHashTable.Clear();
            comDepartmentsHashTable.Clear();
            comDiscountCouponsHashTable.Clear();
            comExTablesHashTable.Clear();
            comInternalStatusesHashTable.Clear();
            comManufacturersHashTable.Clear();
            comOrdersHashTable.Clear();
            comOrderStatusesHashTable.Clear();
            comPaymentOptionsHashTable.Clear();
            comPublicStatusesHashTable.Clear();
            comShippingOptionsHashTable.Clear();
            comSKUsHashTable.Clear();
            comStatusesHashTable.Clear();
            comSuppliersHashTable.Clear();
            comTaxClassHashTable.Clear();
            comShoppingCartsHashTable.Clear();
        }


        /// <summary>
        /// Gets the new css stylesheet id from hashtable.
        /// </summary>
        /// <param name="settings">Import settings</param>
        /// <param name="oldId">Old id</param>
        private static int GetCssStyleSheetNewId(SiteImportSettings settings, int oldId)
        {
            // An old ID of zero means no stylesheet and maps to 0. An unmapped ID throws only when
            // stylesheets are part of this import. Otherwise it maps to 0: for example, old ID 12
            // with no entry gives 0 when ImportCssStylesheets is false.
            if (oldId != 0)
            {
                int cssId = Convert.ToInt32(cssStylesHashTable[oldId]);
                if (cssId != 0)
                {
                    return cssId;
                }
                else
                {
                    if (settings.ImportCssStylesheets)
                    {
                        throw new Exception(ResHelper.GetString("ImportProvider.DependentObjectNotImported"));
                    }
                }
            }

            return 0;
        }


        /// <summary>
        /// Gets the new country ID from the hashtable.
        /// </summary>
        /// <param name="oldId">Old country id</param>
        private static int GetCountryNewId(int oldId)
        {
            // Unlike the stylesheet lookup, an unmapped non-zero country ID always throws, so
            // countries have to be mapped before anything that refers to them is resolved.
            if (oldId != 0)
            {
                int newId = Convert.ToInt32(countryHashTable[oldId]);
                if (newId != 0)
                {
                    return newId;
                }
                else
                {
                    throw new Exception(ResHelper.GetString("ImportProvider.DependentObjectNotImported"));
                }
            }

            return 0;
        }

        /// <summary>
        /// Gets the new currency ID from the hashtable.
        /// </summary>
        /// <param name="oldId">Old currency id</param>
        private static int GetCurrencyNewId(int oldId)
        {
            // Currencies follow the same rule as countries: 0 passes through, a mapped ID is
            // translated, and an unmapped one throws.
            if (oldId != 0)
            {
                int newId = Convert.ToInt32(comCurrenciesHashTable[oldId]);
                if (newId != 0)
                {
                    return newId;
                }
                else
                {
                    throw new Exception(ResHelper.GetString("ImportProvider.DependentObjectNotImported"));
                }
            }

            return 0;
        }


        /// <summary>
        /// Synchronous import provider for creating site without settings.
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="siteDisplayName">Site display name</param>
        /// <param name="siteDomain">Site domain</param>
        /// <param name="fullSourcePath">Source path</param>
        /// <param name="websitePath">New site path (e.g. D:\Websites\CMS\)</param>
        public static void ImportSite(string siteName, string siteDisplayName, string siteDomain, string fullSourcePath, string websitePath)
        {
            // Runs the whole import synchronously on the calling thread with OverwriteAll set,
            // then deletes the temporary files.
            SiteImportSettings settings = new SiteImportSettings();

            settings.NewSiteName = siteName;
            settings.NewSiteDisplayName = siteDisplayName;
            settings.NewSiteDomain = siteDomain;
            settings.SourceFilePath = fullSourcePath;
            settings.WebsitePath = websitePath;
            settings.OverwriteAll = true;

            ImportSite(settings);

            DeleteTemporaryFiles(settings, false);
        }

        #endregion


        #region "Protected import methods"

        /// <summary>
        /// Inits the TreeProvider for the import.
        /// </summary>
        /// <param name="settings">Import settings</param>
        private static TreeProvider InitTreeProvider(SiteImportSettings settings)
        {
            // Documents are created under a real user. An anonymous caller is replaced by the user
            // named administrator, and if that account is missing the error is logged and the
            // method throws.
            UserInfo ui = null;
            if (CMSContext.CurrentUser.IsPublic())
            {
                ui = UserInfoProvider.GetUserInfo("administrator");
                if (ui == null)
                {
                    UpdateErrorLog(settings, "Unable to initialize user info for documents creation.", "", "");
                    throw new Exception("[ImportProvider.SetDocuments]: Unable to initialize user info for documents creation.");
                }
            }
            else
            {
                ui = CMSContext.CurrentUser;
            }

            return new TreeProvider(ui);
        }


        #region "Ecommerce"

        /// <summary>
        /// Imports the ecommerce.
        /// </summary>
        /// <param name="settings">Import settings</param>
        private static void SetEcommerce(SiteImportSettings settings)
        {
            // E-commerce data is skipped entirely when the license for the current URL lacks the
            // feature. Lookups such as GetCurrencyNewId throw for an unmapped non-zero ID, so any
            // step that reads another step's mappings must stay after it in this sequence.
            if (LicenseHelper.CheckFeature(settings.CurrentUrl, FeatureEnum.Ecommerce))
            {
                SetCOMManufacturers(settings);
                SetCOMSuppliers(settings);
                SetCOMTaxClasses(settings);
                SetCOMDiscountCoupons(settings);
                SetCOMStatuses(settings);
                SetCOMDepartments(settings);
                SetCOMExchnageTables(settings);
                SetCOMCurrencies(settings);
                SetCOMOptions(settings);
                SetCOMCustomers(settings);
                SetCOMAddresses(settings);
                SetCOMOrderStatuses(settings);
                SetCOMOrders(settings);
                SetCOMSKUs(settings);
                SetCOMOrderItems(settings);
            }
        }

        #endregion


        /// <summary>
        /// Protected function which adds the file from given source path to target path.
        /// </summary>
        /// <param name="source">Source</param>
        /// <param name="target">Target</param>
        /// <param name="overwrite">Overwrite</param>
        private static void CopyFile(string source, string target, bool overwrite)
        {
            // A missing source file or target directory is ignored and the method returns without
            // copying. Other I/O errors, such as an existing target when overwrite is false,
            // propagate.
            try
            {
                File.Copy(source, target, overwrite);
                // The copy gets current timestamps and normal, writable attributes, so a read-only
                // source does not produce a read-only target.
                System.IO.FileInfo file = new System.IO.FileInfo(target);
                
                // Set time of creation, access and write to current time 
                file.CreationTime = DateTime.Now;
                file.LastAccessTime = DateTime.Now;
                file.LastWriteTime = DateTime.Now;

                // Set extended attributes of the file
                file.IsReadOnly = false;
                file.Attributes = FileAttributes.Normal;
                File.SetAttributes(target, FileAttributes.Normal);
            }
            catch (FileNotFoundException )
            {               
            }
            catch (DirectoryNotFoundException)
            { 
            }
        }

        #endregion


        #region "Another methods"

        /// <summary>
        /// Action which is performed after exception of main import/export function
        /// </summary>
        private static void ExceptionAction(SiteImportSettings settings)
        {
            // Restores the cultures saved by InitAction, and does nothing unless both were stored.
            if ((settings.OldCulture != null) && (settings.OldUICulture != null))
            {
                Thread.CurrentThread.CurrentCulture = settings.OldCulture;
                Thread.CurrentThread.CurrentUICulture = settings.OldUICulture;
            }
        }


        /// <summary>
        /// Action which is performed at the beginng of the main load/export function
        /// </summary>
        private static void InitAction(SiteImportSettings settings)
        {
            // Try to restore culture even after exception
            if (settings.OldCulture == null)
            {
                // Only the first call saves the caller's cultures. Calling InitAction again before
                // EndAction therefore keeps the original values instead of saving en-us over them.
                settings.OldCulture = Thread.CurrentThread.CurrentCulture;
            }
            if (settings.OldUICulture == null)
            {
                settings.OldUICulture = Thread.CurrentThread.CurrentUICulture;
            }

            // Forcing en-us makes culture-sensitive parsing and formatting during the import
            // independent of the caller's culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-us");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-us");
        }


        /// <summary>
        /// Action which is performed at the end of the main load/export function
        /// </summary>
        private static void EndAction(SiteImportSettings settings)
        {
            // Performs the same restore as ExceptionAction. The saved values stay in settings
            // afterwards.
            if ((settings.OldCulture != null) && (settings.OldUICulture != null))
            {
                Thread.CurrentThread.CurrentCulture = settings.OldCulture;
                Thread.CurrentThread.CurrentUICulture = settings.OldUICulture;
            }
        }


        /// <summary>
        /// Gets the new user id from hashtable.
        /// </summary>
        /// <param name="oldId">ID of the object in source site</param>
        private static int GetNewUserId(int oldId)
        {
            // An ID of 0 means no user and stays 0. An unmapped user falls back to the
            // CMSDefaultUserID setting, which must name an existing user or the method throws. For
            // example, old ID 7 with no entry and CMSDefaultUserID 53 returns 53.
            if (oldId != 0)
            {
                // Get new ID from the hashtable
                int userId = ValidationHelper.GetInteger(usersHashTable[oldId], 0);
                if (userId == 0)
                {
                    userId = SettingsKeyProvider.GetIntValue("CMSDefaultUserID");
                    if ((userId == 0) || ((UserInfoProvider.GetUserInfo(userId)) == null))
                    {
                        throw new Exception("Please, set the valid value to the 'CMSDefaultUserID' settings to be able to proceed the import.");
                    }
                }

                return userId;
            }

            return 0;
        }


        /// <summary>
        /// Hashtable contains list of original NodeGuids and their new values
        /// </summary>
        /// <param name="node">Node</param>        
        private static void EnsureUniqueGUID(TreeNode node)
        {
            // The table is keyed by the GUID read from the package and stores "nodeId;guid" for
            // the last node that used it. A GUID seen for the first time is kept. Seen again on
            // another node, it is replaced with a new GUID; seen again on the same node, the node
            // gets the GUID recorded for it earlier. Example: node 5 with GUID A stores 5;A. Node
            // 9 with A then gets a new GUID B, and the entry becomes 9;B. Node 9 with A again gets
            // B.
            int nodeId = node.NodeID;
            string originalNodeGuid = ValidationHelper.GetString(node.GetValue("NodeGUID"), "");

            string nodeGuid = originalNodeGuid;
            string[] nodeGuids = null;
            int itemNodeId = 0;
            string itemNodeGuid = null;

            Guid newGuid = Guid.Empty;

            // if node GUID already proceeded
            if (nodeGuidsHashTable.ContainsKey(originalNodeGuid))
            {
                nodeGuids = ((string)nodeGuidsHashTable[originalNodeGuid]).Split(new char[] { ';' });

                // An entry splits into the node ID followed by the GUID, matching the format
                // written at the end of the method.
                itemNodeId = Convert.ToInt32(nodeGuids[0]);
                itemNodeGuid = nodeGuids[1];

                // if build in different node
                if (nodeId != itemNodeId)
                {
                    // create new guid
                    newGuid = Guid.NewGuid();
                }
                else
                {
                    newGuid = new Guid(itemNodeGuid);
                }

                nodeGuid = newGuid.ToString();

                // update node guid 
                if (originalNodeGuid != nodeGuid)
                {
                    node.SetValue("NodeGUID", newGuid);
                }
            }

            // The entry is overwritten on every call, so only the most recent node for an original
            // GUID is remembered.
            nodeGuidsHashTable[originalNodeGuid] = nodeId.ToString() + ";" + nodeGuid;
        }

        #endregion
    }
}
