/*
 * Imports groups of site objects from an unpacked export package into the database: inline
 * controls, CSS style sheets, UI cultures with resource strings, document attachments and their
 * histories, relationship names with relationships, and BizForm classes with their queries, data
 * and form records. Rows come from package files either as DataSets through GetDataSetFromXml or,
 * for attachments and attachment histories, by streaming XML read directly from the package's Data
 * folder. Existing objects are matched by code name and then inserted, overwritten or left alone
 * according to the settings. Source-to-new ID pairs are recorded in static hash tables that later
 * steps read, so the document, tree node and version history maps must be filled before the
 * attachment and relationship steps run. A failing row is logged and rethrown, which ends the
 * step, and a cancel request makes a method return at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

using CMS.DataEngine;
using CMS.DataProviderSQL;
using CMS.EventLog;
using CMS.EmailEngine;
using CMS.PortalEngine;
using CMS.SettingsProvider;
using CMS.ResourceManager;
using CMS.SiteProvider;
using CMS.TreeEngine;
using CMS.DocumentEngine;
using CMS.FileManager;
using CMS.FormEngine;
using CMS.GlobalHelper;
using CMS.CMSHelper;
using CMS.LicenseProvider;
using CMS.WorkflowEngine;
using CMS.Staging;
using CMS.Synchronization;
using CMS.Ecommerce;
using CMS.CMSEcommerce;
using CMS.Forums;

namespace CMS.ImportExport
{
    /// <summary>
    /// Import provider
    /// </summary>
    public static partial class ImportProvider
    {
        #region "Inline controls"

        /// <summary>
        /// Sets the inline controls into database.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetInlineControls(SiteImportSettings settings)
        {
            // Cancel the process if required
            if (settings.CancelImport)
            {                
                return;
            }

            // InitAction runs only after the cancel check, so a cancelled import never opens this
            // step.
            InitAction(settings);

            // Sets the data into database
            DataSet ds = GetDataSetFromXml(settings, "inlinecontrols.xml.export", "inlinecontrols");
            // When GetDataSetFromXml returns null, no row is processed and the method goes
            // straight to EndAction.
            if (ds != null)
            {
                // Set new log
                UpdateLog(settings, "Importing inline controls", false);

                string controlName;
                // This is the control's ID in the target database. It stays 0 when the control
                // neither exists nor gets inserted, and 0 later prevents binding it to the site.
                int controlId = 0;
                bool importSelected;

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Cancel the process if required
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Names are lower-cased before both the selection lookup and the existence
                    // check, so a control named 'MyControl' in the package is looked up as
                    // 'mycontrol'.
                    controlName = dr["ControlName"].ToString().ToLower();

                    try
                    {
                        // The ID is reset for each row so an ID from the previous control cannot
                        // leak into this control's site binding.
                        controlId = 0;
                        // Array.IndexOf uses exact string equality, so SelectedInlineControls must
                        // hold lower-case names to match the lower-cased control name.
                        importSelected = ((settings.SelectedInlineControls != null) && (Array.IndexOf(settings.SelectedInlineControls, controlName) != -1)) ? true : false;

                        // Check if control already exists
                        InlineControlInfo existingEm = InlineControlInfoProvider.GetInlineControlInfo(controlName);
                        if (existingEm != null)
                        {
                            // An existing control keeps its ID even when it is not selected, so it
                            // is still bound to the new site below.
                            controlId = existingEm.ControlID;
                        }

                        // If not set, import it
                        if (settings.IsWebTemplate || importSelected || settings.OverwriteAll)
                        {
                            // A row reaches the database only for a web template import, a
                            // selected control or OverwriteAll; otherwise at most the site binding
                            // happens.
                            if (existingEm != null)
                            {
                                // Without OverwriteAllowed an existing control is left unchanged,
                                // but its ID is still used for the site binding.
                                if (settings.OverwriteAllowed)
                                {
                                    // Update existing
                                    InlineControlInfo einfo = new InlineControlInfo(dr);
                                    // Copying the existing ID into the new object makes
                                    // SetInlineControlInfo update that record instead of inserting
                                    // another one.
                                    einfo.ControlID = existingEm.ControlID;

                                    // Perform update
                                    InlineControlInfoProvider.SetInlineControlInfo(einfo);

                                    // Copy files
                                    if ((!settings.IsWebTemplate || !settings.SiteIsFirst) && !settings.IsPartOfInstallation)
                                    {
                                        // Files are copied unless this is the first site from a
                                        // web template or the import is part of installation. For
                                        // example, IsWebTemplate and SiteIsFirst both true give
                                        // (false || false) and skip the copy. A regular package
                                        // with IsPartOfInstallation false copies the .ascx file.
                                        CopyInlineControlFile(settings, controlName + ".ascx");
                                    }
                                }
                            }
                            else
                            {
                                // Insert new record
                                InlineControlInfo einfo = new InlineControlInfo(dr);
                                // ID 0 makes SetInlineControlInfo insert a new record, and the
                                // generated ID is read back from the same object afterwards.
                                einfo.ControlID = 0;

                                // Perform update
                                InlineControlInfoProvider.SetInlineControlInfo(einfo);
                                // The new ID is needed for the site binding further down.
                                controlId = einfo.ControlID;

                                // Copy files
                                if (!settings.IsWebTemplate || !settings.SiteIsFirst)
                                {
                                    // This is the same copy rule as on the update path, written as
                                    // two nested conditions.
                                    if (!settings.IsPartOfInstallation)
                                    {
                                        CopyInlineControlFile(settings, controlName + ".ascx");
                                    }
                                }
                            }
                        }

                        // Binding is skipped when only settings are imported or when no control ID
                        // is known, for example a new control that was not selected.
                        if (!settings.ImportOnlySettings && (controlId != 0))
                        {
                            // Assign the inline control to required site
                            InlineControlInfoProvider.AddInlineControlToSite(controlId, settings.NewSiteId);
                        }
                    }
                    catch (Exception ex)
                    {
                        // On failure the exception hook runs and the error is logged with the
                        // control name. The exception is then rethrown with the same message and
                        // the original as inner exception, so no later row is processed.
                        ExceptionAction(settings);

                        UpdateErrorLog(settings, "Importing inline control '" + controlName + "'", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
                // ImportObjectType receives the inline control object type and the whole loaded
                // DataSet once every row has been handled.
                ImportObjectType(settings, InlineControlInfo.OBJECT_TYPE, ds);
            }

            EndAction(settings);
        }

        #endregion


        #region "CSS style sheets"

        /// <summary>
        /// Adds the selected proceeded CSS style sheets into site
        /// </summary>
        /// <param name="settings">Import settings</param>
        /// <param name="proceededCssStyles">Proceeded CSS styles</param>
        public static void AddCssStyleSheetsToSite(SiteImportSettings settings, ArrayList proceededCssStyles)
        {
            int styleSheetId;

            // Add the records to the site
            foreach (object o in proceededCssStyles)
            {
                // SetCssStyleSheets fills such a list with IDs of existing and newly inserted
                // style sheets, so calling it first with the same list supplies the IDs bound
                // here. Each boxed entry is converted back to int.
                styleSheetId = Convert.ToInt32(o);
                // Every listed style sheet is bound to settings.NewSiteId. No ImportOnlySettings
                // check is made here.
                CssStylesheetInfoProvider.AddCssStylesheetToSite(styleSheetId, settings.NewSiteId);
            }

            // A full garbage collection is forced once all bindings are added.
            GC.Collect();
        }


        /// <summary>
        /// Sets the CSS style sheets into database.
        /// </summary>
        /// <param name="settings">Import settings</param>
        /// <param name="proceededCssStyles">Proceeded CSS styles</param>
        public static void SetCssStyleSheets(SiteImportSettings settings, ArrayList proceededCssStyles)
        {
            // Cancel the process if required
            if (settings.CancelImport)
            {                
                return;
            }

            InitAction(settings);

            // Sets the data into database
            DataSet ds = GetDataSetFromXml(settings, "cssstylesheets.xml.export", "cssstylesheets");
            if (ds != null)
            {
                // Set new log
                UpdateLog(settings, "Importing CSS stylesheets", false);

                string styleSheetName;
                // This ID is stored in cssStylesHashTable for every row, including 0 when the
                // sheet neither exists nor gets inserted.
                int cssId = 0;
                bool importSelected;

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Cancel the process if required
                    if (settings.CancelImport)
                    {
                        return;
                    }
                    // The name is lower-cased for both the lookup and the selection test, so
                    // SelectedCssStyles must hold lower-case names.
                    styleSheetName = dr["StyleSheetName"].ToString().ToLower();

                    try
                    {
                        // The ID is reset per row so a previous sheet's ID is not recorded for
                        // this row.
                        cssId = 0;
                        importSelected = ((settings.SelectedCssStyles != null) && (Array.IndexOf(settings.SelectedCssStyles, styleSheetName) != -1)) ? true : false;

                        // Check if CSS style sheet already exists
                        CssStylesheetInfo existingEm = CssStylesheetInfoProvider.GetCssStylesheetInfo(styleSheetName);
                        if (existingEm != null)
                        {
                            cssId = existingEm.StylesheetID;
                            // Existing sheets are added to the list here, before the import
                            // decision. They are therefore bound to the site even when not
                            // selected or overwritten, and an overwritten sheet is not added a
                            // second time.
                            proceededCssStyles.Add(cssId);
                        }

                        // If not set, import it
                        if (settings.IsWebTemplate || importSelected || settings.OverwriteAll)
                        {
                            // Updating requires both the import condition above and
                            // OverwriteAllowed; otherwise the existing sheet is kept as it is.
                            if (existingEm != null)
                            {
                                if (settings.OverwriteAllowed)
                                {
                                    // Update existing
                                    CssStylesheetInfo eim = new CssStylesheetInfo(dr);
                                    eim.StylesheetID = existingEm.StylesheetID;
                                    // Both the update and the insert clear the three checked-out
                                    // fields, so the imported sheet is never recorded as checked
                                    // out by a user, file or machine.
                                    eim.StylesheetCheckedOutByUserID = 0;
                                    eim.StylesheetCheckedOutFilename = "";
                                    eim.StylesheetCheckedOutMachineName = "";

                                    // Perform update
                                    CssStylesheetInfoProvider.SetCssStylesheetInfo(eim);

                                    // Copy skin files
                                    if ((!settings.IsWebTemplate || !settings.SiteIsFirst) && !settings.IsPartOfInstallation)
                                    {
                                        // CopySkinFolder gets the lower-cased style sheet name,
                                        // under the same web template and installation rule used
                                        // for inline control files.
                                        CopySkinFolder(settings, styleSheetName);
                                    }
                                }
                            }
                            else
                            {
                                // Insert new record
                                CssStylesheetInfo eim = new CssStylesheetInfo(dr);
                                // ID 0 makes SetCssStylesheetInfo insert, and the generated ID is
                                // read back afterwards.
                                eim.StylesheetID = 0;
                                eim.StylesheetCheckedOutByUserID = 0;
                                eim.StylesheetCheckedOutFilename = "";
                                eim.StylesheetCheckedOutMachineName = "";

                                // Perform update
                                CssStylesheetInfoProvider.SetCssStylesheetInfo(eim);
                                // At the end of the row, cssId is stored in cssStylesHashTable
                                // under the source StyleSheetID. For example, source 12 inserted
                                // as 40 gives the pair 12 → 40.
                                cssId = eim.StylesheetID;

                                // Copy skin files
                                if (!settings.IsWebTemplate || !settings.SiteIsFirst)
                                {
                                    if (!settings.IsPartOfInstallation)
                                    {
                                        CopySkinFolder(settings, styleSheetName);
                                    }
                                }
                                // A new sheet enters the list only after insertion, with its
                                // generated ID. A sheet that does not exist and is not selected is
                                // never listed.
                                proceededCssStyles.Add(eim.StylesheetID);
                            }
                        }

                        // Save new ID
                        cssStylesHashTable[Convert.ToInt32(dr["StyleSheetID"])] = cssId;
                    }
                    catch (Exception ex)
                    {
                        // Any failure is logged with the style sheet name and rethrown, which
                        // stops the remaining rows.
                        ExceptionAction(settings);

                        UpdateErrorLog(settings, "Importing CSS style sheet '" + styleSheetName + "'", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            EndAction(settings);
        }

        #endregion


        #region "Translations"

        /// <summary>
        /// Sets the translation resources and UI cultures.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetTranslationResourcesAndUICultures(SiteImportSettings settings)
        {
            // Cancel the process if required
            if (settings.CancelImport)
            {                
                return;
            }

            // Initialize import
            InitAction(settings);

            // Load the data from XML
            DataSet ds = GetDataSetFromXml(settings, "translationresources.xml.export", "uicultures");

            #region "UI Cultures"

            // Sets the data into database
            if (ds != null)
            {
                // Set new log
                UpdateLog(settings, "Importing UI cultures", false);

                string uiCultureCode;
                int uiCultureId;
                // Both variables are declared outside the loop but are reset or replaced for each
                // row.
                UICultureInfo existing = null;
                UICultureInfo newUIc = null;

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Cancel the process if required
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // UI culture codes are used as they stand, without lower-casing, and no
                    // selection list filters them.
                    uiCultureCode = dr["UICultureCode"].ToString();

                    // Both values are reset per row, so a failed lookup below counts as a missing
                    // culture instead of reusing the previous row's result.
                    uiCultureId = 0;
                    existing = null;

                    // Any exception from the lookup is swallowed and leaves existing null, so the
                    // culture is then inserted as new.
                    try
                    {
                        // Check if UI culture already exists
                        existing = UICultureInfoProvider.GetUICultureInfo(uiCultureCode);
                    }
                    catch
                    {
                        // Over API
                    }

                    try
                    {
                        // Each row is either updated when OverwriteAllowed is set, kept when it is
                        // not, or inserted when missing.
                        if (existing != null)
                        {
                            uiCultureId = existing.UICultureID;
                            if (settings.OverwriteAllowed)
                            {
                                // Update existing
                                newUIc = new UICultureInfo(dr);
                                // The existing ID makes SetUICultureInfo update the stored
                                // culture.
                                newUIc.UICultureID = existing.UICultureID;

                                // Perform update
                                UICultureInfoProvider.SetUICultureInfo(newUIc);
                            }
                        }
                        else
                        {
                            // Insert new record
                            newUIc = new UICultureInfo(dr);
                            // ID 0 causes insertion. The generated ID is then recorded in
                            // uiCulturesHashTable under the source UICultureID.
                            newUIc.UICultureID = 0;

                            UICultureInfoProvider.SetUICultureInfo(newUIc);
                            uiCultureId = newUIc.UICultureID;
                        }

                        // Save new ID
                        uiCulturesHashTable[Convert.ToInt32(dr["UICultureID"])] = uiCultureId;
                    }
                    catch (Exception ex)
                    {
                        // A failing culture is logged with its code and rethrown, ending the whole
                        // method before resource strings are read.
                        ExceptionAction(settings);

                        UpdateErrorLog(settings, "Importing UI culture '" + uiCultureCode + "'", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            #endregion


            #region "Resource strings and translations"

            // Sets the data into database
            ds = GetDataSetFromXml(settings, "translationresources.xml.export", "translationstrings");
            // The second table, translationstrings, is loaded from the same file into the reused
            // ds variable.
            if (ds != null)
            {
                // Set new log
                UpdateLog(settings, "Importing resource strings and translations", false);

                string codeName;
                string uiCultureCode;
                int translationId;

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Cancel the process if required
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // A resource string is identified by the pair of key and UI culture code, so
                    // the same key in two cultures is two separate records.
                    codeName = dr["StringKey"].ToString();
                    uiCultureCode = dr["UICultureCode"].ToString();

                    try
                    {
                        ResourceStringInfo existingRsi = null;
                        // GetStringStrictly acts as an existence test for the key and culture. The
                        // full ResourceStringInfo is fetched only when it returns a value;
                        // otherwise the row is inserted.
                        if (SqlResourceManager.GetStringStrictly(dr["StringKey"].ToString(), dr["UICultureCode"].ToString()) != null)
                        {
                            existingRsi = SqlResourceManager.GetResourceStringInfo(codeName, uiCultureCode);
                        }

                        if (existingRsi != null)
                        {
                            translationId = existingRsi.StringId;
                            if (settings.OverwriteAllowed)
                            {
                                // Update existing
                                ResourceStringInfo rsi = new ResourceStringInfo(dr);
                                // The existing StringId makes SetResourceStringInfo update that
                                // translation when overwriting is allowed.
                                rsi.StringId = existingRsi.StringId;

                                // Perform update
                                SqlResourceManager.SetResourceStringInfo(rsi);
                            }
                        }
                        else
                        {
                            // Insert new record
                            ResourceStringInfo rsi = new ResourceStringInfo(dr);
                            // StringId 0 makes SetResourceStringInfo insert a new string for this
                            // key and culture.
                            rsi.StringId = 0;

                            SqlResourceManager.SetResourceStringInfo(rsi);
                            translationId = rsi.StringId;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error log names both the string key and the culture, and the rethrow
                        // stops the remaining strings.
                        ExceptionAction(settings);

                        UpdateErrorLog(settings, "Importing resurce string '" + codeName + "' for UI culture '" + uiCultureCode + "'", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }
            // A full garbage collection is forced after all translation rows are written.
            GC.Collect();

            #endregion


            EndAction(settings);
        }

        #endregion


        #region "Attachments"

        /// <summary>
        /// Imports the attachments
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetAttachments(SiteImportSettings settings)
        {
            // Cancel the process if required
            if (settings.CancelImport)
            {
                return;
            }

            InitAction(settings);
            // Attachments are not loaded through GetDataSetFromXml; the file is read forward with
            // XmlReader.
            string fileName = "attachments.xml.export";

            // The path is built by plain concatenation, so SourceFilePath must end with a
            // directory separator; a SourceFilePath of 'pkg\' gives
            // 'pkg\Data\attachments.xml.export'.
            string xmlPath = settings.SourceFilePath + "Data\\" + fileName;

            // Without the file, the step does nothing but call EndAction.
            if (File.Exists(xmlPath))
            {
                // Reading forward means only the current row's values, including its decoded
                // binary, are built up at a time.
                using (XmlReader reader = XmlReader.Create(new StreamReader(xmlPath)))
                {
                    // Skip header and to the first node
                    reader.ReadStartElement("attachments");
                    // Whitespace and other non-element nodes are skipped until an element or an
                    // end tag. An end tag here means the attachments element is empty and nothing
                    // is imported.
                    while ((reader.NodeType != XmlNodeType.Element) && (reader.NodeType != XmlNodeType.EndElement) && (reader.ReadState == ReadState.Interactive))
                    {
                        reader.Read();
                    }

                    // If there are data - start reading
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Dataset
                        reader.ReadStartElement("NewDataSet");

                        // One connection is shared by the AttachmentManager and every
                        // AttachmentInfo created below.
                        GeneralConnection cn = ConnectionHelper.GetConnection();
                        AttachmentManager am = new AttachmentManager(cn);

                        // WebRootFullPath is set on the AttachmentManager type, not on the am
                        // instance, before any attachment is stored.
                        AttachmentManager.WebRootFullPath = settings.WebsitePath;

                        // Include info about attachment in log
                        UpdateLog(settings, "Importing attachments", false);

                        // Read all the attachments
                        while (reader.ReadState != ReadState.EndOfFile)
                        {
                            // Find begin of element
                            while ((reader.NodeType != XmlNodeType.Element) && (reader.NodeType != XmlNodeType.EndElement) && (reader.ReadState == ReadState.Interactive))
                            {
                                // Whitespace between rows is skipped so the next check sees a row
                                // start or the closing NewDataSet tag.
                                reader.Read();
                            }

                            // If data import data
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                // The row element is entered whatever its name, but the row is
                                // closed only by an end tag named table, compared
                                // case-insensitively.
                                reader.ReadStartElement();
                                // Each row starts from a fresh AttachmentInfo bound to the shared
                                // connection.
                                AttachmentInfo pai = new AttachmentInfo(cn);

                                // readingTable turns true once the row's closing tag is handled,
                                // which ends the loop over the row's column elements.
                                bool readingTable = false;
                                while (!readingTable)
                                {
                                    // Cancel the process if required
                                    if (settings.CancelImport)
                                    {
                                        // Cancelling mid-row returns without storing the partly
                                        // read attachment and without calling EndAction.
                                        return;
                                    }

                                    // Find begin of tag
                                    while ((reader.NodeType != XmlNodeType.Element) && (reader.NodeType != XmlNodeType.EndElement) && (reader.ReadState == ReadState.Interactive))
                                    {
                                        reader.Read();
                                    }

                                    // Data
                                    if (reader.NodeType == XmlNodeType.Element)
                                    {
                                        // Each column is a simple element whose name is the column
                                        // name and whose text is its value; for example,
                                        // <AttachmentName>a.png</AttachmentName> sets
                                        // AttachmentName to 'a.png'.
                                        string elname = reader.Name;
                                        reader.ReadStartElement();
                                        string val = reader.ReadContentAsString();
                                        reader.ReadEndElement();

                                        switch (elname.ToLower())
                                        {
                                            // The attachmentbinary column holds Base64 text and is
                                            // decoded to a byte array. Every other column is
                                            // stored as the string read.
                                            case "attachmentbinary":
                                                DataHelper.SetDataRowValue(pai.DataClass.DataRow, elname, Convert.FromBase64String(val));
                                                break;
                                            default:
                                                DataHelper.SetDataRowValue(pai.DataClass.DataRow, elname, val);
                                                break;
                                        }
                                    }
                                    // End of row
                                    else if (reader.NodeType == XmlNodeType.EndElement)
                                    {
                                        // Other end tags reached here are passed over, and reading
                                        // continues until the table end tag.
                                        if (reader.Name.ToLower() == "table")
                                        {
                                            reader.ReadEndElement();

                                            try
                                            {
                                                // The GUID string keys both the target path in the
                                                // new site and the file's relative path inside the
                                                // package.
                                                string attachmentGuid = pai.AttachmentGUID.ToString();

                                                // Get file path
                                                string filePath = AttachmentManager.GetFilePhysicalPath(settings.NewSiteName, attachmentGuid, pai.AttachmentExtension);
                                                // The package keeps the binary under
                                                // Data\Attachments\files\ at the relative path
                                                // AttachmentManager builds from the GUID and
                                                // extension; .export is appended when it is read.
                                                string sourceFilePath = Path.Combine(settings.SourceFilePath, "Data\\Attachments\\files\\" + AttachmentManager.GetFileRelativePath(attachmentGuid, pai.AttachmentExtension));

                                                // Get binary data from file if exists
                                                if (pai.AttachmentBinary == null)
                                                {
                                                    // The file is used only when the row carried no
                                                    // attachmentbinary column. A missing file makes
                                                    // ReadAllBytes throw, and the outer catch logs and
                                                    // rethrows that.
                                                    pai.AttachmentBinary = File.ReadAllBytes(sourceFilePath + ".export");
                                                }

                                                // Add attachment to database
                                                pai.AttachmentID = 0;
                                                // AttachmentID was cleared just above so the record
                                                // is inserted. The document ID is remapped through
                                                // documentsHashTable, which the document import must
                                                // fill first. A source document with no entry gives
                                                // Convert.ToInt32(null), which is 0.
                                                pai.AttachmentDocumentID = Convert.ToInt32(documentsHashTable[pai.AttachmentDocumentID]);
                                                try
                                                {
                                                    am.SetAttachmentInfo(pai);
                                                }
                                                catch (PermissionException e)
                                                {
                                                    // A PermissionException does not stop the import. A
                                                    // formatted warning is added to
                                                    // PermissionWarningMessages with the source file
                                                    // name, its folder, the target folder and the
                                                    // .export suffix, and reading continues with the
                                                    // next row.
                                                    settings.PermissionWarningMessages.Add(string.Format(ResHelper.GetString("ImportProvider.PermissionErrorFile"), Path.GetFileName(sourceFilePath) + ".export", Path.GetDirectoryName(sourceFilePath), Path.GetDirectoryName(filePath), ".export"));
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Any other failure is logged with the attachment
                                                // name and rethrown, ending the step.
                                                ExceptionAction(settings);

                                                UpdateErrorLog(settings, "Importing attachment '" + pai.AttachmentName + "'", ex.Message, ex.StackTrace);
                                                throw new Exception(ex.Message, ex);
                                            }

                                            // Setting readingTable ends the row only after the
                                            // record has been handled.
                                            readingTable = true;
                                        }
                                    }
                                }
                            }
                            // If end of file -> stop
                            else if ((reader.NodeType == XmlNodeType.EndElement) && (reader.Name.ToLower() == "newdataset"))
                            {
                                // The NewDataSet end tag ends the row loop; the outer while also
                                // stops at end of file.
                                reader.ReadEndElement();
                                break;
                            }
                        }
                    }
                    reader.Close();
                }
            }
            EndAction(settings);
        }


        /// <summary>
        /// Imports the attachment history
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetAttachmentHistory(SiteImportSettings settings)
        {
            InitAction(settings);
            string fileName = "attachmenthistories.xml.export";

            // The same concatenation rule applies: SourceFilePath needs a trailing separator.
            string xmlPath = settings.SourceFilePath + "Data\\" + fileName;

            if (File.Exists(xmlPath))
            {
                using (XmlReader reader = XmlReader.Create(new StreamReader(xmlPath)))
                {
                    // This connection serves both the history rows and the version links made at
                    // the end.
                    GeneralConnection cn = ConnectionHelper.GetConnection();

                    // Skip header and to the first node
                    reader.ReadStartElement("attachmenthistories");
                    // The rows sit in a histories element inside attachmenthistories. The same
                    // file also holds a relations table that is read after the stream is closed.
                    reader.ReadStartElement("histories");
                    while ((reader.NodeType != XmlNodeType.Element) && (reader.NodeType != XmlNodeType.EndElement) && (reader.ReadState == ReadState.Interactive))
                    {
                        reader.Read();
                    }

                    // If there are data - start reading
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Dataset
                        reader.ReadStartElement("NewDataSet");

                        // Include info about attachment in log
                        UpdateLog(settings, "Importing attachment histories", false);

                        // Read all the attachment histories
                        while (reader.ReadState != ReadState.EndOfFile)
                        {
                            // Find begin of element
                            while ((reader.NodeType != XmlNodeType.Element) && (reader.NodeType != XmlNodeType.EndElement) && (reader.ReadState == ReadState.Interactive))
                            {
                                reader.Read();
                            }

                            // If data import data
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                reader.ReadStartElement();
                                // Each row is collected in a generic DataClass of
                                // cms.attachmenthistory rather than a typed info object.
                                DataClass dci = new DataClass("cms.attachmenthistory", cn);

                                bool readingTable = false;
                                while (!readingTable)
                                {
                                    // Cancel the process if required
                                    if (settings.CancelImport)
                                    {
                                        return;
                                    }

                                    // Find begin of tag
                                    while ((reader.NodeType != XmlNodeType.Element) && (reader.NodeType != XmlNodeType.EndElement) && (reader.ReadState == ReadState.Interactive))
                                    {
                                        reader.Read();
                                    }

                                    // Data
                                    if (reader.NodeType == XmlNodeType.Element)
                                    {
                                        // As with attachments, each child element names a column
                                        // and its text is the value, with attachmentbinary decoded
                                        // from Base64.
                                        string elname = reader.Name;
                                        reader.ReadStartElement();
                                        string val = reader.ReadContentAsString();
                                        reader.ReadEndElement();

                                        switch (elname.ToLower())
                                        {
                                            case "attachmentbinary":
                                                DataHelper.SetDataRowValue(dci.DataRow, elname, Convert.FromBase64String(val));
                                                break;
                                            default:
                                                DataHelper.SetDataRowValue(dci.DataRow, elname, val);
                                                break;
                                        }
                                    }
                                    // End of row
                                    else if (reader.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (reader.Name.ToLower() == "table")
                                        {
                                            reader.ReadEndElement();

                                            try
                                            {
                                                // Save original ID
                                                int origHistoryId = Convert.ToInt32(dci.GetValue("AttachmentHistoryID"));

                                                // The source ID is read just above before it is
                                                // cleared. Clearing it makes Insert create a new
                                                // record, and the saved ID is needed for the map
                                                // below.
                                                dci.SetValue("AttachmentHistoryID", 0);

                                                int srcDocumentId = Convert.ToInt32(dci.GetValue("AttachmentDocumentID"));
                                                // ValidationHelper.GetInteger with default 0 turns a
                                                // missing documentsHashTable entry into 0, so
                                                // documents must be imported first.
                                                int newDocumentId = ValidationHelper.GetInteger(documentsHashTable[srcDocumentId], 0);

                                                // History rows whose document was not imported are
                                                // not inserted.
                                                if (newDocumentId != 0)
                                                {
                                                    // Update to new document ID
                                                    dci.SetValue("AttachmentDocumentID", newDocumentId);
                                                    dci.Insert();
                                                }
                                                // Every row gets a map entry. After Insert this is
                                                // the new ID; for a skipped row it is still the 0
                                                // set above. For example, source 7 with no imported
                                                // document maps 7 → 0 and is ignored by the
                                                // relations pass.
                                                attachmentHistoriesHashTable[origHistoryId] = dci.GetValue("AttachmentHistoryID");
                                            }
                                            catch (Exception ex)
                                            {
                                                ExceptionAction(settings);

                                                UpdateErrorLog(settings, "Importing attachment history '" + dci.GetValue("AttachmentName").ToString() + "'", ex.Message, ex.StackTrace);
                                                throw new Exception(ex.Message, ex);
                                            }
                                            // readingTable ends this row's loop, and the next row
                                            // starts with a new DataClass.
                                            readingTable = true;
                                        }
                                    }
                                }
                            }
                            // If end of file -> stop
                            else if ((reader.NodeType == XmlNodeType.EndElement) && (reader.Name.ToLower() == "newdataset"))
                            {
                                reader.ReadEndElement();
                                break;
                            }
                        }
                    }
                    // The reader is closed before the same file is opened again as a DataSet for
                    // its relations table.
                    reader.Close();

                    // Process attachment histories relations
                    DataSet ds = GetDataSetFromXml(settings, "attachmenthistories.xml.export", "relations");
                    if (ds != null)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Cancel the process if required
                            if (settings.CancelImport)
                            {
                                return;
                            }

                            // Version histories are translated through versionHistoriesHashTable,
                            // which an earlier step must fill, and attachment histories through
                            // the map built above. A missing entry converts to 0.
                            int versionHistoryId = Convert.ToInt32(versionHistoriesHashTable[Convert.ToInt32(dr["VersionHistoryID"])]);
                            int attachmentHistoryId = Convert.ToInt32(attachmentHistoriesHashTable[Convert.ToInt32(dr["AttachmentHistoryID"])]);
                            // A link is added only when both sides were imported; a 0 on either
                            // side means that side has no counterpart in the target.
                            if ((versionHistoryId != 0) && (attachmentHistoryId != 0))
                            {
                                // Update the link
                                VersionManager.AddAttachmentToVersion(versionHistoryId, attachmentHistoryId, cn);
                            }
                        }
                    }
                    // A full garbage collection is forced after the relations are processed.
                    GC.Collect();
                }
            }
            EndAction(settings);
        }

        #endregion


        #region "Relationship names"

        /// <summary>
        /// Sets the relationship names into database.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetRelationshipNames(SiteImportSettings settings)
        {
            // Cancel the process if required
            if (settings.CancelImport)
            {                
                return;
            }

            InitAction(settings);

            // Sets the data into database
            DataSet ds = GetDataSetFromXml(settings, "relationships.xml.export", "names");
            if (ds != null)
            {
                // Set new log
                UpdateLog(settings, "Importing relaitonship names", false);

                string relationshipName;
                int relationshipNameId;
                bool importSelected;

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Cancel the process if required
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The name is lower-cased, so SelectedRelationshipNames must hold lower-case
                    // names to be matched by Array.IndexOf.
                    relationshipName = dr["RelationshipName"].ToString().ToLower();

                    try
                    {
                        // The ID is reset per row so the map entry and site binding never carry a
                        // previous row's ID.
                        relationshipNameId = 0;
                        importSelected = ((settings.SelectedRelationshipNames != null) && (Array.IndexOf(settings.SelectedRelationshipNames, relationshipName) != -1)) ? true : false;

                        // Check if relationship name already exists
                        RelationshipNameInfo existing = RelationshipNameInfoProvider.GetRelationshipNameInfo(relationshipName);
                        if (existing != null)
                        {
                            // An existing name keeps its ID even when it is not selected, so it is
                            // still bound to the site and mapped.
                            relationshipNameId = existing.RelationshipNameId;
                        }

                        // If not set, import it
                        if (settings.IsWebTemplate || importSelected || settings.OverwriteAll)
                        {
                            if (existing != null)
                            {
                                // Without OverwriteAllowed the existing relationship name is kept
                                // unchanged.
                                if (settings.OverwriteAllowed)
                                {
                                    // Update existing
                                    RelationshipNameInfo rni = new RelationshipNameInfo(dr);
                                    // The existing ID makes SetRelationshipNameInfo update that
                                    // record.
                                    rni.RelationshipNameId = existing.RelationshipNameId;

                                    // Perform update
                                    RelationshipNameInfoProvider.SetRelationshipNameInfo(rni);
                                }
                            }
                            else
                            {
                                // Insert new record
                                RelationshipNameInfo rni = new RelationshipNameInfo(dr);
                                rni.RelationshipNameId = 0;

                                // Perform update
                                RelationshipNameInfoProvider.SetRelationshipNameInfo(rni);
                                // The inserted record's ID is read back. The final
                                // relationshipNameId goes into relationshipNamesHashTable under
                                // the source RelationshipNameID, with 0 for names neither present
                                // nor inserted.
                                relationshipNameId = rni.RelationshipNameId;
                            }
                        }

                        // Any known ID is bound to the new site; this binding has no
                        // ImportOnlySettings condition.
                        if (relationshipNameId != 0)
                        {
                            // Assign the relationship name to required site
                            RelationshipNameInfoProvider.AddRelationshipNameToSite(relationshipNameId, settings.NewSiteId);
                        }

                        // Save new ID
                        relationshipNamesHashTable[Convert.ToInt32(dr["RelationshipNameID"])] = relationshipNameId;
                    }
                    catch (Exception ex)
                    {
                        // A failing name is logged and rethrown, so relationships are not imported
                        // at all.
                        ExceptionAction(settings);

                        UpdateErrorLog(settings, "Importing relaitonship name '" + relationshipName + "'", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            #region "Relationships"

            // Sets the data into database
            ds = GetDataSetFromXml(settings, "relationships.xml.export", "relationships");
            // Relationships come from a second table of the same file. This runs after the names
            // loop, so relationshipNamesHashTable already holds this package's names.
            if (ds != null)
            {
                int leftNodeId;
                int rightNodeId;
                int relationshipNameId;

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Cancel the process if required
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Node IDs are remapped through treeHashTable, so document tree nodes must be
                    // imported before this step; a node with no entry converts to 0.
                    leftNodeId = Convert.ToInt32(treeHashTable[Convert.ToInt32(dr["LeftNodeID"])]);
                    rightNodeId = Convert.ToInt32(treeHashTable[Convert.ToInt32(dr["RightNodeID"])]);
                    relationshipNameId = Convert.ToInt32(relationshipNamesHashTable[Convert.ToInt32(dr["RelationshipNameID"])]);

                    // A relationship is created only when both nodes and the name map to nonzero
                    // IDs. For example, a left node that was not imported yields 0 and the row is
                    // skipped without logging.
                    if ((relationshipNameId != 0) && (rightNodeId != 0) && (leftNodeId != 0))
                    {
                        // Add the relationship
                        RelationshipProvider.AddRelationship(leftNodeId, rightNodeId, relationshipNameId);
                    }
                }
            }
            GC.Collect();

            #endregion


            EndAction(settings);
        }

        #endregion


        #region "BizForms"

        /// <summary>
        /// Sets the bizforms into database.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetBizForms(SiteImportSettings settings)
        {
            // Cancel the process if required
            if (settings.CancelImport)
            {                
                return;
            }

            // Check the license for bizforms
            if (LicenseHelper.CheckFeature(settings.CurrentUrl, FeatureEnum.BizForms))
            {
                // Without the BizForms license feature for settings.CurrentUrl, the method does
                // nothing at all, not even InitAction.
                InitAction(settings);
                // Maps each source ClassID to the ClassID created in this run.
                Hashtable newClassIDs = new Hashtable();
                // Maps each original class name, which is also the name of its data table in the
                // DataSet, to the name actually created.
                Hashtable newClassNames = new Hashtable();
                // Holds source ClassIDs of the classes created in this run. Only forms on these
                // classes are imported at the end.
                ArrayList existingFormClassIDs = new ArrayList();
                // Holds the original names of the created classes. The query and data steps test
                // membership against this list.
                ArrayList nonExistingFormClassNames = new ArrayList();

                // A single DataSet carries a Classes table, a Queries table and one data table per
                // form class.
                DataSet ds = GetDataSetFromXml(settings, "bizforms.xml.export", "data");
                if (ds != null)
                {
                    // Create new tables
                    if (ds.Tables["Classes"] != null)
                    {
                        UpdateLog(settings, "Importing bizforms classes", false);
                        string origClassName;
                        int origClassId;
                        string origClassTableName;

                        foreach (DataRow dr in ds.Tables["Classes"].Rows)
                        {
                            // Cancel the process if required
                            if (settings.CancelImport)
                            {
                                return;
                            }

                            // The name is kept in its original case; the next steps change it only
                            // if it is already taken.
                            origClassName = dr["ClassName"].ToString();

                            try
                            {
                                int newClassId = 0;
                                origClassId = 0;

                                // Change name if already exists
                                string sName = origClassName;
                                // A numeric suffix is appended until the name is free. For
                                // example, if 'ContactForm' and 'ContactForm1' exist, the class is
                                // created as 'ContactForm2', while sName keeps 'ContactForm'.
                                int number = 0;
                                while (DataClassInfoProvider.GetDataClass(origClassName) != null)
                                {
                                    number++;
                                    origClassName = sName + number.ToString();
                                }
                                // The database table name is made unique separately by
                                // TableManager.
                                origClassTableName = TableManager.GetUniqueTableName(dr["ClassTableName"].ToString());

                                DataClassInfo dci = new DataClassInfo(dr);
                                // The class is always created as a new record with ID 0, under the
                                // free name and table name.
                                dci.ClassID = 0;
                                dci.ClassName = origClassName;
                                dci.ClassTableName = origClassTableName;

                                DataClassInfoProvider.SetDataClass(dci);
                                // SetDataClass fills in the generated ID, which is then recorded
                                // in the maps.
                                newClassId = dci.ClassID;

                                // Classes are never merged with existing ones, so every
                                // successfully created row adds an entry to both lists.
                                existingFormClassIDs.Add(Convert.ToInt32(dr["ClassID"]));
                                nonExistingFormClassNames.Add(sName);

                                // Get new ID
                                newClassIDs[Convert.ToInt32(dr["ClassID"])] = newClassId;
                                // Once the maps are filled, the physical table is created from the
                                // row's ClassFormDefinition.
                                newClassNames[sName] = origClassName;

                                // Create table
                                TableManager.CreateTableBySchema(origClassTableName, dr["ClassFormDefinition"].ToString());
                            }
                            catch (Exception ex)
                            {
                                // A failing class is logged with its possibly suffixed name and
                                // rethrown, ending the BizForm import.
                                ExceptionAction(settings);

                                UpdateErrorLog(settings, "Importing bizform class '" + origClassName + "'", ex.Message, ex.StackTrace);
                                throw new Exception(ex.Message, ex);
                            }
                        }

                        // Remove temporary table
                        ds.Tables.Remove("Classes");

                        #region "Queries"

                        // The Classes table has just been removed and Queries is removed after its
                        // loop, so the data loop later sees only per-class data tables.
                        if (ds.Tables["Queries"] != null)
                        {
                            UpdateLog(settings, "Importing bizforms queries", false);

                            foreach (DataRow dr in ds.Tables["Queries"].Rows)
                            {
                                // Cancel the process if required
                                if (settings.CancelImport)
                                {
                                    return;
                                }

                                // The source ClassID is mapped to the new class, and its current
                                // name is read back from the database.
                                int newClassId = Convert.ToInt32(newClassIDs[Convert.ToInt32(dr["ClassID"])]);
                                string className = DataClassInfoProvider.GetClassName(newClassId);
                                string queryName = dr["QueryName"].ToString();

                                try
                                {
                                    // Base questions on new classes, rest are only generated
                                    if (nonExistingFormClassNames.Contains(className))
                                    {
                                        // Queries of a class listed in nonExistingFormClassNames
                                        // are copied from the package with ID 0 and the new class
                                        // ID.
                                        Query q = new Query(dr);
                                        q.QueryId = 0;
                                        q.QueryClassId = newClassId;

                                        QueryProvider.SetQuery(q);
                                    }
                                    else
                                    {
                                        // Otherwise only the five standard query names are
                                        // regenerated from the class definition, and any other
                                        // query name is skipped.
                                        switch (queryName)
                                        {
                                            case "selectall":
                                                SqlGenerator.GenerateQuery(className, "selectall", SqlOperationTypeEnum.SelectAll, false);
                                                break;
                                            case "select":
                                                SqlGenerator.GenerateQuery(className, "select", SqlOperationTypeEnum.Select, false);
                                                break;
                                            case "insert":
                                                SqlGenerator.GenerateQuery(className, "insert", SqlOperationTypeEnum.Insert, true);
                                                break;
                                            case "update":
                                                SqlGenerator.GenerateQuery(className, "update", SqlOperationTypeEnum.Update, false);
                                                break;
                                            case "delete":
                                                SqlGenerator.GenerateQuery(className, "delete", SqlOperationTypeEnum.Delete, false);
                                                break;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failing query is logged with its name and class and
                                    // rethrown.
                                    ExceptionAction(settings);

                                    UpdateErrorLog(settings, "Importing query '" + queryName + "' for bizform class '" + className + "'", ex.Message, ex.StackTrace);
                                    throw new Exception(ex.Message, ex);
                                }
                            }
                        }
                        #endregion

                        // Remove temporary table
                        ds.Tables.Remove("Queries");
                    }

                    #region "Tables data"

                    UpdateLog(settings, "Importing bizforms data", false);

                    // Import data
                    foreach (DataTable table in ds.Tables)
                    {
                        // Cancel the process if required
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        // Each remaining table's name is looked up in newClassNames to find the
                        // class created for it.
                        string className = newClassNames[table.TableName].ToString();

                        try
                        {
                            bool importFormData = false;

                            // Check the contained data, if classes existed before, import only completely new data
                            GeneralConnection cn = ConnectionHelper.GetConnection();
                            // The class's selectall query is run to find out whether its table
                            // already holds rows.
                            DataSet data = cn.ExecuteQuery(className + ".selectall", null, null, null, 1);
                            if (DataHelper.DataSourceIsEmpty(data))
                            {
                                // An empty result lets the package rows be inserted.
                                importFormData = true;
                            }

                            // Rows are inserted when the class name is in
                            // nonExistingFormClassNames or the table was found empty; a table that
                            // already holds data and whose name is not listed gets nothing.
                            if (nonExistingFormClassNames.Contains(className) || importFormData)
                            {
                                // Insert data
                                foreach (DataRow dr in table.Rows)
                                {
                                    // Each row becomes a DataClass of the target class and is
                                    // inserted one at a time.
                                    DataClass dci = new DataClass(className, dr);
                                    dci.Insert();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure on any row is logged with the class name and rethrown, so
                            // later tables are not filled.
                            ExceptionAction(settings);

                            UpdateErrorLog(settings, "Inserting data into bizform class '" + className + "'", ex.Message, ex.StackTrace);
                            throw new Exception(ex.Message, ex);
                        }
                    }
                    #endregion

                    #region "BizForms"

                    // Import bizforms
                    ds = GetDataSetFromXml(settings, "bizforms.xml.export", "bizforms");
                    // The form records come from the bizforms table of the same file, read after
                    // all classes, queries and data are in place.
                    if (ds != null)
                    {
                        // Process the data
                        UpdateLog(settings, "Importing bizforms records", false);

                        string origFormName;
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Cancel the process if required
                            if (settings.CancelImport)
                            {
                                return;
                            }

                            origFormName = dr["FormName"].ToString();

                            try
                            {
                                int formClassId = Convert.ToInt32(dr["FormClassID"]);
                                // The source FormClassID is remapped through newClassIDs to the
                                // class created above.
                                int newFormClassId = Convert.ToInt32(newClassIDs[formClassId]);

                                // Base questions on new classes, rest are only generated
                                if (existingFormClassIDs.Contains(formClassId))
                                {
                                    // Only forms whose source class was created in this run are
                                    // imported, with ID 0 for insertion, the new class ID and the
                                    // new site. Other forms are skipped.
                                    BizFormInfo bfi = new BizFormInfo(dr);
                                    bfi.FormID = 0;
                                    bfi.FormClassID = newFormClassId;
                                    bfi.FormSiteID = settings.NewSiteId;

                                    BizFormInfoProvider.SetBizFormInfo(bfi);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failing form is logged with its name and rethrown.
                                ExceptionAction(settings);

                                UpdateErrorLog(settings, "Importing bizform '" + origFormName + "'", ex.Message, ex.StackTrace);
                                throw new Exception(ex.Message, ex);
                            }
                        }
                    }

                    #endregion
                }

                // EndAction is inside the license branch, so it runs only when InitAction did.
                EndAction(settings);
            }
        }

        #endregion
    }
}
