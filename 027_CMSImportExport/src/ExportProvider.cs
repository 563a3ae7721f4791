/*
 * Builds a site or object export package on disk. It copies files from the web site folders
 * (attachments, site folder, skins, web parts, controls, templates, App_Code, icons) into a
 * staging tree. It then writes one XML file per export-table entry, filling query placeholders in
 * XML skeletons with database results, and appends .export to every file in the tree. Non-template
 * exports stage under TargetPath\tmp and are zipped into the target file; template exports stage
 * under TargetPath\SiteName and stop after renaming. Every step reads and writes through one
 * SiteExportSettings object, which carries the paths, selections, export table, cancel flag and
 * progress log.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Threading;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.TreeEngine;
using CMS.DocumentEngine;
using CMS.SiteProvider;
using CMS.SettingsProvider;
using CMS.PortalEngine;
using CMS.FileManager;
using CMS.Staging;
using CMS.Synchronization;
using CMS.WorkflowEngine;
using CMS.Ecommerce;
using CMS.CMSEcommerce;
using DirectoryHelper = CMS.IO.DirectoryHelper;
using CMS.ZipUtilities;
using UrlHelper = CMS.GlobalHelper.URLHelper;
using CMS.FormEngine;

namespace CMS.ImportExport
{
    /// <summary>
    /// Export provider
    /// </summary>
    public static partial class ExportProvider
    {
        #region "Constants"

        /// <summary>
        /// Application-relative root of the export area. DeleteTemporaryFiles() maps
        /// EXPORT_RELATIVE_PATH + TMP_PATH, that is ~/CMSSiteUtils/Export/tmp, through the current
        /// request to find the staging folder when no settings object is available.
        /// </summary>
        public const string EXPORT_RELATIVE_PATH = "~/CMSSiteUtils/Export/";
        /// <summary>
        /// Suffix that RenameExportedFiles appends to every staged file, so Data\siteinfo.xml is
        /// packed as Data\siteinfo.xml.export.
        /// </summary>
        public const string EXPORT_EXTENSION = ".export";

        /// <summary>
        /// Folder names used inside the package's Data folder. The copy methods below spell the
        /// same names out as literal paths, such as tmp\Data\Webparts or SiteName\Data\Skins, so a
        /// rename here must be matched there.
        /// </summary>
        public const string ATTACHMENT_FOLDER = "Attachments";
        public const string SKINS_FOLDER = "Skins";
        public const string WEBPARTS_FOLDER = "Webparts";
        public const string FORMCONTROLS_FOLDER = "FormUserControls";
        public const string DOCTYPESICONS_FOLDER = "DocTypesIcons";
        public const string INLINECONTROLS_FOLDER = "InlineControls";
        public const string APPCODE_SITE_FOLDER = "AppCodeFiles";
        public const string APPCODE_GLOBAL_FOLDER = "GlobalAppCodeFiles";
        public const string GLOBAL_FOLDER = "GlobalFiles";
        public const string TEMPLATES_FOLDER = "Templates";
        /// <summary>
        /// Compared against lower-cased sub-folder names in CopySiteFolder(string, string). A
        /// folder called files, in any letter case and at any depth, is left out of the site folder
        /// copy.
        /// </summary>
        public const string FILES_FOLDER = "files";
        public const string DATA_FOLDER = "Data";
        public const string SITE_FOLDER = "SiteFolder";

        /// <summary>
        /// Name of the staging folder under TargetPath for non-template exports. The archive is
        /// built inside it and then moved one level up into TargetPath.
        /// </summary>
        private const string TMP_PATH = "tmp";
        /// <summary>
        /// Regular expression handed to CopyDirectoryExport. It matches any single-line name, so
        /// every file of the walked tree is copied.
        /// </summary>
        private const string PATTERN = @"^.*$";

        #endregion


        #region "Export methods"

        /// <summary>
        /// Performs complete site export
        /// </summary>
        /// <param name="settings">Export settings</param>
        /// <param name="excluded">Array of strings which determines columns which will be excluded</param>
        /// <param name="template">True -> export site as template funcionality should be used; False -> false export site as template funcionality should be used</param>
        public static bool ExportSite(SiteExportSettings settings, string[] excluded, bool template)
        {
            // Remember actual culture and replace it by culture which is not influenced by user settings.
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            // Both the formatting culture and the UI culture are captured so that each can be put
            // back after the export steps. The en-us values stay in force for every query, log
            // message and file write made in between.
            CultureInfo cui = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-us");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-us");

            // File copies run first, in this order. A failing copy step throws a wrapped exception
            // that ends the whole export. Attachments, the site folder, site App_Code and inline
            // control objects are handled here but not in ExportObjects.
            CopyAttachments(settings, template);
            CopySiteFolder(settings, template);
            if (!template)
            {
                // Web parts are copied only for a normal site export. CopyWebParts always writes
                // to TargetPath\tmp\Data\Webparts, which lies outside the template tree under
                // TargetPath\SiteName.
                CopyWebParts(settings);
            }
            CopyFormUserControls(settings, template);
            CopyInlineControls(settings, template);
            ExportInlineControlObjects(settings);
            CopySkinFolders(settings, template);
            CopyAppCodeSiteFolder(settings, template);
            CopyAppCodeGlobalFolder(settings, template);
            CopyGlobalFolder(settings, template);
            CopyDocTypesIcons(settings, template);
            CopyASPXPageTemplates(settings, template);

            // XML data files are written after the copies, so the renaming pass that follows
            // covers both. CreateTemporaryFiles returns false when the export table is empty or
            // the export was cancelled, and then nothing is renamed or zipped.
            bool completed = CreateTemporaryFiles(settings, excluded, template);
            if (completed)
            {
                string rootPath = settings.TargetPath;

                // The renaming root must be the folder that CreateTemporaryFiles and the copy
                // methods wrote to: TargetPath\tmp for a normal export, TargetPath\SiteName for a
                // template.
                if (!template)
                {
                    rootPath = Path.Combine(rootPath, TMP_PATH);
                }
                else
                {
                    rootPath = Path.Combine(rootPath, settings.SiteName);
                }
                RenameExportedFiles(rootPath, template);

                // Finish the site export as site and create zip file
                if (!template)
                {
                    // Only a non-template export is archived. A template export ends with the
                    // renamed tree left in TargetPath\SiteName.
                    settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.Compressing"));
                    CreateZipFile(settings);
                    settings.LogExportState(LogStatusEnum.Finish, string.Format(ResHelper.GetString("ExportSite.MessageOK"), settings.TargetPath + settings.TargetFileName));
                }
            }

            // Restore culture
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = cui;

            // True means at least one XML file was written and the export was not cancelled. A
            // false result can still leave copied files in the staging folder.
            return completed;
        }


        /// <summary>
        /// Performs complete object export
        /// </summary>
        /// <param name="settings">Export settings</param>
        public static bool ExportObjects(SiteExportSettings settings)
        {
            // Remember actual culture and replace it by culture which is not influenced by user settings.
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            CultureInfo cui = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-us");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-us");

            // Object export always uses the non-template layout under TargetPath\tmp and copies no
            // site-specific folders. Inside each copy method, a null settings.SiteName selects the
            // per-item branch driven by the settings.Selected lists; otherwise the whole site's
            // set is copied.
            CopyWebParts(settings);
            CopyFormUserControls(settings, false);
            CopyInlineControls(settings, false);
            CopySkinFolders(settings, false);
            CopyDocTypesIcons(settings, false);
            CopyASPXPageTemplates(settings, false);
            CopyAppCodeGlobalFolder(settings, false);
            CopyGlobalFolder(settings, false);

            // No exclusion list is passed, so the NOT LIKE filters of every query are either
            // replaced by 1=1 or left out.
            bool completed = CreateTemporaryFiles(settings, null, false);
            if (completed)
            {
                // Renaming and zipping run only when at least one XML file was written. Unlike
                // ExportSite, no finish message is logged here.
                string rootPath = Path.Combine(settings.TargetPath, TMP_PATH);
                RenameExportedFiles(rootPath, false);

                // Finish the site export as site and create zip file
                CreateZipFile(settings);
            }

            // Restore culture
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = cui;

            return completed;
        }


        /// <summary>
        /// Renames all the exported files in the specified directory by adding .export extension to file.
        /// </summary>
        /// <param name="path">Physical path of directory to rename the contained files to be exported</param>
        /// <param name="template">True -> export site as template funcionality should be used; False -> false export site as template funcionality should be used</param>
        private static void RenameExportedFiles(string path, bool template)
        {
            // Both lists are read before any file is renamed, so files renamed in this call are
            // not picked up a second time. Sub-folders are processed first, depth-first, then the
            // files of this folder.
            string[] directories = Directory.GetDirectories(path);
            string[] files = Directory.GetFiles(path);
            string newName;

            // Call method recursively for sub-folders
            foreach (string directory in directories)
            {
                RenameExportedFiles(directory, template);
            }

            // rename the directory
            foreach (string file in files)
            {
                // Example: tmp\Data\Skins\Blue\style.css becomes
                // tmp\Data\Skins\Blue\style.css.export. A file that already has the new name is
                // deleted first, because File.Move fails when the destination exists.
                newName = file + EXPORT_EXTENSION;
                if (File.Exists(newName))
                {
                    File.Delete(newName);
                }
                File.Move(file, newName);
            }
        }


        /// <summary>
        /// Creates ZIP file from folder with temporary exported files. 
        /// </summary>
        /// <param name="settings">Export settings</param>
        private static void CreateZipFile(SiteExportSettings settings)
        {
            // Builds the archive inside TargetPath\tmp, then moves it to
            // TargetPath\TargetFileName, replacing any earlier file of that name. The process-wide
            // current directory is switched to tmp so that the archive name and the folder names
            // added to it are relative. The finally block switches it back even when zipping
            // fails.
            string currentDirectory = Directory.GetCurrentDirectory();

            string outFileName = settings.TargetFileName;

            string tmpPath = Path.Combine(settings.TargetPath, TMP_PATH);

            // Example: TargetPath C:\Export and TargetFileName site.zip give tmpFileName
            // C:\Export\tmp\site.zip and exportFileName C:\Export\site.zip.
            string tmpFileName = Path.Combine(tmpPath, outFileName);
            string exportFileName = Path.Combine(settings.TargetPath, outFileName);

            // Delete first if some ZIP file already exists
            if (File.Exists(tmpFileName))
            {
                File.Delete(tmpFileName);
            }

            try
            {
                Directory.SetCurrentDirectory(tmpPath);
                // The provider gets only the bare file name. With the current directory at tmp,
                // the code afterwards looks for the saved archive at tmp\TargetFileName.
                ZipProvider zip = new ZipProvider(outFileName);

                string[] directories = Directory.GetDirectories(Directory.GetCurrentDirectory());
                foreach (string dir in directories)
                {
                    // Only top-level folders are added, each by its name alone: for
                    // C:\Export\tmp\Data, the text after the last separator is Data. Loose files
                    // directly in tmp, including the archive being written, are not added by this
                    // loop.
                    zip.AddDirectory(dir.Substring(dir.LastIndexOf(Path.DirectorySeparatorChar) + 1));
                }

                zip.Save();
            }
            catch (Exception exc)
            {
                // Only the message of the caught exception is carried into the new one.
                throw new Exception(ResHelper.GetString("ExportSite.ErrorZIP") + " Original exception: " + exc.Message);
            }
            finally
            {
                // The directory is restored before the move, so relative paths used later in the
                // process resolve as they did before the export.
                Directory.SetCurrentDirectory(currentDirectory);

                try
                {
                    // Because the move sits in the finally block, it also runs after a zipping
                    // failure whenever an archive file exists at tmpFileName.
                    if (File.Exists(tmpFileName))
                    {
                        if (File.Exists(exportFileName))
                        {
                            File.Delete(exportFileName);
                        }
                        File.Move(tmpFileName, exportFileName);
                    }
                }
                catch (Exception exc)
                {
                    // The destination path is added to the message so that the export file which
                    // could not be replaced or written can be identified.
                    throw new Exception(exc.Message + "(" + exportFileName + ")");
                }
            }
        }


        /// <summary>
        /// Creates temporary xml files used by CreateZipFile method for site archiving.
        /// </summary>
        /// <param name="settings">Export settings</param>
        /// <param name="excluded">Names (simple regular expression such as wildCartes columns.GUID could be used) of columns with excluded values. If the column value in export data starts with on of the items of this array this value will not be allowed to export.</param>
        /// <param name="template">True -> export site as template funcionality should be used; False -> false export site as template functionality should be used</param>
        private static bool CreateTemporaryFiles(SiteExportSettings settings, string[] excluded, bool template)
        {
            // Stays false when settings.ExportTable has no entries, which makes both callers skip
            // renaming and zipping.
            bool createdSomething = false;
            string rootPath = null;

            // Get path of root temporary files (tmp)
            if (!template)
            {
                rootPath = Path.Combine(settings.TargetPath, TMP_PATH);
            }
            else
            {
                rootPath = Path.Combine(settings.TargetPath, settings.SiteName);
            }

            try
            {
                // Each entry maps a path relative to the staging root, such as
                // Data\COM\options.xml, to the XML skeleton that is filled and saved there.
                // settings.CancelExport is checked before every entry, so a cancel takes effect
                // between files, not in the middle of one.
                foreach (KeyValuePair<string, string> pair in settings.ExportTable)
                {
                    // Terminate operation if needed
                    if (settings.CancelExport)
                    {
                        // Cancelling returns false, so callers do not rename or zip
                        // whatever was written so far.
                        return false;
                    }

                    settings.LogExportState(LogStatusEnum.Info, string.Format(ResHelper.GetString("ExportSite.Exporting"), pair.Key));

                    // Set before the file is written. If that write throws, the exception leaves
                    // the method anyway, so the flag only matters on normal completion.
                    createdSomething = true;

                    // Create directory for selected export file    
                    Directory.CreateDirectory(Path.Combine(rootPath, Path.GetDirectoryName(pair.Key)));

                    // For Data\COM\options.xml, the folder rootPath\Data\COM was created just
                    // above, because saving the XML document does not create missing folders.
                    CreateXmlFileFromXmlSkeleton(Path.Combine(rootPath, pair.Key), pair.Value, settings, excluded);
                }
            }
            catch (Exception exc)
            {
                // Any failure, whether from a query, a skeleton or the disk, is rethrown with a
                // localized prefix and the caught message only.
                throw new Exception(ResHelper.GetString("ExportSite.ErrorTmpFilesCreation") + " Original exception: " + exc.Message);
            }

            return createdSomething;
        }


        /// <summary>
        /// Deletes all of the temporary files used during the export process.
        /// </summary>
        /// <param name="settings">Export settings</param>
        public static void DeleteTemporaryFiles(SiteExportSettings settings)
        {
            // Removes TargetPath\tmp with everything in it, including copied files and the archive
            // if it was never moved out. Read-only flags are cleared on every file first so that
            // the recursive delete is not stopped by them. A missing folder is not an error.
            string tmpPath = Path.Combine(settings.TargetPath, TMP_PATH);

            try
            {
                if (Directory.Exists(tmpPath))
                {
                    UnsetReadonlyAttributesDirectory(tmpPath);
                    DirectoryHelper.DeleteDirectory(tmpPath, true);
                }
            }
            catch
            {
                // Any failure while clearing attributes or deleting is reported as a
                // TemporaryFilesDeletionException that names the folder. The caught exception is
                // not attached.
                throw new TemporaryFilesDeletionException(string.Format(ResHelper.GetString("ExportSite.ErrorTmpFilesDeletion"), tmpPath));
            }
        }


        /// <summary>
        /// Deletes all of the temporary files used during the export process.
        /// </summary>
        public static void DeleteTemporaryFiles()
        {
            // Outside a web request there is no path mapping, so this overload does nothing.
            if (HttpContext.Current != null)
            {
                // Resolves ~/CMSSiteUtils/Export/tmp to a physical folder of the running
                // application. It names the same folder as the settings-based overload only when
                // TargetPath is that export folder.
                string ExportFolderPath = HttpContext.Current.Server.MapPath(EXPORT_RELATIVE_PATH + TMP_PATH);

                try
                {
                    if (Directory.Exists(ExportFolderPath))
                    {
                        UnsetReadonlyAttributesDirectory(ExportFolderPath);
                        DirectoryHelper.DeleteDirectory(ExportFolderPath, true);
                    }
                }
                catch
                {
                    throw new TemporaryFilesDeletionException(string.Format(ResHelper.GetString("ExportSite.ErrorTmpFilesDeletion"), ExportFolderPath));
                }
            }
        }


        /// <summary>
        /// Creates XML file from XML skeleton
        /// </summary>
        /// <param name="filePath">Path of xis file to create</param>
        /// <param name="xmlSkeleton">Xml skeleton as string</param>
        /// <param name="settings">Export settings</param>
        /// <param name="excluded">Array of excluded strings</param>
        private static void CreateXmlFileFromXmlSkeleton(string filePath, string xmlSkeleton, SiteExportSettings settings, string[] excluded)
        {
            if (File.Exists(filePath))
            {
                // Delete eventual old file
                File.Delete(filePath);
            }

            // Read an XML document from the skeleton
            XmlDocument xmlDocSkeleton = new XmlDocument();

            try
            {
                // A skeleton that is not well-formed XML stops this file, and through
                // CreateTemporaryFiles the whole data export, with the parser message kept.
                xmlDocSkeleton.LoadXml(xmlSkeleton);
            }
            catch (Exception exc)
            {
                throw new Exception("Error in xml skeleton. Original exception: " + exc.Message);
            }

            // Find and process all the 'query' elements
            FindAndProcessElement(xmlDocSkeleton.DocumentElement, xmlDocSkeleton, settings, excluded);
            // Save all the fragments into the final XML document
            xmlDocSkeleton.Save(filePath);
        }


        /// <summary>
        /// This method finds and processes the 'query' element. This element contains a 'source' or a 'externalfunction'
        /// reference which is run on the executer and its result is converted to XML and put into the resulting document.
        /// </summary>
        /// <param name="actualNode">The node that is being processed</param>
        /// <param name="xmlDocSkeleton">Xml skeleton document for which element is being processed</param>
        /// <param name="settings">Export settings</param>
        /// <param name="excluded">Names (simple regular expression such as wildCartes columns.GUID could be used) of columns with excluded values. If the column value in export data starts with on of the items of this array this value will not be allowed to export.</param>
        private static void FindAndProcessElement(XmlNode actualNode, XmlDocument xmlDocSkeleton, SiteExportSettings settings, string[] excluded)
        {
            // Walks the skeleton depth-first. A node named query is replaced in its parent by the
            // XML form of a DataSet; any other node is searched recursively. excludecolumn and
            // subexcludecolumn turn the excluded prefixes into NOT LIKE filters, and
            // selectioncolumn restricts rows to the objects selected under the parent element's
            // name. Either externalfunction (with parameter) or source names what to run.
            string excludeColumn = null;
            string subExcludeColumn = null;
            string selectionColumn = null;
            string parameter = null;
            object[,] where = null;

            // Test if the node is the query one
            if (actualNode.Name == "query")
            {
                // Get exclude column name for simple excluding
                if (actualNode.Attributes["excludecolumn"] != null)
                {
                    excludeColumn = actualNode.Attributes["excludecolumn"].Value;
                }

                // Get sub exclude column name for excluding in all upper levels
                if (actualNode.Attributes["subexcludecolumn"] != null)
                {
                    subExcludeColumn = actualNode.Attributes["subexcludecolumn"].Value;
                }

                // Get selection column name
                if (actualNode.Attributes["selectioncolumn"] != null)
                {
                    selectionColumn = actualNode.Attributes["selectioncolumn"].Value;
                }

                // parametersString is passed as the last argument of source queries and defaults
                // to the always-true 1=1. whereString starts empty and collects exclusion and
                // selection conditions joined by AND.
                string parametersString = "";
                string whereString = "";

                // Construct the 'excluded' parameters string
                if ((excluded != null) && (subExcludeColumn != null))
                {
                    // excluded, when not null, must hold at least one item, because the last one
                    // is read at index Length - 1 to close the chain without a trailing AND.
                    // Example: subexcludecolumn ClassName with excluded {cms., ecommerce} gives
                    // ClassName NOT LIKE 'cms.%' AND ClassName NOT LIKE 'ecommerce%'. Items act as
                    // prefixes since % is appended, and any % or _ inside an item also acts as a
                    // LIKE wildcard.
                    for (int i = 0; i < excluded.Length - 1; i++)
                    {
                        parametersString = parametersString + " " + subExcludeColumn + @" NOT LIKE '" + EscapeSqlValue(excluded[i]) + "%' AND";
                    }
                    parametersString = parametersString + " " + subExcludeColumn + @" NOT LIKE '" + EscapeSqlValue(excluded[excluded.Length - 1]) + "%'";
                }
                else
                {
                    parametersString = "1=1";
                }

                // Construct the 'where' string                                                       
                if ((excluded != null) && (excludeColumn != null))
                {
                    // Same construction as above, but on excludecolumn and into whereString rather
                    // than parametersString. When excludecolumn is absent, no exclusion condition
                    // is added.
                    for (int i = 0; i < excluded.Length - 1; i++)
                    {
                        whereString = whereString + " " + excludeColumn + @" NOT LIKE '" + EscapeSqlValue(excluded[i]) + "%' AND";
                    }
                    whereString = whereString + " " + excludeColumn + @" NOT LIKE '" + EscapeSqlValue(excluded[excluded.Length - 1]) + "%'";
                }

                // Construct the 'where' string for selectioncolumn - only selected items
                if (settings.ExportSelected && (selectionColumn != null))
                {
                    // Selections are looked up by the name of the query's parent element. A query
                    // placed under an element named webparts is therefore filtered by the objects
                    // selected under that name.
                    string[] selectedObjects = settings.GetSelectedObjects(actualNode.ParentNode.Name);
                    if (whereString != "")
                    {
                        whereString = whereString + " AND ";
                    }

                    // Example: selectioncolumn WebPartName with selected {a, b} appends
                    // ((WebPartName='a') OR (WebPartName='b')). Single quotes in the names are
                    // doubled by EscapeSqlValue. AND is placed in front only when an exclusion
                    // condition is already present.
                    if (selectedObjects != null && selectedObjects.Length > 0)
                    {
                        whereString = whereString + "(";

                        for (int i = 0; i < selectedObjects.Length; i++)
                        {
                            if (i == selectedObjects.Length - 1)
                            {
                                whereString = whereString + "(" + selectionColumn + "='" + EscapeSqlValue(selectedObjects[i]) + "')";
                            }
                            else
                            {
                                whereString = whereString + "(" + selectionColumn + "='" + EscapeSqlValue(selectedObjects[i]) + "') OR ";
                            }
                        }

                        whereString = whereString + ")";
                    }
                    else
                    {
                        // With selection mode on but nothing selected, 1=0 makes the query return
                        // no rows. A source query's node is then removed instead of exporting
                        // every object.
                        whereString = whereString + "1=0";
                    }
                }

                // Process by external function
                if (actualNode.Attributes["externalfunction"] != null)
                {
                    // Read parameter
                    if (actualNode.Attributes["parameter"] != null)
                    {
                        parameter = actualNode.Attributes["parameter"].Value;
                    }

                    DataSet result = null;

                    // Only the names selectNodes and exportBizFormsData are handled; for any other
                    // name, result stays null.
                    switch (actualNode.Attributes["externalfunction"].Value)
                    {
                        case "selectNodes":
                            {
                                // Selects the site's documents without using whereString or
                                // parametersString, so excluded and selected filters do not apply
                                // here. The class names of the site's document types are joined
                                // with a trailing semicolon after each, for example
                                // cms.news;cms.article;, and passed to SelectNodes as
                                // where_condition.
                                TreeProvider tree = new TreeProvider();
                                SiteInfo si = SiteInfoProvider.GetSiteInfo(settings.SiteId);

                                // Build where condition
                                string where_condition = "";

                                DataSet ds = SiteInfoProvider.GetDocumentTypeClassPerSite(settings.SiteId);
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    where_condition += dr["ClassName"].ToString() + ";";
                                }

                                // Ordering by NodeLevel ascending, then NodeID, puts shallower
                                // nodes before deeper ones, so a parent listed in the result comes
                                // before its children.
                                result = tree.SelectNodes(si.SiteName, "/%", "##ALL##", false, where_condition, null, "NodeLevel ASC, NodeID", -1, false);
                                break;
                            }

                        case "exportBizFormsData":
                            {
                                // Builds a DataSet with three kinds of tables. A Classes table
                                // comes from the query named by the parameter attribute, run with
                                // @SiteID and whereString. Each class then gets one table, named
                                // after the class and filled by its ClassName.selectall query. A
                                // Queries table merges each class's rows from
                                // cms.form.selectClassQueriesForExport.
                                result = new DataSet();

                                object[,] param = null;
                                param = new object[1, 3];
                                param[0, 0] = "@SiteID";
                                param[0, 1] = settings.SiteId;

                                // param2 is reused for every class; only its @ClassID value is
                                // overwritten on each pass of the loop below.
                                object[,] param2 = null;
                                param2 = new object[1, 3];
                                param2[0, 0] = "@ClassID";

                                //Classes
                                DataSet classFormDefinition = ConnectionHelper.GetConnection().ExecuteQuery(parameter, param, whereString);
                                // The table is renamed before it is copied, so the copy added to
                                // result is called Classes and gives its element name in the
                                // generated XML.
                                classFormDefinition.Tables[0].TableName = "Classes";
                                result.Tables.Add(classFormDefinition.Tables[0].Copy());

                                // Created empty so that Merge has a target. Merge with its default
                                // schema handling adds the columns of the incoming tables and
                                // appends their rows.
                                result.Tables.Add("Queries");
                                foreach (DataRow dr in classFormDefinition.Tables[0].Rows)
                                {
                                    string className = dr["ClassName"].ToString();
                                    int classID = Convert.ToInt32(dr["ClassId"]);
                                    param2[0, 1] = classID;

                                    //Tables                                                
                                    DataSet biz_query = ConnectionHelper.GetConnection().ExecuteQuery(className + ".selectall", null, whereString, null);

                                    // Copies are added because a DataTable can belong to only one
                                    // DataSet at a time. Each copy takes the class name as its
                                    // table name.
                                    DataTable dataTableOld = biz_query.Tables[0].Copy();
                                    dataTableOld.TableName = className;
                                    result.Tables.Add(dataTableOld);

                                    //add queries
                                    DataSet queryDataSet = ConnectionHelper.GetConnection().ExecuteQuery("cms.form.selectClassQueriesForExport", param2, whereString);
                                    DataTable dataTableNew = queryDataSet.Tables[0].Copy();

                                    result.Tables["Queries"].Merge(dataTableNew);
                                }
                                break;
                            }
                    }

                    // Unlike the source branch, the node is replaced even when the DataSet has no
                    // rows. GetXml produces a separate document, so its root is imported into the
                    // skeleton before it takes the query element's place.
                    XmlDocument docNew = new XmlDocument();
                    docNew.LoadXml(result.GetXml());
                    XmlNode newElem = xmlDocSkeleton.ImportNode(docNew.DocumentElement, true);
                    actualNode.ParentNode.ReplaceChild(newElem, actualNode);
                }
                // Process by 'source' - select query
                else
                {
                    where = new object[1, 3];
                    where[0, 0] = "@SiteID";
                    where[0, 1] = settings.SiteId;

                    // A query element with neither externalfunction nor source is left in the
                    // output unchanged.
                    if (actualNode.Attributes["source"] != null)
                    {
                        // Runs the named query with @SiteID, the combined whereString and
                        // parametersString. Both filter strings were built above from the excluded
                        // list and the selection.
                        DataSet result = ConnectionHelper.GetConnection().ExecuteQuery(actualNode.Attributes["source"].Value, where, whereString, parametersString);

                        if (!DataHelper.DataSourceIsEmpty(result))
                        {
                            XmlDocument docNew = new XmlDocument();
                            docNew.LoadXml(result.GetXml());
                            XmlNode newElem = xmlDocSkeleton.ImportNode(docNew.DocumentElement, true);

                            actualNode.ParentNode.ReplaceChild(newElem, actualNode);
                        }
                        // Delete the node if datasource is empty
                        else
                        {
                            // An empty result removes the query element, so the saved file keeps
                            // no placeholder for it.
                            actualNode.ParentNode.RemoveChild(actualNode);
                        }
                    }
                }
            }
            else
            {
                // Find node recursively
                foreach (XmlNode childNode in actualNode.ChildNodes)
                {
                    // Recursion stops at query elements: their own child nodes are never searched,
                    // because the whole element is replaced or removed.
                    FindAndProcessElement(childNode, xmlDocSkeleton, settings, excluded);
                }
            }
        }

        #endregion


        #region "Methods used in site archiving process"

        /// <summary>
        /// Copies attachments directory
        /// </summary>
        /// <param name="settings">Export settings</param>
        private static void CopyAttachments(SiteExportSettings settings, bool template)
        {
            // Copies the site's attachment files folder, as reported by AttachmentManager, to
            // Data\Attachments\files in the staging tree. Template:
            // TargetPath\SiteName\Data\Attachments\files; otherwise
            // TargetPath\tmp\Data\Attachments\files.
            if (settings.CancelExport)
            {
                return;
            }

            try
            {
                // The web root is assigned before GetFilesFolderPath so that the folder is
                // resolved against settings.WebsitePath. The static value stays set after this
                // method returns.
                AttachmentManager.WebRootFullPath = settings.WebsitePath;
                string tmpPath = null;
                string filesPath = AttachmentManager.GetFilesFolderPath(settings.SiteName);

                if (template)
                {
                    tmpPath = Path.Combine(settings.TargetPath, settings.SiteName + "\\Data\\Attachments\\files");
                }
                else
                {
                    tmpPath = Path.Combine(settings.TargetPath, "tmp\\Data\\Attachments\\files");
                }

                if (Directory.Exists(filesPath))
                {
                    try
                    {
                        // Log process
                        settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingAttachments"));
                        // Copy failures are swallowed, so a partial copy lets the export continue.
                        // Whatever reached tmpPath is still purged and packed.
                        DirectoryHelper.CopyDirectory(filesPath, tmpPath);
                    }
                    catch
                    {
                    }

                    // Purge source save files
                    if (Directory.Exists(tmpPath))
                    {
                        // Deletes every *.scc file under the copied tree so that these files do
                        // not enter the package.
                        PurgeSourceSafeFiles(tmpPath);
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception(ResHelper.GetString("ExportSite.ErrorAttachmentsCopy") + " Original exception: " + exc.Message);
            }
        }


        /// <summary>
        /// Copies site directory
        /// </summary>
        /// <param name="settings">Export settings</param>
        private static void CopySiteFolder(SiteExportSettings settings, bool template)
        {
            // Copies WebsitePath\SiteName into Data\SiteFolder, using the two-argument overload
            // that skips every sub-folder named files.
            if (settings.CancelExport)
            {
                return;
            }

            try
            {
                string tmpPath = null;
                string sitePath = Path.Combine(settings.WebsitePath, settings.SiteName);

                if (template)
                {
                    tmpPath = Path.Combine(settings.TargetPath, settings.SiteName + "\\Data\\SiteFolder");
                }
                else
                {
                    tmpPath = Path.Combine(settings.TargetPath, "tmp\\Data\\SiteFolder");
                }

                if (Directory.Exists(sitePath))
                {
                    try
                    {
                        // Log process
                        settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingSiteFolder"));
                        // The two string arguments make this call go to CopySiteFolder(string,
                        // string), not back into this method. Its errors are swallowed, as in the
                        // attachment copy.
                        CopySiteFolder(sitePath, tmpPath);
                    }
                    catch
                    {
                    }

                    // Purge source save files
                    if (Directory.Exists(tmpPath))
                    {
                        PurgeSourceSafeFiles(tmpPath);
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception(ResHelper.GetString("ExportSite.ErrorAttachmentsCopy") + " Original exception: " + exc.Message);
            }
        }

        /// <summary>
        /// Copies css sheets folder
        /// </summary>
        private static void CopySkinFolders(SiteExportSettings settings, bool template)
        {
            // App_Themes is the source root, and each stylesheet has a sub-folder of the same name
            // that is copied to Data\Skins\<name>. This method checks settings.CancelExport only
            // inside its loops, not before starting.
            string dirPathSource = Path.Combine(settings.WebsitePath, "App_Themes");
            string dirPathDest = null;
            string dirPathTmp = null;

            try
            {
                // Export selected css sheets
                if (settings.SiteName == null)
                {
                    // A null SiteName selects object-export mode. Only the names in
                    // settings.SelectedCssStyles are copied, and always to tmp\Data\Skins whatever
                    // the template flag says.
                    if (settings.SelectedCssStyles != null)
                    {
                        if (settings.SelectedCssStyles.Length > 0)
                        {
                            // Log process
                            settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingStyleSheets"));
                        }

                        foreach (string styleSheet in settings.SelectedCssStyles)
                        {
                            // Terminate operation if needed
                            if (settings.CancelExport)
                            {
                                return;
                            }

                            dirPathDest = Path.Combine(dirPathSource, styleSheet);
                            dirPathTmp = Path.Combine(settings.TargetPath, "tmp\\Data\\Skins\\" + styleSheet);

                            // Copy skin folder and all its direct sub-folders
                            if (Directory.Exists(dirPathDest))
                            {
                                DirectoryHelper.CopyDirectory(dirPathDest, dirPathTmp);
                            }

                            // Purge source save files
                            if (Directory.Exists(dirPathTmp))
                            {
                                PurgeSourceSafeFiles(dirPathTmp);
                            }
                        }
                    }
                }
                // Export all CSS stylesheets
                else
                {
                    // Site mode copies one folder per stylesheet returned for the site. A
                    // stylesheet with no App_Themes sub-folder is skipped silently.
                    DataSet dsStylesheets = CssStylesheetInfoProvider.GetCssStylesheets(settings.SiteName);
                    if (!DataHelper.DataSourceIsEmpty(dsStylesheets))
                    {
                        // Log process
                        settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingStyleSheets"));

                        foreach (DataRow dr in dsStylesheets.Tables[0].Rows)
                        {
                            // Terminate operation if needed
                            if (settings.CancelExport)
                            {
                                return;
                            }

                            string styleSheet = DataHelper.GetDataRowValue(dr, "StylesheetName").ToString();
                            dirPathDest = Path.Combine(dirPathSource, styleSheet);

                            if (template)
                            {
                                dirPathTmp = Path.Combine(settings.TargetPath, settings.SiteName + "\\Data\\Skins\\" + styleSheet);
                            }
                            else
                            {
                                dirPathTmp = Path.Combine(settings.TargetPath, "tmp\\Data\\Skins\\" + styleSheet);
                            }

                            // Copy skin folder and all its direct sub-folders
                            if (Directory.Exists(dirPathDest))
                            {
                                DirectoryHelper.CopyDirectory(dirPathDest, dirPathTmp);
                            }

                            // Purge source save files
                            if (Directory.Exists(dirPathTmp))
                            {
                                PurgeSourceSafeFiles(dirPathTmp);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception(ResHelper.GetString("ExportSite.ErrorSkinFoldersCopy") + " Original exception: " + exc.Message);
            }
        }

        /// <summary>
        /// Copies site app_code folder
        /// </summary>
        /// <param name="settings">Export settings</param>
        private static void CopyAppCodeSiteFolder(SiteExportSettings settings, bool template)
        {
            if (settings.CancelExport)
            {
                return;
            }

            try
            {
                // Source is WebsitePath\App_Code\<SiteName>. A missing folder means nothing is
                // copied, but the purge below still runs on any destination folder that already
                // exists.
                string path = Path.Combine(settings.WebsitePath, "App_Code\\" + settings.SiteName);
                string tmpPath = null;

                if (template)
                {
                    tmpPath = Path.Combine(settings.TargetPath, settings.SiteName + "\\Data\\AppCodeFiles");
                }
                else
                {
                    tmpPath = Path.Combine(settings.TargetPath, "tmp\\Data\\AppCodeFiles");
                }

                // Process export only if the folder with the app_code files exists
                if (Directory.Exists(path))
                {
                    // Log process
                    settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingSiteAppCodeFolder"));

                    DirectoryHelper.CopyDirectory(path, tmpPath);
                }
                // Purge source save files
                if (Directory.Exists(tmpPath))
                {
                    PurgeSourceSafeFiles(tmpPath);
                }
            }
            catch (Exception exc)
            {
                throw new Exception(ResHelper.GetString("ExportSite.ErrorAppCodeFolderCopy") + " Original exception: " + exc.Message);
            }
        }


        /// <summary>
        /// Copies site global folder
        /// </summary>
        /// <param name="settings">Export settings</param>
        private static void CopyGlobalFolder(SiteExportSettings settings, bool template)
        {
            if (settings.CancelExport)
            {
                return;
            }

            try
            {
                // CMSGlobalFiles is copied whole, with no selection filter, to Data\GlobalFiles.
                // ExportObjects calls this too, so object packages include it.
                string path = Path.Combine(settings.WebsitePath, "CMSGlobalFiles");
                string tmpPath = null;

                if (template)
                {
                    tmpPath = Path.Combine(settings.TargetPath, settings.SiteName + "\\Data\\GlobalFiles");
                }
                else
                {
                    tmpPath = Path.Combine(settings.TargetPath, "tmp\\Data\\GlobalFiles");
                }

                // Process export only if the folder with the global files exists
                if (Directory.Exists(path))
                {
                    // Log process
                    settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingGlobalFolder"));

                    DirectoryHelper.CopyDirectory(path, tmpPath);
                }
                // Purge source save files
                if (Directory.Exists(tmpPath))
                {
                    PurgeSourceSafeFiles(tmpPath);
                }
            }
            catch (Exception exc)
            {
                throw new Exception(ResHelper.GetString("ExportSite.ErrorGlobalFolderCopy") + " Original exception: " + exc.Message);
            }
        }

        /// <summary>
        /// Copies app_code/global folder
        /// </summary>
        /// <param name="settings">Export settings</param>
        private static void CopyAppCodeGlobalFolder(SiteExportSettings settings, bool template)
        {
            if (settings.CancelExport)
            {
                return;
            }

            try
            {
                // App_Code\Global is copied whole to Data\GlobalAppCodeFiles, in both site and
                // object exports.
                string path = Path.Combine(settings.WebsitePath, "App_Code\\Global");
                string tmpPath = null;

                if (template)
                {
                    tmpPath = Path.Combine(settings.TargetPath, settings.SiteName + "\\Data\\GlobalAppCodeFiles");
                }
                else
                {
                    tmpPath = Path.Combine(settings.TargetPath, "tmp\\Data\\GlobalAppCodeFiles");
                }

                // Process export only if the global app_code folder exists
                if (Directory.Exists(path))
                {
                    // Log process
                    settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingGlobalAppCodeFolder"));

                    DirectoryHelper.CopyDirectory(path, tmpPath);
                }
                // Purge source save files
                if (Directory.Exists(tmpPath))
                {
                    PurgeSourceSafeFiles(tmpPath);
                }
            }
            catch (Exception exc)
            {
                throw new Exception(ResHelper.GetString("ExportSite.ErrorAppCodeGlobalFolderCopy") + " Original exception: " + exc.Message);
            }
        }

        /// <summary>
        /// Copies web parts folder.
        /// </summary>
        /// <param name="settings">Export settings</param>
        private static void CopyWebParts(SiteExportSettings settings)
        {
            if (settings.CancelExport)
            {
                return;
            }

            try
            {
                // This method has no template branch: the destination is always
                // TargetPath\tmp\Data\Webparts.
                string dirPathSource = Path.Combine(settings.WebsitePath, "CMSWebParts");
                string dirPathDest = Path.Combine(settings.TargetPath, "tmp\\Data\\Webparts");

                try
                {
                    // Delete eventual old files first
                    if (Directory.Exists(dirPathDest))
                    {
                        // A folder left by an earlier run is removed first, so only the current
                        // selection ends up in the package.
                        Directory.Delete(dirPathDest, true);
                    }

                    // Export selected web parts
                    if (settings.SiteName == null)
                    {
                        // A null SiteName means object export. Only the names in
                        // settings.SelectedWebParts are copied, each with its code-behind files
                        // and a <WebPartName>_files folder if one exists.
                        if (settings.SelectedWebParts != null && settings.SelectedWebParts.Length > 0)
                        {
                            // Log process
                            settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingWebParts"));
                        }

                        foreach (string webPart in settings.SelectedWebParts)
                        {
                            // Terminate operation if needed
                            if (settings.CancelExport)
                            {
                                return;
                            }

                            WebPartInfo wpi = WebPartInfoProvider.GetWebPartInfo(webPart);
                            if (wpi != null)
                            {
                                // Example: WebPartFileName Viewers/Text.ascx and WebPartName Text
                                // give asx Viewers\Text.ascx and dir Viewers\Text_files. These are
                                // copied from CMSWebParts together with Viewers\Text.ascx.cs and
                                // Viewers\Text.ascx.vb.
                                string asx = wpi.WebPartFileName.Replace('/', '\\');
                                string dir = Path.GetDirectoryName(asx) + "\\" + wpi.WebPartName + "_files";
                                string fileASX = asx;
                                string fileCS = asx + ".cs";
                                string fileVB = asx + ".vb";
                                string fileDestPath = Path.Combine(dirPathDest, fileASX);
                                string fileDestCSPath = Path.Combine(dirPathDest, fileCS);
                                string fileDestVBPath = Path.Combine(dirPathDest, fileVB);
                                string dirDestPath = Path.Combine(dirPathDest, dir);

                                try
                                {
                                    // Create directory where file will be put into
                                    DirectoryHelper.EnsureDiskPath(fileDestPath, null);

                                    // The optional companion folder sits next to the web part
                                    // file. EnsureDiskPath above has already created the
                                    // destination's parent folder for the single files.
                                    if (Directory.Exists(dirPathSource + "\\" + dir))
                                    {
                                        DirectoryHelper.CopyDirectory(dirPathSource + "\\" + dir, dirDestPath);
                                    }

                                    // The .ascx, .cs and .vb copies are attempted separately.
                                    // CopyFile ignores a missing file, so a web part with only C#
                                    // code-behind still exports.
                                    CopyFile(dirPathSource + "/" + fileASX, fileDestPath);
                                    CopyFile(dirPathSource + "/" + fileCS, fileDestCSPath);
                                    CopyFile(dirPathSource + "/" + fileVB, fileDestVBPath);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    // Export all web parts
                    else
                    {
                        // Log process
                        settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingWebparts"));

                        // Site mode copies the entire CMSWebParts tree, and PATTERN lets every
                        // file through.
                        CopyDirectoryExport(dirPathSource, dirPathDest, PATTERN);
                    }
                }
                catch
                {
                }

                // Purge source save files
                if (Directory.Exists(dirPathDest))
                {
                    PurgeSourceSafeFiles(dirPathDest);
                }
            }
            catch (Exception exc)
            {
                throw new Exception("[ExportProvider.CopyWebParts(WebTemplate)]: " + ResHelper.GetString("ExportSite.ErrorWebPartsCopy") + " Original exception: " + exc.Message);
            }
        }


        /// <summary>
        /// Copies a single file with a given sourcePath to a specified destPath.
        /// Unsets readonly attribute to the new file if copy succeeds.
        /// </summary>
        /// <param name="sourcePath">source file to be copied</param>
        /// <param name="destPath">the destination file to write to</param>
        private static void CopyFile(string sourcePath, string destPath)
        {
            try
            {
                // Overwrites an existing destination. Any failure, including a missing source, is
                // ignored, which lets callers try the optional .cs and .vb files without checking
                // first.
                File.Copy(sourcePath, destPath, true);
                // Unset read-only attribute for the newly created file
                UnsetReadonlyAttribute(destPath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies ASPX Page templates
        /// </summary>
        /// <param name="settings">Export settings</param>
        private static void CopyASPXPageTemplates(SiteExportSettings settings, bool template)
        {
            if (settings.CancelExport)
            {
                return;
            }
            try
            {
                string dirPathDest = null;

                if (template)
                {
                    // The path is made to end with exactly one backslash; the per-template
                    // destinations below are built from it.
                    dirPathDest = Path.Combine(settings.TargetPath, settings.SiteName + "\\Data\\Templates").TrimEnd('\\') + '\\';
                }
                else
                {
                    dirPathDest = Path.Combine(settings.TargetPath, "tmp\\Data\\Templates").TrimEnd('\\') + '\\';
                }

                try
                {
                    // Delete eventual old files first
                    if (Directory.Exists(dirPathDest))
                    {
                        Directory.Delete(dirPathDest, true);
                    }

                    // Export selected templates
                    if (settings.SiteName == null)
                    {
                        if (settings.SelectedPageTemplates != null && settings.SelectedPageTemplates.Length > 0)
                        {
                            // Log process
                            settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingASPXTemplates"));
                        }

                        foreach (string pageTemplate in settings.SelectedPageTemplates)
                        {
                            // Terminate operation if needed
                            if (settings.CancelExport)
                            {
                                return;
                            }

                            PageTemplateInfo pti = PageTemplateInfoProvider.GetPageTemplateInfo(pageTemplate);

                            // Only templates that are not portal templates have their own .aspx
                            // files to copy; the rest are skipped.
                            if ((pti != null) && (!(pti.IsPortal)))
                            {
                                // UrlHelper.CombinePath resolves the template's virtual file path
                                // against settings.WebsitePath to get the physical source file.
                                // Its .cs and .vb siblings are copied as well.
                                string aspxFilePath = UrlHelper.CombinePath(pti.FileName.Replace('/', '\\'), '\\', settings.WebsitePath, null);
                                string dir = Path.GetDirectoryName(aspxFilePath);
                                string file = Path.GetFileName(aspxFilePath);
                                string fileCS = file + ".cs";
                                string fileVB = file + ".vb";
                                string fileSourcePath = Path.Combine(dir, file);
                                string fileSourceCSPath = Path.Combine(dir, fileCS);
                                string fileSourceVBPath = Path.Combine(dir, fileVB);

                                char[] charsToTrim = { '~', '/', '\\' };
                                // The destination mirrors the virtual folder. For
                                // ~/CMSTemplates/Corp/Home.aspx, the directory part loses its
                                // leading ~ and slashes to give CMSTemplates\Corp, and the file
                                // goes to <dest>\CMSTemplates\Corp\Home.aspx.
                                string relativePath = (Path.GetDirectoryName(pti.FileName).TrimStart(charsToTrim)).Replace('/', '\\');
                                string fileDestPath = (Path.Combine(dirPathDest, relativePath).TrimEnd('\\')) + '\\' + file;
                                string fileCSDestPath = fileDestPath + ".cs";
                                string fileVBDestPath = fileDestPath + ".vb";

                                try
                                {
                                    // Create directory where file will be put into
                                    DirectoryHelper.EnsureDiskPath(fileDestPath, null);

                                    CopyFile(fileSourcePath, fileDestPath);
                                    CopyFile(fileSourceCSPath, fileCSDestPath);
                                    CopyFile(fileSourceVBPath, fileVBDestPath);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    // Export all templates
                    else
                    {
                        // Copy entire 'CMSTemplates' folder
                        CopyASPXPageTemplateFolder(settings, template);

                        // Site mode first copies the whole CMSTemplates folder, then walks the
                        // templates allowed for the site to add files kept outside that folder.
                        DataSet ds = PageTemplateInfoProvider.GetAllowedTemplates(settings.SiteId);

                        if (!DataHelper.DataSourceIsEmpty(ds))
                        {
                            // Log process
                            settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingASPXTemplates"));

                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Terminate operation if needed
                                if (settings.CancelExport)
                                {
                                    return;
                                }

                                bool isPortal = ValidationHelper.GetBoolean(dr["PageTemplateIsPortal"], true);
                                if (!isPortal)
                                {
                                    string aspxFilePath = ValidationHelper.GetString(dr["PageTemplateFile"], "");
                                    string aspxFilePathFull = UrlHelper.CombinePath(aspxFilePath.Replace('/', '\\'), '\\', settings.WebsitePath, null);
                                    string dir = Path.GetDirectoryName(aspxFilePathFull);
                                    string file = Path.GetFileName(aspxFilePathFull);
                                    string fileCS = file + ".cs";
                                    string fileVB = file + ".vb";
                                    string fileSourcePath = Path.Combine(dir, file);
                                    string fileSourceCSPath = Path.Combine(dir, fileCS);
                                    string fileSourceVBPath = Path.Combine(dir, fileVB);

                                    char[] charsToTrim = { '~', '/', '\\' };
                                    // Same mapping as in the selected branch, but taken from the
                                    // PageTemplateFile column of each row.
                                    string relativePath = (Path.GetDirectoryName(aspxFilePath).TrimStart(charsToTrim)).Replace('/', '\\');
                                    string fileDestPath = (Path.Combine(dirPathDest, relativePath).TrimEnd('\\')) + '\\' + file;
                                    string fileCSDestPath = fileDestPath + ".cs";
                                    string fileVBDestPath = fileDestPath + ".vb";
                                    try
                                    {
                                        // Create directory where file will be put into
                                        DirectoryHelper.EnsureDiskPath(fileDestPath, null);

                                        // Copy only non-global templates
                                        if (!(aspxFilePath.StartsWith("~/CMSTemplates")))
                                        {
                                            // Templates under ~/CMSTemplates are skipped here
                                            // because CopyASPXPageTemplateFolder has already
                                            // copied that whole folder.
                                            CopyFile(fileSourcePath, fileDestPath);
                                            CopyFile(fileSourceCSPath, fileCSDestPath);
                                            CopyFile(fileSourceVBPath, fileVBDestPath);
                                        }

                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }

                // Purge source save files
                if (Directory.Exists(dirPathDest))
                {
                    PurgeSourceSafeFiles(dirPathDest);
                }
            }
            catch (Exception exc)
            {
                throw new Exception("[ExportProvider.CopyPageTemplates]: " + ResHelper.GetString("ExportSite.ErrorPageTemplatesCopy") + " Original exception: " + exc.Message);
            }
        }


        /// <summary>
        /// Copy ASPX page template folder to export structure
        /// </summary>
        /// <param name="settings">Export settings</param>
        private static void CopyASPXPageTemplateFolder(SiteExportSettings settings, bool template)
        {
            if (settings.CancelExport)
            {
                return;
            }

            try
            {
                // Source is WebsitePath\CMSTemplates, copied whole into
                // Data\Templates\CMSTemplates. The call comes after CopyASPXPageTemplates has
                // cleared Data\Templates, so this copy is not deleted again.
                string dirPathSource = Path.Combine(settings.WebsitePath, "CMSTemplates");
                string dirPathDest = null;

                if (template)
                {
                    dirPathDest = Path.Combine(settings.TargetPath, settings.SiteName + "\\Data\\Templates\\CMSTemplates");
                }
                else
                {
                    dirPathDest = Path.Combine(settings.TargetPath, "tmp\\Data\\Templates\\CMSTemplates");
                }

                if (Directory.Exists(dirPathSource))
                {
                    // Log process
                    settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingASPXTemplatesFolder"));
                    DirectoryHelper.CopyDirectory(dirPathSource, dirPathDest);
                }

                // Purge source save files
                if (Directory.Exists(dirPathDest))
                {
                    PurgeSourceSafeFiles(dirPathDest);
                }
            }
            catch (Exception exc)
            {
                throw new Exception(ResHelper.GetString("ExportSite.ErrorTemplatesFolderCopy") + " Original exception: " + exc.Message);
            }
        }

        /// <summary>
        /// Copies form user controls folder.
        /// </summary>
        /// <param name="settings">Export settings</param>
        private static void CopyFormUserControls(SiteExportSettings settings, bool template)
        {
            if (settings.CancelExport)
            {
                return;
            }

            try
            {
                // Form controls come from WebsitePath\CMSFormControls. Selected controls are
                // addressed by UserControlFileName, relative to that folder.
                string dirPathSource = Path.Combine(settings.WebsitePath, "CMSFormControls");
                string dirPathDest = null;

                if (template)
                {
                    dirPathDest = Path.Combine(settings.TargetPath, settings.SiteName + "\\Data\\FormUserControls");
                }
                else
                {
                    dirPathDest = Path.Combine(settings.TargetPath, "tmp\\Data\\FormUserControls");
                }

                try
                {
                    // Delete eventual old files first
                    if (Directory.Exists(dirPathDest))
                    {
                        Directory.Delete(dirPathDest, true);
                    }

                    // Export selected form user controls
                    if (settings.SiteName == null)
                    {
                        if (settings.SelectedFormUserControls != null && settings.SelectedFormUserControls.Length > 0)
                        {
                            // Log process
                            settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingFormControls"));
                        }

                        foreach (string formUserControl in settings.SelectedFormUserControls)
                        {
                            // Terminate operation if needed
                            if (settings.CancelExport)
                            {
                                return;
                            }

                            FormUserControlInfo fuci = FormUserControlInfoProvider.GetFormUserControlInfo(formUserControl);
                            if (fuci != null)
                            {
                                // Example: a UserControlFileName of Inputs/Text.ascx copies
                                // Text.ascx, Text.ascx.cs and Text.ascx.vb and keeps the Inputs
                                // sub-path under Data\FormUserControls.
                                string fileASCX = fuci.UserControlFileName;
                                string fileASCXCS = fuci.UserControlFileName + ".cs";
                                string fileASCXVB = fuci.UserControlFileName + ".vb";
                                string fileDestPath = Path.Combine(dirPathDest, fileASCX);
                                string fileDestCSPath = Path.Combine(dirPathDest, fileASCXCS);
                                string fileDestVBPath = Path.Combine(dirPathDest, fileASCXVB);

                                try
                                {
                                    // Create directory where file will be put into
                                    DirectoryHelper.EnsureDiskPath(fileDestPath, null);

                                    CopyFile(Path.Combine(dirPathSource, fileASCX), fileDestPath);
                                    CopyFile(Path.Combine(dirPathSource, fileASCXCS), fileDestCSPath);
                                    CopyFile(Path.Combine(dirPathSource, fileASCXVB), fileDestVBPath);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    // Export all form user controls
                    else
                    {
                        // Log process
                        settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingFormControls"));
                        // Site mode copies the whole CMSFormControls tree, not only the controls
                        // the site uses.
                        CopyDirectoryExport(dirPathSource, dirPathDest, PATTERN);
                    }
                }
                catch
                {
                }
                // Purge source save files
                if (Directory.Exists(dirPathDest))
                {
                    PurgeSourceSafeFiles(dirPathDest);
                }
            }
            catch (Exception exc)
            {
                throw new Exception("[ExportProvider.CopyFormUserControls]: " + ResHelper.GetString("ExportSite.ErrorFormUserControlsCopy") + " Original exception: " + exc.Message);
            }
        }


        /// <summary>
        /// Copies inline controls folder.
        /// </summary>
        /// <param name="settings">Export settings</param>
        private static void CopyInlineControls(SiteExportSettings settings, bool template)
        {
            if (settings.CancelExport)
            {
                return;
            }

            try
            {
                // Inline controls are flat files under WebsitePath\CMSInlineControls, named
                // <ControlName>.ascx, with .cs and .vb code-behind beside them.
                string dirPathSource = Path.Combine(settings.WebsitePath, "CMSInlineControls");
                string dirPathDest = null;

                if (template)
                {
                    dirPathDest = Path.Combine(settings.TargetPath, settings.SiteName + "\\Data\\InlineControls");
                }
                else
                {
                    dirPathDest = Path.Combine(settings.TargetPath, "tmp\\Data\\InlineControls");
                }

                try
                {
                    // Delete eventual old files first
                    if (Directory.Exists(dirPathDest))
                    {
                        Directory.Delete(dirPathDest, true);
                    }

                    // Export selected inline controls
                    if (settings.SiteName == null)
                    {
                        if (settings.SelectedInlineControls != null && settings.SelectedInlineControls.Length > 0)
                        {
                            // Log process
                            settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingInlineControls"));
                        }

                        foreach (string inlineControl in settings.SelectedInlineControls)
                        {
                            // Terminate operation if needed
                            if (settings.CancelExport)
                            {
                                return;
                            }

                            // A name for which GetInlineControlInfo returns null is skipped
                            // silently.
                            InlineControlInfo ici = InlineControlInfoProvider.GetInlineControlInfo(inlineControl);
                            if (ici != null)
                            {
                                // Normalize file names
                                string fileASCX = ici.ControlName + ".ascx";
                                string fileASCXCS = ici.ControlName + ".ascx.cs";
                                string fileASCXVB = ici.ControlName + ".ascx.vb";

                                string fileDestPath = Path.Combine(dirPathDest, fileASCX);
                                string fileDestCSPath = Path.Combine(dirPathDest, fileASCXCS);
                                string fileDestVBPath = Path.Combine(dirPathDest, fileASCXVB);

                                try
                                {
                                    // Create directory where file will be put into
                                    DirectoryHelper.EnsureDiskPath(fileDestPath, null);

                                    CopyFile(Path.Combine(dirPathSource, fileASCX), fileDestPath);
                                    CopyFile(Path.Combine(dirPathSource, fileASCXCS), fileDestCSPath);
                                    CopyFile(Path.Combine(dirPathSource, fileASCXVB), fileDestVBPath);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    // Export all site inline controls
                    else
                    {
                        // Site mode copies only the inline controls returned for the site,
                        // building file names from the ControlName of each row as the selected
                        // branch does.
                        DataSet ds = InlineControlInfoProvider.GetInlineControlsForSite(settings.SiteId);

                        if (!DataHelper.DataSourceIsEmpty(ds))
                        {
                            // Log process
                            settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingInlineControls"));

                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Terminate operation if needed
                                if (settings.CancelExport)
                                {
                                    return;
                                }

                                string fileASCX = dr["ControlName"].ToString() + ".ascx";
                                string fileASCXCS = dr["ControlName"].ToString() + ".ascx.cs";
                                string fileASCXVB = dr["ControlName"].ToString() + ".ascx.vb";

                                string fileDestPath = Path.Combine(dirPathDest, fileASCX);
                                string fileDestCSPath = Path.Combine(dirPathDest, fileASCXCS);
                                string fileDestVBPath = Path.Combine(dirPathDest, fileASCXVB);

                                try
                                {
                                    // Create directory where file will be put into
                                    DirectoryHelper.EnsureDiskPath(fileDestPath, null);

                                    CopyFile(Path.Combine(dirPathSource, fileASCX), fileDestPath);
                                    CopyFile(Path.Combine(dirPathSource, fileASCXCS), fileDestCSPath);
                                    CopyFile(Path.Combine(dirPathSource, fileASCXVB), fileDestVBPath);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                catch
                {
                }

                // Purge source save files
                if (Directory.Exists(dirPathDest))
                {
                    PurgeSourceSafeFiles(dirPathDest);
                }
            }
            catch (Exception exc)
            {
                throw new Exception("[ExportProvider.CopyInlineControls]: " + ResHelper.GetString("ExportSite.ErrorInlineControlsCopy") + " Original exception: " + exc.Message);
            }
        }


        /// <summary>
        /// Copies document types icons.
        /// </summary>
        /// <param name="settings">Export settings</param>
        private static void CopyDocTypesIcons(SiteExportSettings settings, bool template)
        {
            if (settings.CancelExport)
            {
                return;
            }

            try
            {
                // Icons are single .gif files in the default theme's CMSDesk icon folder, named
                // after the document type class.
                string dirPathSource = Path.Combine(settings.WebsitePath, "App_Themes\\Default\\Images\\CMSDesk\\Icons");
                string dirPathDest = null;

                if (template)
                {
                    dirPathDest = Path.Combine(settings.TargetPath, settings.SiteName + "\\Data\\DocTypesIcons");
                }
                else
                {
                    dirPathDest = Path.Combine(settings.TargetPath, "tmp\\Data\\DocTypesIcons");
                }

                try
                {
                    // Delete eventual old files first
                    if (Directory.Exists(dirPathDest))
                    {
                        Directory.Delete(dirPathDest, true);
                    }

                    // Export selected
                    if (settings.SiteName == null)
                    {
                        if (settings.SelectedDocumentTypes != null && settings.SelectedDocumentTypes.Length > 0)
                        {
                            // Log process
                            settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingDocTypesIcons"));
                        }

                        // Example: class cms.news maps to cms_news.gif. A missing icon only skips
                        // that class, because every copy failure in this loop is swallowed.
                        foreach (string currentClass in settings.SelectedDocumentTypes)
                        {
                            // Terminate operation if needed
                            if (settings.CancelExport)
                            {
                                return;
                            }
                            try
                            {
                                // Normalize file names
                                string fileName = currentClass.Replace('.', '_') + ".gif";

                                // Construct destination path
                                string fileDestPath = Path.Combine(dirPathDest, fileName);
                                // Construct source path
                                string fileSourcePath = Path.Combine(dirPathSource, fileName);

                                // Create directory to which file will be put to
                                DirectoryHelper.EnsureDiskPath(fileDestPath, null);

                                // Copy file
                                File.Copy(fileSourcePath, fileDestPath, true);

                                // Unset read only attribute
                                UnsetReadonlyAttribute(fileDestPath);
                            }
                            catch
                            {
                            }
                        }
                    }
                    // Export each document type that appears on specific site
                    else
                    {
                        DataSet ds = DataClassInfoProvider.GetClassNamesOnSite(settings.SiteId);

                        if (!DataHelper.DataSourceIsEmpty(ds))
                        {
                            // Log process
                            settings.LogExportState(LogStatusEnum.Info, ResHelper.GetString("ExportSite.CopyingDocTypesIcons"));

                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Terminate operation if needed
                                if (settings.CancelExport)
                                {
                                    return;
                                }

                                try
                                {
                                    // Normalize file names
                                    string className = dr["ClassName"].ToString();
                                    // Site mode uses the class names returned for the site, mapped
                                    // to icon file names in the same way.
                                    string fileName = className.Replace('.', '_') + ".gif";

                                    // Construct destination path
                                    string fileDestPath = Path.Combine(dirPathDest, fileName);
                                    // Construct source path
                                    string fileSourcePath = Path.Combine(dirPathSource, fileName);

                                    // Create directory to which file will be put to
                                    DirectoryHelper.EnsureDiskPath(fileDestPath, null);

                                    // Copy file
                                    File.Copy(fileSourcePath, fileDestPath, true);

                                    // Unset read only attribute
                                    UnsetReadonlyAttribute(fileDestPath);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                // Purge source save files
                if (Directory.Exists(dirPathDest))
                {
                    PurgeSourceSafeFiles(dirPathDest);
                }
            }
            catch (Exception exc)
            {
                throw new Exception("[ExportProvider.CopyDocTypesIcons]: " + ResHelper.GetString("ExportSite.DocTypesIconsCopy") + " Original exception: " + exc.Message);
            }
        }

        #endregion


        #region "Private methods"

        /// <summary>
        /// Escapes single quotes in a value used inside a SQL string literal.
        /// </summary>
        /// <param name="value">Value to escape</param>
        private static string EscapeSqlValue(string value)
        {
            // Doubles single quotes so that a value stays one SQL string literal: O'Brien becomes
            // O''Brien. A null value returns null, which string concatenation in the callers
            // treats as empty.
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }


        /// <summary>
        /// Copies specified content of directory on one location to another.
        /// </summary>
        /// <param name="sourcePath">Source directory</param>
        /// <param name="targetPath">Target directory</param>
        /// <param name="pattern">Only objects matching this pattern will be copied</param>
        private static void CopyDirectoryExport(string sourcePath, string targetPath, string pattern)
        {
            // Recursive copy that keeps the folder structure; each folder's sub-folders are
            // handled before its files, and a missing source does nothing. Attributes of copied
            // files are reset by UnsetReadonlyAttribute, so the later renaming and deleting of the
            // staging tree is not blocked.
            if (Directory.Exists(sourcePath))
            {
                DirectoryInfo source = new DirectoryInfo(sourcePath);

                if (!Directory.Exists(targetPath))
                {
                    DirectoryHelper.CreateDirectory(targetPath);
                }
                foreach (DirectoryInfo dir in source.GetDirectories())
                {
                    CopyDirectoryExport(sourcePath + @"\" + dir.Name, targetPath + @"\" + dir.Name, pattern);
                }

                foreach (FileInfo file in source.GetFiles())
                {
                    // The pattern is matched against the string form of each FileInfo; with
                    // PATTERN, every single-line name matches.
                    Regex r = new Regex(pattern);
                    if (r.IsMatch(file.ToString()))
                    {
                        file.CopyTo(targetPath + @"\" + file.Name, true);
                        // Unset read-only attribute for the newly created file
                        UnsetReadonlyAttribute(targetPath + @"\" + file.Name);
                    }
                }
            }
        }


        /// <summary>
        /// Copies specified content of directory on one location to another.
        /// </summary>
        /// <param name="sourcePath">Source directory</param>
        /// <param name="targetPath">Target directory</param>
        private static void CopySiteFolder(string sourcePath, string targetPath)
        {
            // Same walk as CopyDirectoryExport, without a pattern. Sub-folders named files are
            // skipped at any depth, so CopySiteFolder(settings, template) leaves them out of
            // Data\SiteFolder.
            if (Directory.Exists(sourcePath))
            {
                DirectoryInfo source = new DirectoryInfo(sourcePath);

                if (!Directory.Exists(targetPath))
                {
                    DirectoryHelper.CreateDirectory(targetPath);
                }
                foreach (DirectoryInfo dir in source.GetDirectories())
                {
                    if (dir.Name.ToLower() != FILES_FOLDER)
                    {
                        CopySiteFolder(sourcePath + @"\" + dir.Name, targetPath + @"\" + dir.Name);
                    }
                }

                foreach (FileInfo file in source.GetFiles())
                {
                    file.CopyTo(targetPath + @"\" + file.Name, true);
                    // Unset read-only attribute for the newly created file
                    UnsetReadonlyAttribute(targetPath + @"\" + file.Name);
                }
            }
        }


        /// <summary>
        /// Unsets read-only attributes on files in directory and it's subdirectories
        /// </summary>
        /// <param name="folder">Folder to process</param>
        private static void UnsetReadonlyAttributesDirectory(string folder)
        {
            // Clears read-only on every file below folder, depth-first, ahead of a recursive
            // delete. A missing folder is ignored.
            if (Directory.Exists(folder))
            {
                DirectoryInfo source = new DirectoryInfo(folder);

                foreach (DirectoryInfo dir in source.GetDirectories())
                {
                    UnsetReadonlyAttributesDirectory(folder + @"\" + dir.Name);
                }

                foreach (FileInfo file in source.GetFiles())
                {
                    UnsetReadonlyAttribute(folder + @"\" + file.Name);
                }
            }
        }


        /// <summary>
        /// Deletes all files with '.scc' extension in the specified directory and in its subdirectories.
        /// </summary>
        /// <param name="path">Path to files</param>
        private static void PurgeSourceSafeFiles(string path)
        {
            // The path must exist, because GetDirectories throws otherwise; callers check
            // Directory.Exists first. Sub-folders are purged before this folder's own .scc files.
            string[] pathDirs = Directory.GetDirectories(path);

            // Call method recursively for sub-folders
            foreach (string pathDir in pathDirs)
            {
                PurgeSourceSafeFiles(pathDir);
            }

            // Delete source save files 
            string[] pathScc = Directory.GetFiles(path, "*.scc");
            foreach (string file in pathScc)
            {
                try
                {
                    // Attributes are reset in three ways before deleting, so that a read-only .scc
                    // file can be removed. A file that still cannot be deleted is left in place.
                    File.SetAttributes(file, FileAttributes.Normal);
                    FileInfo fileInfo = new FileInfo(file);
                    fileInfo.Attributes = FileAttributes.Normal;
                    fileInfo.IsReadOnly = false;
                    fileInfo.Delete();
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Unsets read-only attribute to the file on the filepath specified
        /// </summary>
        /// <param name="filePath">Path to file</param>
        private static void UnsetReadonlyAttribute(string filePath)
        {
            // Assigning Temporary replaces the whole attribute set, so read-only, hidden and
            // archive flags are all cleared and only Temporary remains. Throws when the file does
            // not exist, which CopyFile absorbs.
            FileInfo fileInfo = new FileInfo(filePath);
            fileInfo.IsReadOnly = false;
            fileInfo.Attributes = FileAttributes.Temporary;
            File.SetAttributes(filePath, FileAttributes.Temporary);
        }

        #endregion

        /// <summary>
        /// Exports the specified site to the specified file path and to the specified web path.
        /// </summary>
        /// <param name="siteName">Name of site to be exported</param>
        /// <param name="fullExportFilePath">Path to which the exported files will be written</param>
        /// <param name="websitePath">Full physical path of web presentation which contains this site</param>
        /// <param name="template">True -> should not export files which are not necessary to be present in site template</param>
        public static void ExportSite(string siteName, string fullExportFilePath, string websitePath, bool template)
        {
            // Convenience entry point. It builds settings for an existing site, registers a fixed
            // list of XML data files, runs ExportSite(settings, null, template) and then removes
            // TargetPath\tmp. In template mode the output lives under TargetPath\SiteName, which
            // that cleanup does not touch.
            SiteInfo si = SiteInfoProvider.GetSiteInfo(siteName);
            if (si == null)
            {
                // An unknown site name throws before anything is written.
                throw new Exception("[ExportProvider.ExportSiteToFile]: Site with site name '" + siteName + "' doesn't exist!");
            }

            // In template mode no archive is built, so TargetFileName stays null; the directory
            // part always becomes TargetPath. Example: C:\Export\site.zip gives TargetPath
            // C:\Export, TargetFileName site.zip and staging under C:\Export\tmp.
            string exportFile = null;
            if (!template)
            {
                // Get export file name (with extension)
                exportFile = Path.GetFileName(fullExportFilePath);
            }
            string exportPath = Path.GetDirectoryName(fullExportFilePath);

            // Get settings for current site
            SiteExportSettings settings = new SiteExportSettings(si.SiteID, exportPath, exportFile, websitePath);

            // Add export files to export table
            settings.AddToExportTable(@"Data\siteinfo.xml", ExportSchema.SITEINFO_XML);
            // Each entry pairs a path under the staging root with an XML skeleton from
            // ExportSchema, and CreateTemporaryFiles writes one file per entry.
            settings.AddToExportTable(@"Data\settings.xml", ExportSchema.SETTINGS_XML);
            settings.AddToExportTable(@"Data\documenttypes.xml", ExportSchema.DOCUMENTTYPES_XML);
            settings.AddToExportTable(@"Data\systemtables.xml", ExportSchema.SYSTEMTABLES_XML);
            settings.AddToExportTable(@"Data\users.xml", ExportSchema.USERS_XML);
            settings.AddToExportTable(@"Data\modules.xml", ExportSchema.MODULES_XML);
            settings.AddToExportTable(@"Data\roles.xml", ExportSchema.ROLES_XML);
            settings.AddToExportTable(@"Data\globalpermissions.xml", ExportSchema.PERMISSIONS_XML);
            settings.AddToExportTable(@"Data\cultures.xml", ExportSchema.CULTURES_XML);
            settings.AddToExportTable(@"Data\pagetemplates.xml", ExportSchema.PAGETEMPLATES_XML);
            settings.AddToExportTable(@"Data\documents.xml", ExportSchema.DOCUMENTS_XML);
            settings.AddToExportTable(@"Data\emailtemplates.xml", ExportSchema.EMAILTEMPLATES_XML);
            settings.AddToExportTable(@"Data\workflows.xml", ExportSchema.WORKFLOWS_XML);

            // Template exports leave out histories, web parts, translation resources, newsletter
            // subscribers, license keys, staging and web farm servers, and order, customer and
            // address data. History files are added only when settings.ExportDocumentHistory is
            // set.
            if (!template)
            {
                // Add document versions only if document history should also be exported
                if (settings.ExportDocumentHistory)
                {
                    settings.AddToExportTable(@"Data\workflowhistories.xml", ExportSchema.WORKFLOWHISTORIES_XML);
                    settings.AddToExportTable(@"Data\versionhistories.xml", ExportSchema.VERSIONHISTORIES_XML);
                    settings.AddToExportTable(@"Data\attachmenthistories.xml", ExportSchema.ATTACHMENTHISTORIES_XML);
                }

                settings.AddToExportTable(@"Data\webparts.xml", ExportSchema.WEBPARTS_XML);
                settings.AddToExportTable(@"Data\translationresources.xml", ExportSchema.RESOURCES_XML);
            }

            settings.AddToExportTable(@"Data\formusercontrols.xml", ExportSchema.FORMUSERCONTROLS_XML);
            settings.AddToExportTable(@"Data\cssstylesheets.xml", ExportSchema.CSSSTYLESHEETS_XML);
            settings.AddToExportTable(@"Data\attachments.xml", ExportSchema.ATTACHMENTS_XML);
            settings.AddToExportTable(@"Data\inlinecontrols.xml", ExportSchema.INLINECONTROLS_XML);
            settings.AddToExportTable(@"Data\relationships.xml", ExportSchema.RELATIONSHIPS_XML);

            settings.AddToExportTable(@"Data\bizforms.xml", ExportSchema.BIZFORMS_XML);
            settings.AddToExportTable(@"Data\newsletters.xml", ExportSchema.NEWSLETTERS_XML);

            if (!template)
            {
                settings.AddToExportTable(@"Data\newslettersubscribers.xml", ExportSchema.NEWSLETTERSUBSCRIBERS_XML);
                settings.AddToExportTable(@"Data\licensekeys.xml", ExportSchema.LICENSEKEYS_XML);
            }

            settings.AddToExportTable(@"Data\scheduledtasks.xml", ExportSchema.SCHEDULEDTASKS_XML);
            settings.AddToExportTable(@"Data\forums.xml", ExportSchema.FORUMS_XML);
            settings.AddToExportTable(@"Data\forumsubscriptions.xml", ExportSchema.FORUMSUBSCRIPTIONS_XML);
            settings.AddToExportTable(@"Data\countries.xml", ExportSchema.COUNTRIES_XML);

            if (!template)
            {
                settings.AddToExportTable(@"Data\stagingservers.xml", ExportSchema.STAGING_SERVERS_XML);
                settings.AddToExportTable(@"Data\webfarmservers.xml", ExportSchema.WEBFARM_SERVERS_XML);
            }

            settings.AddToExportTable(@"Data\COM\options.xml", ExportSchema.COM_OPTIONS_XML);
            settings.AddToExportTable(@"Data\COM\status.xml", ExportSchema.COM_STATUS_XML);
            settings.AddToExportTable(@"Data\COM\orderstatus.xml", ExportSchema.COM_ORDERSTATUS_XML);
            settings.AddToExportTable(@"Data\COM\exchangetables.xml", ExportSchema.COM_EXCHANGETABLE_XML);
            settings.AddToExportTable(@"Data\COM\currencies.xml", ExportSchema.COM_CURRENCIES_XML);
            settings.AddToExportTable(@"Data\COM\departments.xml", ExportSchema.COM_DEPARTMENTS_XML);
            settings.AddToExportTable(@"Data\COM\manufacturers.xml", ExportSchema.COM_MANUFACTURERS_XML);
            settings.AddToExportTable(@"Data\COM\suppliers.xml", ExportSchema.COM_SUPPLIERS_XML);
            settings.AddToExportTable(@"Data\COM\skus.xml", ExportSchema.COM_SKUS_XML);
            settings.AddToExportTable(@"Data\COM\taxclasses.xml", ExportSchema.COM_TAXCLASSES_XML);
            settings.AddToExportTable(@"Data\COM\discountcoupons.xml", ExportSchema.COM_DISCOUNTCOUPONS_XML);

            if (!template)
            {
                settings.AddToExportTable(@"Data\COM\orderitems.xml", ExportSchema.COM_ORDERITEMS_XML);
                settings.AddToExportTable(@"Data\COM\customers.xml", ExportSchema.COM_CUSTOMERS_XML);
                settings.AddToExportTable(@"Data\COM\addresses.xml", ExportSchema.COM_ADDRESSES_XML);
                settings.AddToExportTable(@"Data\COM\orders.xml", ExportSchema.COM_ORDERS_XML);
            }

            settings.AddToExportTable(@"Data\COM\userrelations.xml", ExportSchema.COM_USERRELATIONS_XML);

            // Export the site
            ExportSite(settings, null, template);

            // Delete all temporary files used by the export process
            DeleteTemporaryFiles(settings);
        }

        /// <summary>
        /// Return a DataSet according to a tag given
        /// </summary>
        /// <param name="tagName">Tag name</param>
        /// <returns>A DataSet containing the wanted objects</returns>
        public static DataSet GetDataSet(string tagName)
        {
            // Maps a tag name to a query that returns all objects of that kind, for example users
            // to cms.user.selectall. The tag names are matched case-sensitively.
            GeneralConnection cn = ConnectionHelper.GetConnection();
            switch (tagName)
            {
                case "types":
                    return cn.ExecuteQuery("cms.class.selectalldocumenttypes", null);

                case "users":
                    return cn.ExecuteQuery("cms.user.selectall", null, "", "");

                case "layouts":
                    return cn.ExecuteQuery("cms.layout.selectall", null, "", "");

                case "pagetemplates":
                    return cn.ExecuteQuery("cms.pagetemplate.selectNotAdhoc", null);

                case "webparts":
                    return cn.ExecuteQuery("cms.webpart.selectall", null, "", "");

                case "containers":
                    return cn.ExecuteQuery("cms.webpartcontainer.selectall", null, "", "");

                case "formusercontrols":
                    return cn.ExecuteQuery("cms.formusercontrol.selectall", null, "", "");

                case "cssstylesheets":
                    return cn.ExecuteQuery("cms.cssstylesheet.selectall", null, "", "");

                case "inlinecontrols":
                    return cn.ExecuteQuery("cms.inlinecontrol.selectall", null, "", "");
            }

            // Any tag not listed above throws, including null.
            throw new Exception("[ExportSettings]: This method is not implemented for tag'" + tagName + "'!");
        }
    }
}
