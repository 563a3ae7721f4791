/*
 * Imports one group of exported objects per public method: page template categories, layouts and
 * page templates, cultures, e-mail templates, settings categories and keys, modules, document
 * types, and system tables. Each method reads one or more data sets from a named export file with
 * GetDataSetFromXml, walks the rows, and either updates a matching object, inserts a new one or
 * leaves it alone. The settings and the user's selection arrays decide which. Old exported IDs are
 * mapped to the IDs on the target in shared hashtables such as layoutsHashTable,
 * documenttypeHashTable and sysTablesHashTable, so later rows and later methods can rebind
 * references. Each method is bracketed by InitAction and EndAction. A cancellation returns early
 * and skips EndAction; any row failure calls ExceptionAction, writes to the error log and
 * rethrows, which stops the whole method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Text;

using CMS.EventLog;
using CMS.TreeEngine;
using CMS.DocumentEngine;
using CMS.SiteProvider;
using CMS.SettingsProvider;
using CMS.GlobalHelper;
using CMS.CMSHelper;
using CMS.WorkflowEngine;
using CMS.EmailEngine;
using CMS.PortalEngine;
using CMS.FormEngine;
using CMS.Staging;
using CMS.Synchronization;
using CMS.Scheduler;
using CMS.Ecommerce;
using CMS.CMSEcommerce;
using CMS.FileManager;
using CMS.WebFarmSync;
using CMS.DataProviderSQL;
using CultureInfoProvider = CMS.Localization.CultureInfoProvider;

namespace CMS.ImportExport
{
    /// <summary>
    /// This class implements methods that are used during CMS installation and during the site export/import process.
    /// 
    /// </summary>
    public static partial class ImportProvider
    {
        #region "Methods for setting of page templates and layouts"


        /// <summary>
        /// Sets the page templates to database.
        /// </summary>
        /// <param name="settings">Site import settings</param>
        public static void SetPageTemplates(SiteImportSettings settings)
        {
            // A cancelled import returns before InitAction, so neither InitAction nor EndAction is
            // called for this step.
            if (settings.CancelImport)
            {
                return;
            }

            // Initialize action
            InitAction(settings);

            // Get the categories data from the XML file
            DataSet ds = GetDataSetFromXml(settings, "pagetemplates.xml.export", "categories");
            // Categories are handled before the layout and template loops, because the template
            // loop reads new category IDs from pageTemplatesCategoriesHashTable.
            if (ds != null)
            {
                // Import data into database
                ImportAllPageTemplateCategories(ds, 0);
            }

            // Get layouts data from the XML file
            DataSet dsl = GetDataSetFromXml(settings, "pagetemplates.xml.export", "layouts");
            // Layouts have to run before page templates: the template loop below translates each
            // PageTemplateLayoutID through layoutsHashTable, which this loop fills.
            if (dsl != null)
            {
                UpdateLog(settings, "Importing layouts", false);

                foreach (DataRow dr in dsl.Tables[0].Rows)
                {
                    // Returning mid-loop leaves the layouts already saved in place and skips
                    // EndAction.
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The code name is lowercased, and Array.IndexOf on the selection array
                    // compares strings exactly, so SelectedLayouts must hold lowercase names to
                    // match.
                    string codeName = dr["LayoutCodeName"].ToString().ToLower();
                    try
                    {
                        // A value of 0 means there is no layout on the target for this row; it is
                        // stored as such in layoutsHashTable when the layout is neither found nor
                        // created.
                        int newId = 0;
                        // The row counts as selected only when SelectedLayouts is non-null and
                        // contains the lowercased code name.
                        bool newLayoutSelected = (settings.SelectedLayouts != null) && (Array.IndexOf(settings.SelectedLayouts, codeName) != -1);

                        // Get the layout info
                        LayoutInfo li = LayoutInfoProvider.GetLayoutInfo(codeName);
                        // The existing layout's ID is recorded even when the row is not selected,
                        // so page templates referring to this layout bind to the layout already on
                        // the target.
                        if (li != null)
                        {
                            newId = li.LayoutId;
                        }

                        // If selected then
                        if (settings.IsWebTemplate || newLayoutSelected || settings.OverwriteAll)
                        {
                            // Selected rows (or all rows for a web template or OverwriteAll)
                            // branch on existence: an existing layout is overwritten only when
                            // OverwriteAllowed, and a missing one is always created.
                            if (li != null)
                            {
                                // Layout already exists
                                if (settings.OverwriteAllowed)
                                {
                                    // The object is built from the exported row and then given the
                                    // existing ID, so SetLayoutInfo writes over the existing
                                    // record instead of adding a second one with the same code
                                    // name.
                                    LayoutInfo editLayout = new LayoutInfo(dr);
                                    editLayout.LayoutId = li.LayoutId;
                                    // Check-out data from the source system is cleared so the
                                    // imported layout is not left checked out by a user or machine
                                    // of the source.
                                    editLayout.LayoutCheckedOutByUserID = 0;
                                    editLayout.LayoutCheckedOutFilename = "";
                                    editLayout.LayoutCheckedOutMachineName = "";

                                    LayoutInfoProvider.SetLayoutInfo(editLayout);
                                }
                            }
                            else
                            {
                                // Create new layout
                                LayoutInfo newLayout = new LayoutInfo(dr);
                                // Setting the ID to 0 marks the layout as new; the ID given by
                                // SetLayoutInfo is read back below and becomes the mapped value.
                                newLayout.LayoutId = 0;
                                newLayout.LayoutCheckedOutByUserID = 0;
                                newLayout.LayoutCheckedOutFilename = "";
                                newLayout.LayoutCheckedOutMachineName = "";

                                LayoutInfoProvider.SetLayoutInfo(newLayout);
                                // This new ID is what layoutsHashTable stores for the exported
                                // LayoutID, e.g. exported ID 7 saved as ID 23 gives the entry 7 ->
                                // 23.
                                newId = newLayout.LayoutId;
                            }
                        }

                        // Add new key to hashtable (for correct binding of page templates)
                        layoutsHashTable[Convert.ToInt32(dr["LayoutID"])] = newId;

                    }
                    catch (Exception ex)
                    {
                        // Any row failure runs ExceptionAction, writes the error log with the
                        // layout code name and stack trace, then rethrows a new exception with the
                        // same message wrapping the original, so the rest of the method is not
                        // run.
                        ExceptionAction(settings);

                        UpdateErrorLog(settings, "Importing layout '" + codeName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Get page templates data from the XML file
            DataSet dspt = GetDataSetFromXml(settings, "pagetemplates.xml.export", "pagetemplates");
            if (dspt != null)
            {
                UpdateLog(settings, "Importing page templates", false);

                foreach (DataRow dr in dspt.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Lowercased like the layout code name, so entries in SelectedPageTemplates
                    // must be lowercase to match.
                    string codeName = dr["PageTemplateCodeName"].ToString().ToLower();
                    try
                    {
                        // Stays 0 when the template neither exists on the target nor gets created,
                        // which later blocks the site binding.
                        int newId = 0;

                        // Check if page template has a layout
                        bool templateWithLayout = dr.Table.Columns.Contains("PageTemplateLayoutID") && !dr.IsNull("PageTemplateLayoutID");

                        // Update page template category
                        bool templateWithCategory = dr.Table.Columns.Contains("PageTemplateCategoryID") && !dr.IsNull("PageTemplateCategoryID");

                        // A template is selected only when SelectedPageTemplates is non-null and
                        // contains its lowercased code name.
                        bool newPageTemplateSelected = (settings.SelectedPageTemplates != null) && (Array.IndexOf(settings.SelectedPageTemplates, codeName) != -1);

                        // Get layout ID for page template
                        if (templateWithLayout)
                        {
                            Convert.ToInt32(dr["PageTemplateLayoutID"]);
                        }
                        // Translates the exported layout ID through the map filled above, e.g. row
                        // layout ID 7 with entry 7 -> 23 gives 23; a mapped value of 0 sends both
                        // branches below to a lookup by code name.
                        int newLayoutID = templateWithLayout ? Convert.ToInt32(layoutsHashTable[Convert.ToInt32(dr["PageTemplateLayoutID"])]) : 0;
                        // Rows with a layout are expected to carry LayoutCodeName; it is only used
                        // for the code name fallback below.
                        string layoutCodeName = templateWithLayout ? Convert.ToString(dr["LayoutCodeName"]) : null;

                        // Get the page template info
                        PageTemplateInfo pti = null;
                        // Any exception from the lookup is swallowed, leaving pti null and newId
                        // 0, so the row is then treated as a template that does not yet exist.
                        try
                        {
                            pti = PageTemplateInfoProvider.GetPageTemplateInfo(codeName);
                            // If the lookup returns null, reading PageTemplateId throws and the
                            // empty catch below swallows it, so pti stays null.
                            newId = pti.PageTemplateId;
                        }
                        catch
                        {
                        }

                        // If selected then
                        if (settings.IsWebTemplate || newPageTemplateSelected || settings.OverwriteAll)
                        {
                            // Page template already exists
                            if (pti != null)
                            {
                                // An existing template that is selected is overwritten only when
                                // OverwriteAllowed; otherwise it is left as is but its ID is still
                                // used for the site binding and map below.
                                if (settings.OverwriteAllowed)
                                {
                                    // Built from the exported row; the layout, category, ID and
                                    // check-out fields are then replaced with values valid on the
                                    // target.
                                    PageTemplateInfo editPageTemplate = new PageTemplateInfo(dr);

                                    // Use LayoutID
                                    if (templateWithLayout)
                                    {
                                        // With a mapped layout ID of 0 the layout is looked up by
                                        // code name; if none is found, the error log gets an entry
                                        // and the thrown exception is caught by the outer catch,
                                        // which logs again and rethrows.
                                        if (newLayoutID == 0) // If imported layout has same codename as existing one (new imported layout has not been used but existing one is overwritten)
                                        {
                                            LayoutInfo li = LayoutInfoProvider.GetLayoutInfo(layoutCodeName);
                                            if (li != null)
                                            {
                                                newLayoutID = li.LayoutId;
                                            }
                                            else
                                            {
                                                // Can't find layout for page template
                                                UpdateErrorLog(settings, "Page template '" + codeName + "' hasn't been imported because dependent layout '" + layoutCodeName + "' not found.", "", "");
                                                // The message format comes from the resource string
                                                // and receives the template code name as its
                                                // argument.
                                                throw new Exception(string.Format(ResHelper.GetString("ImportProvider.DependentLayoutNotImported"), codeName));
                                            }
                                        }

                                        // The template points at the target's layout ID, not the
                                        // exported one.
                                        editPageTemplate.LayoutID = newLayoutID;
                                    }

                                    // Use PageTemplateCategoryID
                                    if (templateWithCategory)
                                    {
                                        // The exported category ID is translated through
                                        // pageTemplatesCategoriesHashTable, so an exported
                                        // category 4 mapped to 12 is saved as 12.
                                        editPageTemplate.CategoryID = Convert.ToInt32(pageTemplatesCategoriesHashTable[Convert.ToInt32(dr["PageTemplateCategoryID"])]);
                                    }


                                    // Keeps the existing template's ID so SetPageTemplateInfo
                                    // updates it rather than inserting a new one.
                                    editPageTemplate.PageTemplateId = pti.PageTemplateId;
                                    // Clears check-out data taken from the exported row.
                                    editPageTemplate.PageTemplateLayoutCheckedOutByUserID = 0;
                                    editPageTemplate.PageTemplateLayoutCheckedOutFileName = "";
                                    editPageTemplate.PageTemplateLayoutCheckedOutMachineName = "";

                                    // Saved before the file copy, so a failed copy throws after
                                    // the database record has already been changed.
                                    PageTemplateInfoProvider.SetPageTemplateInfo(editPageTemplate);

                                    // Only templates that are not portal templates and have a
                                    // non-empty FileName get their file copied with
                                    // CopyASPXTemplateFile.
                                    if (!editPageTemplate.IsPortal)
                                    {
                                        if (editPageTemplate.FileName != "")
                                        {
                                            CopyASPXTemplateFile(settings, editPageTemplate.FileName);
                                        }
                                    }
                                }
                            }
                            else
                            // Create new page template
                            {
                                // Get the values                                   
                                PageTemplateInfo newPageTemplate = new PageTemplateInfo(dr);
                                // ID 0 marks a new template; SetPageTemplateInfo supplies the new
                                // ID read back below.
                                newPageTemplate.PageTemplateId = 0;

                                // Use LayoutID 
                                if (templateWithLayout)
                                {
                                    // Same code name fallback as in the overwrite branch, with an
                                    // error log message that leaves out the layout name.
                                    if (newLayoutID == 0) // If imported layout has same codename as existing one (new imported layout has not been used but existing one is overwritten)
                                    {
                                        LayoutInfo li = LayoutInfoProvider.GetLayoutInfo(layoutCodeName);
                                        if (li != null)
                                        {
                                            newLayoutID = li.LayoutId;
                                        }
                                        else
                                        {
                                            // Can't find layout for page template
                                            UpdateErrorLog(settings, "Page template '" + codeName + "' hasn't been imported because dependent layout not found.", "", "");
                                            // Thrown inside the row's try block, so the outer
                                            // catch logs the failure a second time and rethrows.
                                            throw new Exception(string.Format(ResHelper.GetString("ImportProvider.DependentLayoutNotImported"), codeName));
                                        }
                                    }

                                    // Binds the new template to the layout ID on the target.
                                    newPageTemplate.LayoutID = newLayoutID;
                                }

                                // Use PageTemplateCategoryID
                                if (templateWithCategory)
                                {
                                    // Translates the exported category ID as in the overwrite
                                    // branch.
                                    newPageTemplate.CategoryID = Convert.ToInt32(pageTemplatesCategoriesHashTable[Convert.ToInt32(dr["PageTemplateCategoryID"])]);
                                }

                                // The new template starts with no check-out data.
                                newPageTemplate.PageTemplateLayoutCheckedOutByUserID = 0;
                                newPageTemplate.PageTemplateLayoutCheckedOutFileName = "";
                                newPageTemplate.PageTemplateLayoutCheckedOutMachineName = "";

                                PageTemplateInfoProvider.SetPageTemplateInfo(newPageTemplate);

                                // The new ID feeds both the site binding and
                                // pagetemplatesHashTable below.
                                newId = newPageTemplate.PageTemplateId;

                                // As in the overwrite branch, only non-portal templates with a
                                // file name get a file copied.
                                if (!newPageTemplate.IsPortal)
                                {
                                    if (newPageTemplate.FileName != "")
                                    {
                                        CopyASPXTemplateFile(settings, newPageTemplate.FileName);
                                    }
                                }
                            }

                        }

                        // The site binding is skipped when only settings are imported; otherwise
                        // every row with a non-zero newId is bound, including existing templates
                        // that were not selected.
                        if (!settings.ImportOnlySettings)
                        {
                            // Zero means the template was neither found nor created, so there is
                            // nothing to bind; the map still gets 0 for this exported ID.
                            if (newId != 0)
                            {
                                // Add templates to the selected web site
                                PageTemplateInfoProvider.AddPageTemplateToSite(newId, settings.NewSiteId);
                            }
                        }

                        // Add new key to hashtable (for correct binding of page templates)
                        pagetemplatesHashTable[Convert.ToInt32(dr["PageTemplateID"])] = newId;

                    }

                    catch (Exception ex)
                    {
                        // A failure of any page template row logs the general step name and stack
                        // trace, then rethrows, which stops the remaining rows and skips
                        // EndAction.
                        ExceptionAction(settings);

                        UpdateErrorLog(settings, "Importing page templates", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }

                }
            }

            GC.Collect();

            // Reached only when no cancellation or exception returned earlier.
            EndAction(settings);
        }

        #endregion


        #region "Methods for setting of cultures"

        /// <summary>
        /// Sets the cultures to database.
        /// </summary>
        /// <param name="settings">Site import settings</param>
        public static void SetCultures(SiteImportSettings settings)
        {
            // A cancelled import returns before InitAction, so EndAction is not called for this
            // step.
            if (settings.CancelImport)
            {
                return;
            }

            // Initialize action
            InitAction(settings);

            // Get the data from the XML file
            DataSet ds = GetDataSetFromXml(settings, "cultures.xml.export", "cultures");
            if (ds != null)
            {
                UpdateLog(settings, "Importing cultures", false);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The culture code is used exactly as exported, without lowercasing; no
                    // selection array is checked, so every culture row in the file is processed.
                    string cultureCode = dr["CultureCode"].ToString();
                    try
                    {
                        // Add cultures to the selected web site
                        CultureInfoProvider.AddCultureToSite(cultureCode, settings.NewSiteName);
                    }
                    catch (Exception ex)
                    {
                        // A failure for one culture runs ExceptionAction, logs with the culture
                        // code and rethrows, so the remaining cultures are not added.
                        ExceptionAction(settings);

                        UpdateErrorLog(settings, "Importing culture '" + cultureCode + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Reached only when every culture was added without cancellation or error.
            EndAction(settings);
        }

        #endregion


        #region "Methods for setting of e-mail templates"

        /// <summary>
        /// Sets the email templates to database.
        /// </summary>
        /// <param name="settings">Site import settings</param>
        public static void SetEmailTemplates(SiteImportSettings settings)
        {
            // Returning before InitAction means EndAction is not called either.
            if (settings.CancelImport)
            {
                return;
            }

            // Initialize action
            InitAction(settings);

            // Get the GLOBAL data from the XML file
            DataSet ds = GetDataSetFromXml(settings, "emailtemplates.xml.export", "global");
            if (ds != null)
            {
                UpdateLog(settings, "Importing global email templates", false);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Global template names are lowercased, so SelectedGlobalEmailTemplates must
                    // hold lowercase names for Array.IndexOf to match.
                    string codeName = dr["EmailTemplateName"].ToString().ToLower();
                    try
                    {
                        // A global template is selected only when the selection array is non-null
                        // and contains its name.
                        bool newGlobalEmailTemplateSelected = (settings.SelectedGlobalEmailTemplates != null) && (Array.IndexOf(settings.SelectedGlobalEmailTemplates, codeName) != -1);

                        // Get the email template info
                        EmailTemplateInfo ti = EmailTemplateProvider.GetEmailTemplate(codeName, null);
                        // Unlike layouts and templates, no ID map is kept for e-mail templates;
                        // newId is only read here and is not stored anywhere.
                        int newId = 0;
                        if (ti != null)
                        {
                            newId = ti.TemplateID;
                        }

                        // If selected then
                        if (settings.IsWebTemplate || newGlobalEmailTemplateSelected || settings.OverwriteAll)
                        {
                            // Email template already exists
                            if (ti != null)
                            {
                                // An existing global template that is selected is overwritten only
                                // when OverwriteAllowed.
                                if (settings.OverwriteAllowed)
                                {
                                    // Get the values                                   
                                    EmailTemplateInfo editEmailTemplate = new EmailTemplateInfo(dr);
                                    // Reuses the existing template's ID so SetEmailTemplate
                                    // updates that record.
                                    editEmailTemplate.TemplateID = ti.TemplateID;

                                    EmailTemplateProvider.SetEmailTemplate(editEmailTemplate);
                                }
                            }
                            else
                            // Create new email template
                            {
                                // Get the values                                   
                                EmailTemplateInfo newEmailTemplate = new EmailTemplateInfo(dr);
                                // ID 0 marks a new global template.
                                newEmailTemplate.TemplateID = 0;

                                EmailTemplateProvider.SetEmailTemplate(newEmailTemplate);
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // A failed global template logs its name and rethrows, so the local
                        // templates are never reached.
                        ExceptionAction(settings);

                        UpdateErrorLog(settings, "Importing global email template '" + codeName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Get the LOCAL data from the XML file
            ds = GetDataSetFromXml(settings, "emailtemplates.xml.export", "local");
            if (ds != null)
            {
                UpdateLog(settings, "Importing local email templates", false);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    string codeName = dr["EmailTemplateName"].ToString().ToLower();
                    try
                    {
                        // Local templates are not looked up on the target; each selected row, or
                        // every row for a web template or OverwriteAll, is inserted as a new
                        // template.
                        bool newLocalEmailTemplateSelected = (settings.SelectedLocalEmailTemplates != null) && (Array.IndexOf(settings.SelectedLocalEmailTemplates, codeName) != -1);

                        // Create email template
                        if (settings.IsWebTemplate || newLocalEmailTemplateSelected || settings.OverwriteAll)
                        {
                            // Create new email template
                            {
                                // Get the values                                   
                                EmailTemplateInfo newEmailTemplate = new EmailTemplateInfo(dr);
                                newEmailTemplate.TemplateID = 0;
                                // Setting TemplateSiteID ties the new template to the site being
                                // created, while TemplateID 0 marks it as new.
                                newEmailTemplate.TemplateSiteID = settings.NewSiteId;

                                EmailTemplateProvider.SetEmailTemplate(newEmailTemplate);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed local template logs its name and rethrows, skipping the rest
                        // and EndAction.
                        ExceptionAction(settings);

                        UpdateErrorLog(settings, "Importing local email template '" + codeName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Reached only when both the global and the local sets finished without cancellation
            // or error.
            EndAction(settings);
        }

        #endregion


        #region "Methods for setting of settings keys and settings categories"

        /// <summary>
        /// Sets the settings keys and categories to database.
        /// </summary>
        /// <param name="settings">Site import settings</param>
        public static void SetSettingsAndCategories(SiteImportSettings settings)
        {
            // A cancelled import returns before InitAction, so EndAction is not called for this
            // step.
            if (settings.CancelImport)
            {
                return;
            }

            // Initialize action
            InitAction(settings);

            // Get the categories data from the XML file
            DataSet ds = GetDataSetFromXml(settings, "settings.xml.export", "categories");
            // Categories are handled before keys because each key's KeyCategoryID is translated
            // through settingsCategoryHashTable, which this loop fills.
            if (ds != null)
            {
                UpdateLog(settings, "Importing site settings categories", false);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Categories are matched by display name as exported, without lowercasing.
                    string categoryName = dr["CategoryDisplayName"].ToString();
                    try
                    {
                        // A category is added only when none with this display name exists, so
                        // repeated imports do not add duplicates.
                        if (!SettingsKeyProvider.SettingsCategoryExists(categoryName))
                        {
                            // Add new settings category
                            SettingsKeyProvider.AddSettingsCategory(categoryName);
                        }

                        // Maps the exported CategoryID to the target's ID, looked up after any
                        // creation, e.g. exported 3 and target ID 17 gives 3 -> 17.
                        settingsCategoryHashTable[Convert.ToInt32(dr["CategoryID"])] = SettingsKeyProvider.GetSettingsCategoryId(categoryName);

                    }
                    catch (Exception ex)
                    {
                        ExceptionAction(settings);

                        UpdateErrorLog(settings, "Importing setting category '" + categoryName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Get the data from the XML file
            ds = GetDataSetFromXml(settings, "settings.xml.export", "keys");
            GetImportData(settings, SettingsKeyInfo.TYPEINFO.ObjectType, ds);
            if (ds != null)
            {
                UpdateLog(settings, "Importing site setting keys", false);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Key names are lowercased, so SelectedSiteSettings must hold lowercase names
                    // to match.
                    string keyName = dr["KeyName"].ToString().ToLower();
                    try
                    {
                        // A key counts as selected only when SelectedSiteSettings is non-null and
                        // contains its lowercased name.
                        bool newSiteSettingSelected = (settings.SelectedSiteSettings != null) && (Array.IndexOf(settings.SelectedSiteSettings, keyName) != -1);

                        // Get the values                                   
                        SettingsKeyInfo editSk = new SettingsKeyInfo(dr);

                        // Translate the default user ID to the imported user
                        if (keyName.ToLower() == "cmsdefaultuserid")
                        {
                            // For the default user key the stored value is read as a user ID, with
                            // 0 when it is not a valid integer; that ID is then looked up in
                            // usersHashTable.
                            int userId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(dr, "KeyValue"), 0);
                            // The hashtable entry for the old user ID is converted to a string, or
                            // null when there is none, e.g. KeyValue "12" becomes the string
                            // stored under 12.
                            string userName = ValidationHelper.GetString(usersHashTable[userId], null);
                            editSk.KeyValue = userName;
                        }

                        // The key is rebuilt for the new site: no ID is carried over and SiteID is
                        // the new site's ID.
                        editSk.KeyID = 0;
                        editSk.SiteID = settings.NewSiteId;
                        // The exported KeyCategoryID is translated through the map filled by the
                        // category loop above.
                        editSk.KeyCategoryID = Convert.ToInt32(settingsCategoryHashTable[Convert.ToInt32(dr["KeyCategoryID"])]);

                        // The exported value is kept only when this is the first site,
                        // OverwriteAll is on, or the key is selected; in every other case the
                        // value is set to null before SetValue.
                        if (!settings.SiteIsFirst && !settings.OverwriteAll && !newSiteSettingSelected)
                        // Do not overwrite settings in case of import site from export zip                          
                        {
                            // The key is still passed to SetValue below, but with a null value.
                            editSk.KeyValue = null;
                        }

                        // Set the settings key
                        SettingsKeyProvider.SetValue(editSk);
                    }
                    catch (Exception ex)
                    {
                        // A failed key logs its name and rethrows, stopping the remaining keys and
                        // skipping EndAction.
                        ExceptionAction(settings);

                        UpdateErrorLog(settings, "Importing site setting key '" + keyName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            GC.Collect();

            // Reached only when both the category and key loops ran to the end.
            EndAction(settings);
        }

        #endregion


        #region "Methods for setting of resources"

        /// <summary>
        /// Sets the resources to database.
        /// </summary>
        /// <param name="settings">Site import settings</param>
        public static void SetResources(SiteImportSettings settings)
        {
            // A cancelled import returns before InitAction, so EndAction is not called for this
            // step.
            if (settings.CancelImport)
            {
                return;
            }

            // Initialize action
            InitAction(settings);

            // Get the modules from the XML file
            DataSet ds = GetDataSetFromXml(settings, "modules.xml.export", "modules");
            if (ds != null)
            {
                UpdateLog(settings, "Importing modules", false);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Module names are used as exported; no selection array is checked, so every
                    // module row in the file is processed.
                    string resName = dr["ResourceName"].ToString();
                    try
                    {
                        // Whether the module is found, overwritten or created, its resulting ID is
                        // bound to the new site and mapped in resourcesHashTable.
                        int newId = 0;

                        // Get the module info
                        ResourceInfo ri = ResourceInfoProvider.GetResourceInfo(resName);
                        // An existing module is matched by name and keeps its ID; it is
                        // overwritten only when OverwriteAllowed.
                        if (ri != null)
                        {
                            newId = ri.ResourceId;

                            if (settings.OverwriteAllowed)
                            {
                                // Get the values                                   
                                ResourceInfo editRes = new ResourceInfo(dr);
                                // Reusing the existing ID makes SetResourceInfo update the
                                // existing module.
                                editRes.ResourceId = ri.ResourceId;

                                ResourceInfoProvider.SetResourceInfo(editRes);
                            }
                        }
                        else
                        {
                            // Get the values                                                   
                            ResourceInfo newRes = new ResourceInfo(dr);
                            // ID 0 marks the module as new; the ID given by SetResourceInfo is
                            // read back next.
                            newRes.ResourceId = 0;

                            ResourceInfoProvider.SetResourceInfo(newRes);

                            // For a new module this is the ID bound to the site and stored as the
                            // mapped value, e.g. exported 5 saved as 40 gives 5 -> 40.
                            newId = newRes.ResourceId;
                        }

                        // Add resource to the selected web site
                        ResourceInfoProvider.AddResourceToSite(newId, settings.NewSiteId);

                        // Add new key to hashtable (for correct binding in Roles, ROLE-CLASS, CLASS, QUERY)
                        resourcesHashTable[Convert.ToInt32(dr["ResourceID"])] = newId;
                    }
                    catch (Exception ex)
                    {
                        // A failed module logs its name and rethrows, so later modules and the
                        // version step below are skipped.
                        ExceptionAction(settings);

                        UpdateErrorLog(settings, "Importing module '" + resName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Add all resources into created site if there is other version in file
            if ((settings.Version != null) && (settings.Version.Substring(0, 3) != ExportSchema.Version.Substring(0, 3)))
            {
                // Reached when the export's Version differs from ExportSchema.Version in its first
                // three characters; in that case every module on the target, not only the exported
                // ones, is bound to the new site.
                DataSet allResources = ResourceInfoProvider.GetAllResources();
                if (!DataHelper.DataSourceIsEmpty(allResources))
                {
                    foreach (DataRow allRes in allResources.Tables[0].Rows)
                    {
                        // Cancellation in this loop returns as well, leaving the modules bound so
                        // far in place.
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        // Rows whose ResourceID is missing or not a valid integer give 0 and are
                        // skipped.
                        int allResId = ValidationHelper.GetInteger(allRes["ResourceID"], 0);
                        if (allResId != 0)
                        {
                            ResourceInfoProvider.AddResourceToSite(allResId, settings.NewSiteId);
                        }
                    }
                }
            }

            // Reached only without cancellation or error.
            EndAction(settings);
        }

        #endregion


        #region "Methods for setting of document types and classes"

        /// <summary>
        /// Sets the document types to database.
        /// </summary>
        /// <param name="settings">Site import settings</param>
        /// <param name="className">Name of the class to import, or null for all classes</param>
        public static void SetDocumentTypes(SiteImportSettings settings, string className)
        {
            // A cancelled import returns before InitAction, so EndAction is not called for this
            // step.
            if (settings.CancelImport)
            {
                return;
            }

            InitAction(settings);

            // Holds the names of existing classes that were overwritten in this call; the query
            // and transformation loops only update existing items of these classes.
            ArrayList createdTables = new ArrayList();

            // Get the data from the XML file
            DataSet ds = GetDataSetFromXml(settings, "documenttypes.xml.export", "types");
            if (ds != null)
            {
                UpdateLog(settings, "Importing document types", false);

                DataRow[] dtResult = null;

                // With a class name only that class's rows are taken from the types data set; null
                // means every row.
                if (className != null)
                {
                    // Single quotes are doubled for the DataTable.Select filter expression, e.g. a
                    // name a'b becomes the filter ClassName='a''b'.
                    dtResult = ds.Tables[0].Select("ClassName='" + className.Replace("'", "''") + "'");
                }
                else
                {
                    // Copy all items into one collection
                    List<DataRow> allRowsCopy = new List<DataRow>();
                    // All rows are copied into an array so both branches hand the same type to the
                    // loop below.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        allRowsCopy.Add(row);
                    }

                    // Convert to array to be compatible in both branches
                    dtResult = allRowsCopy.ToArray();
                }

                // Each row is checked against documenttypeHashTable first, so calling this method
                // once per class does not import a class twice.
                foreach (DataRow dr in dtResult)
                {
                    // Returning mid-loop leaves the classes already saved in place and skips the
                    // child class, query and transformation steps.
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // If the class have been already imported then
                    if (!documenttypeHashTable.ContainsKey(Convert.ToInt32(dr["ClassID"])))
                    {
                        // Reached only for classes with no entry in documenttypeHashTable; the
                        // class name is lowercased, so SelectedDocumentTypes must hold lowercase
                        // names.
                        string codeName = dr["ClassName"].ToString().ToLower();
                        try
                        {
                            int newId = 0;

                            // A document type is selected only when SelectedDocumentTypes is
                            // non-null and contains its lowercased name.
                            bool newDocTypeSelected = (settings.SelectedDocumentTypes != null) && (Array.IndexOf(settings.SelectedDocumentTypes, codeName) != -1);

                            // Get the class info
                            DataClassInfo ti = DataClassInfoProvider.GetDataClass(codeName);
                            // An existing class keeps its ID as the mapped value even when it is
                            // not selected.
                            if (ti != null)
                            {
                                newId = ti.ClassID;
                            }

                            // If selected then
                            if (settings.IsWebTemplate || newDocTypeSelected || (settings.OverwriteAll && settings.ImportDocumentTypes != ImportObjectTypeEnum.Selected))
                            {
                                // Document type already exists
                                if (ti != null)
                                {
                                    // OverwriteAll selects a document type only when
                                    // ImportDocumentTypes is not Selected, so in Selected mode
                                    // only listed names (or a web template) are written; existing
                                    // ones are then overwritten only when OverwriteAllowed.
                                    if (settings.OverwriteAllowed)
                                    {
                                        // Create new document type
                                        DataClassInfo editClass = new DataClassInfo(dr);

                                        // Create/Update table according to the schema
                                        if (editClass.ClassIsCoupledClass)
                                        {
                                            // For a coupled class the database table is created or
                                            // updated from the form definition before the class
                                            // record is saved, so a schema failure stops the row
                                            // before SetDataClass.
                                            if (!TableManager.TableExists(editClass.ClassTableName))
                                            {
                                                TableManager.CreateTableBySchema(editClass.ClassTableName, editClass.ClassFormDefinition);
                                            }
                                            else
                                            {
                                                TableManager.UpdateTableBySchema(editClass.ClassTableName, editClass.ClassFormDefinition);
                                            }
                                        }

                                        // The existing class ID is kept so SetDataClass updates
                                        // the class rather than adding one.
                                        editClass.ClassID = ti.ClassID;

                                        // Set the document type
                                        DataClassInfoProvider.SetDataClass(editClass);

                                        // Copy icon file to proper directory
                                        if ((!settings.IsWebTemplate) || (!settings.SiteIsFirst))
                                        {
                                            // The icon is copied unless the import is both a web
                                            // template and the first site, and never when the
                                            // import is part of installation.
                                            if (!settings.IsPartOfInstallation)
                                            {
                                                CopyDocTypeIconFile(settings, editClass.ClassName);
                                            }
                                        }

                                        // Add names of created tables into list (it is necessary for import queries)
                                        createdTables.Add(editClass.ClassName);
                                    }
                                }

                                else
                                // Create new one
                                {
                                    // A class not found on the target is created from the exported
                                    // row.
                                    DataClassInfo newClass = new DataClassInfo(dr);

                                    // Create/Update table according to the schema
                                    if (newClass.ClassIsCoupledClass)
                                    {
                                        // As for an overwritten class, the table is created when
                                        // missing and otherwise updated from the form definition.
                                        if (!TableManager.TableExists(newClass.ClassTableName))
                                        {
                                            TableManager.CreateTableBySchema(newClass.ClassTableName, newClass.ClassFormDefinition);
                                        }
                                        else
                                        {
                                            TableManager.UpdateTableBySchema(newClass.ClassTableName, newClass.ClassFormDefinition);
                                        }
                                    }

                                    // ID 0 marks a new class; SetDataClass supplies the ID that is
                                    // read back below.
                                    newClass.ClassID = 0;

                                    // Set the document type
                                    DataClassInfoProvider.SetDataClass(newClass);

                                    // The new ID becomes the mapped value and the ID bound to the
                                    // site.
                                    newId = newClass.ClassID;

                                    // Copy icon file to proper directory
                                    if ((!settings.IsWebTemplate) || (!settings.SiteIsFirst))
                                    {
                                        // Same icon copy rule as for an overwritten class.
                                        if (!settings.IsPartOfInstallation)
                                        {
                                            CopyDocTypeIconFile(settings, newClass.ClassName);
                                        }
                                    }
                                }
                            }

                            // Site binding is skipped when only settings are imported, and a class
                            // with ID 0 (neither found nor created) is not bound.
                            if (!settings.ImportOnlySettings)
                            {
                                if (newId != 0)
                                {
                                    // Add document type to the selected web site
                                    DataClassInfoProvider.AddClassToSite(newId, settings.NewSiteId);
                                }
                            }

                            // Add new key to hashtable (for correct binding with other products)
                            documenttypeHashTable[Convert.ToInt32(dr["ClassID"])] = newId;

                        }
                        catch (Exception ex)
                        {
                            // A failed class logs its name and rethrows, so remaining classes and
                            // all later steps of this method are skipped.
                            ExceptionAction(settings);

                            UpdateErrorLog(settings, "Importing document type '" + codeName + "'", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }
            }

            // Import allowed child classes
            ds = GetDataSetFromXml(settings, "documenttypes.xml.export", "allowedchildclasses");
            if (ds != null)
            {
                UpdateLog(settings, "Importing document types' allowed child classes", false);

                // Each allowed child class pair is translated through documenttypeHashTable; no
                // selection array is checked.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Get the binding info
                    int parentClassID = Convert.ToInt32(dr["ParentClassID"]);
                    int childClassID = Convert.ToInt32(dr["ChildClassID"]);

                    // A class with no mapping, or mapped to 0, gives 0 here, e.g. parent 3 -> 30
                    // with child 8 unmapped leaves the pair unimported.
                    int newParentClassId = ValidationHelper.GetInteger(documenttypeHashTable[parentClassID], 0);
                    int newChildClassId = ValidationHelper.GetInteger(documenttypeHashTable[childClassID], 0);

                    // Only pairs where both classes resolved to target IDs are allowed.
                    if ((newParentClassId != 0) && (newChildClassId != 0))
                    {
                        // Import allowed child class
                        DataClassInfoProvider.AllowChildClass(newParentClassId, newChildClassId);
                    }
                }
            }

            // Import queries
            ds = GetDataSetFromXml(settings, "documenttypes.xml.export", "queries");
            if (ds != null)
            {
                UpdateLog(settings, "Importing document types' queries", false);

                // Queries are attached to the target class, found through documenttypeHashTable by
                // the exported ClassID.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Convert data to class
                    int newClassID = ValidationHelper.GetInteger(documenttypeHashTable[Convert.ToInt32(dr["ClassID"])], 0);

                    // Queries whose class had no target ID are skipped without any log entry.
                    if (newClassID != 0)
                    {
                        // The full query name is the target class name, a dot and the query name,
                        // e.g. class cms.news and query selectall give cms.news.selectall.
                        string createdClassName = DataClassInfoProvider.GetClassName(newClassID);
                        string queryName = dr["QueryName"].ToString();

                        // Get the query info
                        Query delQuery = null;
                        // Any exception from the lookup is swallowed and treated as "query not
                        // found", which leads to creating it.
                        try
                        {
                            delQuery = QueryProvider.GetQuery(createdClassName + "." + queryName);
                        }
                        catch
                        {
                        }

                        try
                        {
                            // If query already exists
                            if (delQuery != null)
                            {
                                // An existing query is overwritten only when its class was
                                // overwritten in this call; otherwise it is left unchanged.
                                if (createdTables.Contains(createdClassName))
                                {
                                    Query editQuery = new Query(dr);
                                    // Keeps the existing query ID and points the query at the
                                    // target class ID.
                                    editQuery.QueryId = delQuery.QueryId;
                                    editQuery.QueryClassId = newClassID;

                                    QueryProvider.SetQuery(editQuery);
                                }
                            }
                            else
                            // Create new query
                            {
                                // A missing query is always created, attached to the target class.
                                Query newQuery = new Query(dr);
                                newQuery.QueryId = 0;
                                newQuery.QueryClassId = newClassID;

                                QueryProvider.SetQuery(newQuery);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed query logs the query and class names and rethrows, skipping
                            // the transformations and EndAction.
                            ExceptionAction(settings);

                            UpdateErrorLog(settings, "Importing query '" + queryName + "' for the document type '" + createdClassName + "'", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }
            }

            // Import transformations
            ds = GetDataSetFromXml(settings, "documenttypes.xml.export", "transformations");
            if (ds != null)
            {
                UpdateLog(settings, "Importing document types' transformations", false);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Convert data to class
                    int newClassID = Convert.ToInt32(documenttypeHashTable[Convert.ToInt32(dr["TransformationClassID"])]);

                    // Transformations whose class mapped to 0 are skipped, like queries.
                    if (newClassID != 0)
                    {
                        // The transformation is looked up by target class name, a dot and the
                        // transformation name.
                        string createdClassName = DataClassInfoProvider.GetClassName(newClassID);
                        string transformationName = dr["TransformationName"].ToString();

                        // Get the transformation info
                        TransformationInfo delTrans = TransformationInfoProvider.GetTransformation(createdClassName + "." + transformationName);

                        // Only the save is inside the try block, so an exception from the lookup
                        // above is not logged here.
                        try
                        {
                            // If transformation already exists
                            if (delTrans != null)
                            {
                                // As with queries, an existing transformation is overwritten only
                                // when its class was overwritten in this call.
                                if (createdTables.Contains(createdClassName))
                                {
                                    TransformationInfo editTrans = new TransformationInfo(dr);
                                    editTrans.TransformationID = delTrans.TransformationID;
                                    editTrans.TransformationClassID = newClassID;

                                    // Check-out data from the source system is cleared before
                                    // saving.
                                    editTrans.TransformationCheckedOutByUserID = 0;
                                    editTrans.TransformationCheckedOutFilename = "";
                                    editTrans.TransformationCheckedOutMachineName = "";

                                    TransformationInfoProvider.SetTransformation(editTrans);
                                }
                            }
                            else
                            // Create new transformation
                            {
                                // A missing transformation is created with ID 0 and the target
                                // class ID.
                                TransformationInfo newTransform = new TransformationInfo(dr);
                                newTransform.TransformationID = 0;
                                newTransform.TransformationClassID = newClassID;

                                // The new transformation starts with no check-out data.
                                newTransform.TransformationCheckedOutByUserID = 0;
                                newTransform.TransformationCheckedOutFilename = "";
                                newTransform.TransformationCheckedOutMachineName = "";

                                TransformationInfoProvider.SetTransformation(newTransform);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed transformation logs its name and class and rethrows, so
                            // EndAction is not reached.
                            ExceptionAction(settings);

                            UpdateErrorLog(settings, "Importing transformation '" + transformationName + "' for the document type '" + createdClassName + "'", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }
            }

            // Reached only when every step of this method ran without cancellation or error.
            EndAction(settings);
        }

        #endregion


        #region "Methods for setting of system tables"

        /// <summary>
        /// Sets the system tables to database.
        /// </summary>
        /// <param name="settings">Site import settings</param>
        public static void SetSystemTables(SiteImportSettings settings)
        {
            // A cancelled import returns before InitAction, so EndAction is not called for this
            // step.
            if (settings.CancelImport)
            {
                return;
            }

            // Initialize action
            InitAction(settings);

            // Array list stores created tables (import query for created tables)
            ArrayList createdTables = new ArrayList();

            // Get the data from the XML file
            DataSet ds = GetDataSetFromXml(settings, "systemtables.xml.export", "systemtables");
            // System table rows are processed one by one and their IDs mapped in
            // sysTablesHashTable for the query loop below.
            if (ds != null)
            {
                UpdateLog(settings, "Importing system tables", false);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    string codeName = dr["ClassName"].ToString().ToLower();
                    try
                    {
                        int newId = 0;

                        // Class names are lowercased, so SelectedSysTables must hold lowercase
                        // names for Array.IndexOf to match.
                        bool newSysTableSelected = (settings.SelectedSysTables != null) && (Array.IndexOf(settings.SelectedSysTables, codeName) != -1);

                        // Get form definition
                        string schema = ValidationHelper.GetString(DataHelper.GetDataRowValue(dr, "ClassFormDefinition"), "");

                        // Get the class info
                        DataClassInfo ti = DataClassInfoProvider.GetDataClass(codeName);
                        // An existing system table keeps its ID as the mapped value even when not
                        // selected; the form definition read above defaults to an empty string.
                        if (ti != null)
                        {
                            newId = ti.ClassID;
                        }

                        // If selected then
                        if (settings.IsWebTemplate || newSysTableSelected || settings.OverwriteAll)
                        {
                            // System table already exists
                            if (ti != null)
                            {
                                // An existing system table that is selected is overwritten only
                                // when OverwriteAllowed.
                                if (settings.OverwriteAllowed)
                                {
                                    // Create new class
                                    DataClassInfo editClass = new DataClassInfo(dr);
                                    // The class record is saved first and the table is then
                                    // updated using the existing class's table name, not the one
                                    // in the exported row.
                                    editClass.ClassID = ti.ClassID;

                                    // Set the system table
                                    DataClassInfoProvider.SetDataClass(editClass);

                                    // Create/Update table according to the schema
                                    TableManager.UpdateTableBySchema(ti.ClassTableName, schema);

                                    // Recorded so the query loop may overwrite this class's
                                    // existing queries.
                                    createdTables.Add(ti.ClassName);
                                }
                            }
                            else
                            // Create new one
                            {
                                // A new system table's class is saved first with ID 0, and its
                                // table is then created from the exported ClassTableName and form
                                // definition.
                                DataClassInfo newClass = new DataClassInfo(dr);
                                newClass.ClassID = 0;

                                // Set the system table
                                DataClassInfoProvider.SetDataClass(newClass);
                                // The new ID becomes the mapped value; unlike document types,
                                // system tables are not bound to the new site.
                                newId = newClass.ClassID;
                                // Create/Update table according to the schema
                                TableManager.CreateTableBySchema(dr["ClassTableName"].ToString(), schema);
                            }
                        }

                        // Add new key to hashtable (for correct binding in TABLE-QUERY)
                        sysTablesHashTable[Convert.ToInt32(dr["ClassID"])] = newId;

                    }
                    catch (Exception ex)
                    {
                        // A failed system table logs its name and rethrows, so the query loop and
                        // EndAction are skipped.
                        ExceptionAction(settings);

                        UpdateErrorLog(settings, "Importing system table '" + codeName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            //Import queries
            ds = GetDataSetFromXml(settings, "systemtables.xml.export", "systemtablesqueries");
            if (ds != null)
            {
                UpdateLog(settings, "Importing system tables' queries", false);

                // Queries are attached to the target system table found through sysTablesHashTable
                // by the exported ClassID.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Convert data to class
                    int newClassID = ValidationHelper.GetInteger(sysTablesHashTable[Convert.ToInt32(dr["ClassID"])], 0);

                    // Queries whose table mapped to 0 are skipped without a log entry.
                    if (newClassID != 0)
                    {
                        string createdClassName = DataClassInfoProvider.GetClassName(newClassID);
                        string queryName = dr["QueryName"].ToString();

                        // Get the query info
                        Query delQuery = null;
                        try
                        {
                            // Looked up by target class name, a dot and the query name; any
                            // exception is swallowed and treated as not found.
                            delQuery = QueryProvider.GetQuery(createdClassName + "." + queryName);
                        }
                        catch
                        {
                        }

                        try
                        {
                            // If query already exists
                            if (delQuery != null)
                            {
                                // An existing query is overwritten only when its table was
                                // overwritten in this call.
                                if (createdTables.Contains(createdClassName))
                                {
                                    Query editQuery = new Query(dr);
                                    editQuery.QueryId = delQuery.QueryId;
                                    editQuery.QueryClassId = newClassID;

                                    QueryProvider.SetQuery(editQuery);
                                }
                            }
                            else
                            // Create new query
                            {
                                // A missing query is always created with ID 0 and the target class
                                // ID.
                                Query newQuery = new Query(dr);
                                newQuery.QueryId = 0;
                                newQuery.QueryClassId = newClassID;

                                QueryProvider.SetQuery(newQuery);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed query logs the query and table names and rethrows.
                            ExceptionAction(settings);

                            UpdateErrorLog(settings, "Importing query '" + queryName + "' for the system table '" + createdClassName + "'", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }
            }

            // Reached only when both loops finished without cancellation or error.
            EndAction(settings);
        }
        #endregion
    }
}
