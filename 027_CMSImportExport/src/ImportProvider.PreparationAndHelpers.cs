/*
 * Prepares a site import from an unpacked export package. It loads each exported object list into
 * a DataSet and marks every row whose object already exists in the target database with a
 * "conflicted" flag. It also imports page template and web part category trees recursively,
 * recording old-to-new IDs in shared static hashtables. The file-copy helpers check that both the
 * source and target paths stay inside their base folders, create the target directory and check
 * its permissions; on a permission problem they add a warning to the settings instead of copying.
 * Other helpers remap dependent document IDs through those hashtables and write import progress to
 * one event log record whose ID is kept in the settings.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;

using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.GlobalHelper;
using CMS.ZipUtilities;
using DirectoryHelper = CMS.IO.DirectoryHelper;
using CMS.FileManager;
using CMS.CMSHelper;
using CMS.TreeEngine;
using CMS.DocumentEngine;
using CMS.PortalEngine;
using CMS.DataEngine;
using CMS.EmailEngine;
using CMS.FormEngine;
using CMS.WorkflowEngine;
using CMS.EventLog;
using CMS.Newsletter;
using CMS.Scheduler;
using CMS.WebFarmSync;
using CMS.Ecommerce;
using CMS.CMSEcommerce;
using CMS.Globalization;
using DiscountCouponInfoProvider = CMS.CMSEcommerce.DiscountCouponInfoProvider;
using EmailTemplateProvider = CMS.EmailEngine.EmailTemplateProvider;
using UrlHelper = CMS.GlobalHelper.URLHelper;

namespace CMS.ImportExport
{
    /// <summary>
    /// Import provider, processing site import operations.
    /// </summary>
    public static partial class ImportProvider
    {
        #region "Preparation methods"

        /// <summary>
        /// Imports web farm servers from the temporary location.
        /// </summary>
        /// <param name="settings">Settings determining import</param>
        public static DataSet GetWebFarmServersDataSet(SiteImportSettings settings)
        {
            // GetDataSetFromXml loads the exported table from the unpacked package. When it
            // returns null, the conflict scan is skipped and null goes straight back to the
            // caller.
            DataSet dsWebFarmServers = GetDataSetFromXml(settings, "webfarmservers.xml.export", "webfarmservers");
            if (dsWebFarmServers != null)
            {
                // The loop writes dr["conflicted"] on every row of the first table, so that column
                // has to exist before the loop; a DataRow indexer throws for an unknown column
                // name.
                AddColumnsToDataSet(dsWebFarmServers);

                // Check conflicted web farm servers
                foreach (DataRow dr in dsWebFarmServers.Tables[0].Rows)
                {
                    string name = dr["ServerName"].ToString();

                    try
                    {
                        // A row counts as conflicting only when a server with the same ServerName
                        // already exists in the target, that is, when the lookup returns an
                        // object.
                        WebFarmServerInfo wfsi = WebFarmServerInfoProvider.GetWebFarmServerInfo(name);
                        dr["conflicted"] = (wfsi != null);
                    }
                    catch
                    {
                        // An exception from the lookup is read as "no conflict". The row is then
                        // offered as new, and one failing lookup does not stop the whole
                        // preparation step.
                        dr["conflicted"] = false;
                    }
                }
            }

            return dsWebFarmServers;
        }


        /// <summary>
        /// Imports countries from the temporary location.
        /// </summary>
        /// <param name="settings">Settings determining import</param>
        public static DataSet GetCountriesDataSet(SiteImportSettings settings)
        {
            // Uses the same pattern as the web farm method: load the table, add the flag column,
            // then mark each row whose CountryName matches an existing country.
            DataSet dsCountries = GetDataSetFromXml(settings, "countries.xml.export", "countries");

            if (dsCountries != null)
            {
                AddColumnsToDataSet(dsCountries);

                // Check conflicted countries
                foreach (DataRow dr in dsCountries.Tables[0].Rows)
                {
                    string countryName = dr["CountryName"].ToString();

                    try
                    {
                        CountryInfo ci = CountryInfoProvider.GetCountryInfo(countryName);
                        // Countries are matched by CountryName, so an exported country with the
                        // same name as a target country is flagged even if its other columns
                        // differ.
                        dr["conflicted"] = (ci != null);
                    }
                    catch
                    {
                        dr["conflicted"] = false;
                    }
                }
            }

            return dsCountries;
        }


        /// <summary>
        /// Imports global email templates from the temporary location.
        /// </summary>
        /// <param name="settings">Settings determining import</param>
        public static DataSet GetGlobalEmailTemplatesDataSet(SiteImportSettings settings)
        {
            // The email templates are read from the "global" part of the template export. Every
            // row that loads is checked against the target by name.
            DataSet dsGlobalEmailTemplates = GetDataSetFromXml(settings, "emailtemplates.xml.export", "global");

            if (dsGlobalEmailTemplates != null)
            {
                AddColumnsToDataSet(dsGlobalEmailTemplates);

                // Check conflicted email templates
                foreach (DataRow dr in dsGlobalEmailTemplates.Tables[0].Rows)
                {
                    string emailTemplateName = dr["EmailTemplateName"].ToString();
                    try
                    {
                        // The template is looked up by its name with null as the second argument;
                        // any template found marks the row as conflicting.
                        EmailTemplateInfo emailTemplateInfo = EmailTemplateProvider.GetEmailTemplate(emailTemplateName, null);
                        dr["conflicted"] = (emailTemplateInfo != null);
                    }
                    catch
                    {
                        dr["conflicted"] = false;
                    }
                }
            }

            return dsGlobalEmailTemplates;
        }

        #region "Ecommerce"

        /// <summary>
        /// Imports manufacturers from the temporary location.
        /// </summary>
        /// <param name="settings">Settings determining import</param>
        public static DataSet GetCOMManufacturersDataSet(SiteImportSettings settings)
        {
            // The COM subfolder and its backslash separator are part of the relative file name
            // passed to the loader. The same form is used by every e-commerce method below.
            DataSet dsManufacturers = GetDataSetFromXml(settings, "COM\\manufacturers.xml.export", "manufacturers");

            if (dsManufacturers != null)
            {
                AddColumnsToDataSet(dsManufacturers);

                // Check conflicted manufacturers
                foreach (DataRow dr in dsManufacturers.Tables[0].Rows)
                {
                    // Manufacturers are matched by display name, not by a code name. Two
                    // manufacturers that share a display name are therefore treated as the same
                    // object.
                    string manufacturerName = dr["ManufacturerDisplayName"].ToString();

                    try
                    {
                        ManufacturerInfo manufacturerInfo = ManufacturerInfoProvider.GetManufacturerInfo(manufacturerName);
                        dr["conflicted"] = (manufacturerInfo != null);
                    }
                    catch
                    {
                        dr["conflicted"] = false;
                    }
                }
            }

            return dsManufacturers;
        }


        /// <summary>
        /// Imports suppliers from the temporary location.
        /// </summary>
        /// <param name="settings">Settings determining import</param>
        public static DataSet GetCOMSuppliersDataSet(SiteImportSettings settings)
        {
            DataSet dsSuppliers = GetDataSetFromXml(settings, "COM\\suppliers.xml.export", "suppliers");

            if (dsSuppliers != null)
            {
                AddColumnsToDataSet(dsSuppliers);

                // Check conflicted suppliers
                foreach (DataRow dr in dsSuppliers.Tables[0].Rows)
                {
                    // Suppliers are also matched by their display name, with the same consequence
                    // for equal display names.
                    string supplierName = dr["SupplierDisplayName"].ToString();

                    try
                    {
                        SupplierInfo supplierInfo = SupplierInfoProvider.GetSupplierInfo(supplierName);
                        dr["conflicted"] = (supplierInfo != null);
                    }
                    catch
                    {
                        dr["conflicted"] = false;
                    }
                }
            }

            return dsSuppliers;
        }


        /// <summary>
        /// Imports tax classes from the temporary location.
        /// </summary>
        /// <param name="settings">Settings determining import</param>
        public static DataSet GetCOMTaxClassesDataSet(SiteImportSettings settings)
        {
            DataSet dsTaxClasses = GetDataSetFromXml(settings, "COM\\taxclasses.xml.export", "taxclasses");

            if (dsTaxClasses != null)
            {
                AddColumnsToDataSet(dsTaxClasses);

                // Check conflicted tax classes
                foreach (DataRow dr in dsTaxClasses.Tables[0].Rows)
                {
                    // Tax classes are matched by TaxClassName. A lookup failure leaves the row
                    // unflagged rather than aborting.
                    string taxClassName = dr["TaxClassName"].ToString();

                    try
                    {
                        TaxClassInfo taxClassInfo = TaxClassInfoProvider.GetTaxClassInfo(taxClassName);
                        dr["conflicted"] = (taxClassInfo != null);
                    }
                    catch
                    {
                        dr["conflicted"] = false;
                    }
                }
            }

            return dsTaxClasses;
        }


        /// <summary>
        /// Imports discount coupons from the temporary location.
        /// </summary>
        /// <param name="settings">Settings determining import</param>
        public static DataSet GetCOMDiscountCouponsDataSet(SiteImportSettings settings)
        {
            DataSet dsDiscountCoupons = GetDataSetFromXml(settings, "COM\\discountcoupons.xml.export", "discountcoupon");

            if (dsDiscountCoupons != null)
            {
                AddColumnsToDataSet(dsDiscountCoupons);

                // Check conflicted discount coupons
                foreach (DataRow dr in dsDiscountCoupons.Tables[0].Rows)
                {
                    // The value used as the key is DiscountCouponCode; despite the variable's
                    // name, coupons are matched by code.
                    string discountCouponName = dr["DiscountCouponCode"].ToString();

                    try
                    {
                        DiscountCouponInfo discountCouponInfo = DiscountCouponInfoProvider.GetDiscountCouponInfo(discountCouponName);
                        dr["conflicted"] = (discountCouponInfo != null);
                    }
                    catch
                    {
                        dr["conflicted"] = false;
                    }
                }
            }

            return dsDiscountCoupons;
        }


        /// <summary>
        /// Imports internal statuses from the temporary location.
        /// </summary>
        /// <param name="settings">Settings determining import</param>
        public static DataSet GetCOMInternalStatusesDataSet(SiteImportSettings settings)
        {
            // Internal and public statuses are read from the same statuses.xml.export file. Only
            // the second argument passed to the loader differs between the two methods.
            DataSet dsInternalStatuses = GetDataSetFromXml(settings, "COM\\statuses.xml.export", "internalstatus");

            if (dsInternalStatuses != null)
            {
                AddColumnsToDataSet(dsInternalStatuses);

                // Check conflicted internal statuses
                foreach (DataRow dr in dsInternalStatuses.Tables[0].Rows)
                {
                    // Internal statuses are matched by InternalStatusName, even though the local
                    // variable is called a display name.
                    string internalStatusDisplayName = dr["InternalStatusName"].ToString();

                    try
                    {
                        InternalStatusInfo internalStatusInfo = InternalStatusInfoProvider.GetInternalStatusInfo(internalStatusDisplayName);
                        dr["conflicted"] = (internalStatusInfo != null);
                    }
                    catch
                    {
                        dr["conflicted"] = false;
                    }
                }
            }

            return dsInternalStatuses;
        }


        /// <summary>
        /// Imports public statuses from the temporary location.
        /// </summary>
        /// <param name="settings">Settings determining import</param>
        public static DataSet GetCOMPublicStatusesDataSet(SiteImportSettings settings)
        {
            // Shares its export file with the internal-status method and differs only in the
            // second loader argument and the column and provider used for matching.
            DataSet dsPublicStatuses = GetDataSetFromXml(settings, "COM\\statuses.xml.export", "publicstatus");

            if (dsPublicStatuses != null)
            {
                AddColumnsToDataSet(dsPublicStatuses);

                // Check conflicted public statuses
                foreach (DataRow dr in dsPublicStatuses.Tables[0].Rows)
                {
                    string publicStatusDisplayName = dr["PublicStatusName"].ToString();

                    try
                    {
                        PublicStatusInfo publicStatusInfo = PublicStatusInfoProvider.GetPublicStatusInfo(publicStatusDisplayName);
                        dr["conflicted"] = (publicStatusInfo != null);
                    }
                    catch
                    {
                        dr["conflicted"] = false;
                    }
                }
            }

            return dsPublicStatuses;
        }


        /// <summary>
        /// Imports departments from the temporary location.
        /// </summary>
        /// <param name="settings">Settings determining import</param>
        public static DataSet GetCOMDepartmentsDataSet(SiteImportSettings settings)
        {
            DataSet dsDepartments = GetDataSetFromXml(settings, "COM\\departments.xml.export", "departments");

            if (dsDepartments != null)
            {
                AddColumnsToDataSet(dsDepartments);

                // Check conflicted departments
                foreach (DataRow dr in dsDepartments.Tables[0].Rows)
                {
                    // Departments are matched by DepartmentName.
                    string departmentName = dr["DepartmentName"].ToString();

                    try
                    {
                        DepartmentInfo departmentInfo = DepartmentInfoProvider.GetDepartmentInfo(departmentName);
                        dr["conflicted"] = (departmentInfo != null);
                    }
                    catch
                    {
                        dr["conflicted"] = false;
                    }
                }
            }

            return dsDepartments;
        }


        /// <summary>
        /// Imports exchange tables from the temporary location.
        /// </summary>
        /// <param name="settings">Settings determining import</param>
        public static DataSet GetCOMExTablesDataSet(SiteImportSettings settings)
        {
            DataSet dsExTables = GetDataSetFromXml(settings, "COM\\exchangetables.xml.export", "exchangetable");

            if (dsExTables != null)
            {
                AddColumnsToDataSet(dsExTables);

                // Check conflicted exchange tables
                foreach (DataRow dr in dsExTables.Tables[0].Rows)
                {
                    // Exchange tables are matched by display name, so renamed copies in the target
                    // are not detected as conflicts.
                    string exchangeTableDisplayName = dr["ExchangeTableDisplayName"].ToString();

                    try
                    {
                        ExchangeTableInfo exchangeTableInfo = ExchangeTableInfoProvider.GetExchangeTableInfo(exchangeTableDisplayName);
                        dr["conflicted"] = (exchangeTableInfo != null);
                    }
                    catch
                    {
                        dr["conflicted"] = false;
                    }
                }
            }

            return dsExTables;
        }


        /// <summary>
        /// Imports currencies from the temporary location.
        /// </summary>
        /// <param name="settings">Settings determining import</param>
        public static DataSet GetCOMCurrenciesDataSet(SiteImportSettings settings)
        {
            DataSet dsCurrencies = GetDataSetFromXml(settings, "COM\\currencies.xml.export", "currency");

            if (dsCurrencies != null)
            {
                AddColumnsToDataSet(dsCurrencies);

                // Check conflicted currencies
                foreach (DataRow dr in dsCurrencies.Tables[0].Rows)
                {
                    // Currencies are matched by CurrencyName.
                    string currencyName = dr["CurrencyName"].ToString();

                    try
                    {
                        CurrencyInfo currencyInfo = CurrencyInfoProvider.GetCurrencyInfo(currencyName);
                        dr["conflicted"] = (currencyInfo != null);
                    }
                    catch
                    {
                        dr["conflicted"] = false;
                    }
                }
            }

            return dsCurrencies;
        }


        /// <summary>
        /// Imports customers from the temporary location.
        /// </summary>
        /// <param name="settings">Settings determining import</param>
        public static DataSet GetCOMCustomersDataSet(SiteImportSettings settings)
        {
            DataSet dsCustomers = GetDataSetFromXml(settings, "COM\\customers.xml.export", "customers");

            if (dsCustomers != null)
            {
                AddColumnsToDataSet(dsCustomers);

                // Check conflicted customers
                foreach (DataRow dr in dsCustomers.Tables[0].Rows)
                {
                    // Customers are matched by GUID rather than a name. The GUID is parsed outside
                    // the try block, so a value that is not a valid GUID throws FormatException
                    // out of this method instead of being flagged as no conflict.
                    Guid customerGuid = new Guid(dr["CustomerGUID"].ToString());

                    try
                    {
                        CustomerInfo customerInfo = CustomerInfoProvider.GetCustomerInfo(customerGuid);
                        dr["conflicted"] = (customerInfo != null);
                    }
                    catch
                    {
                        dr["conflicted"] = false;
                    }
                }
            }

            return dsCustomers;
        }


        /// <summary>
        /// Imports order statuses from the temporary location.
        /// </summary>
        /// <param name="settings">Settings determining import</param>
        public static DataSet GetCOMOrderStatusesDataSet(SiteImportSettings settings)
        {
            DataSet dsOrderStatuses = GetDataSetFromXml(settings, "COM\\orderstatuses.xml.export", "orderstatus");

            if (dsOrderStatuses != null)
            {
                AddColumnsToDataSet(dsOrderStatuses);

                // Check conflicted order statuses
                foreach (DataRow dr in dsOrderStatuses.Tables[0].Rows)
                {
                    // Order statuses are matched by the StatusName column.
                    string orderStatusDisplayName = dr["StatusName"].ToString();

                    try
                    {
                        OrderStatusInfo orderStatusInfo = OrderStatusInfoProvider.GetOrderStatusInfo(orderStatusDisplayName);
                        dr["conflicted"] = (orderStatusInfo != null);
                    }
                    catch
                    {
                        dr["conflicted"] = false;
                    }
                }
            }

            return dsOrderStatuses;
        }


        /// <summary>
        /// Imports SKUs from the temporary location.
        /// </summary>
        /// <param name="settings">Settings determining import</param>
        public static DataSet GetCOMSKUsDataSet(SiteImportSettings settings)
        {
            DataSet dsSKUs = GetDataSetFromXml(settings, "COM\\skus.xml.export", "skus");

            if (dsSKUs != null)
            {
                AddColumnsToDataSet(dsSKUs);

                // Check conflicted SKUs
                foreach (DataRow dr in dsSKUs.Tables[0].Rows)
                {
                    // SKUs are matched by GUID, like customers, and the parse sits outside the try
                    // block in the same way.
                    Guid skuGuid = new Guid(dr["SKUGUID"].ToString());

                    try
                    {
                        SKUInfo skuInfo = SKUInfoProvider.GetSKUInfo(skuGuid);
                        dr["conflicted"] = (skuInfo != null);
                    }
                    catch
                    {
                        dr["conflicted"] = false;
                    }
                }
            }

            return dsSKUs;
        }

        #endregion

        #endregion


        #region "Import methods"

        #region "Helpers"

        /// <summary>
        /// Imports page template categories depth-first. A parentId of 0 starts at the root rows,
        /// and each category found recurses with its own exported CategoryID to pick up its
        /// children. pageTemplatesCategoriesHashTable maps exported CategoryID to target CategoryId
        /// and is both the visited set and the source of parent IDs for children.
        /// </summary>
        private static void ImportAllPageTemplateCategories(DataSet ds, int parentId)
        {
            DataRow[] rows = null;

            // Root level: with a parent column, the roots are rows whose parent is NULL; without
            // it, the export is flat and every row is a root.
            if (parentId == 0)
            {
                if (ds.Tables[0].Columns.Contains("CategoryParentID"))
                {
                    rows = ds.Tables[0].Select("CategoryParentID is NULL");
                }
                else
                {
                    rows = ds.Tables[0].Select();
                }
            }
            else
            {
                if (ds.Tables[0].Columns.Contains("CategoryParentID"))
                {
                    // The filter is built from an int, so no quoting is needed. An exported parent
                    // 5 selects rows with CategoryParentID=5.
                    rows = ds.Tables[0].Select("CategoryParentID=" + parentId);
                }
                else
                {
                    // A filter that is always false yields an empty array, so without a parent
                    // column the recursion ends after the root level.
                    rows = ds.Tables[0].Select("1=0");
                }
            }

            foreach (DataRow dr in rows)
            {
                // A category already in the map is skipped entirely, which also stops it being
                // imported twice if it is reached again through recursion.
                if (!pageTemplatesCategoriesHashTable.ContainsKey(Convert.ToInt32(dr["CategoryID"])))
                {
                    PageTemplateCategoryInfo newCategoryInfo = null;
                    // Existence is decided by display name. A category with the same display name
                    // in the target is reused instead of being created.
                    if (!PageTemplateCategoryInfoProvider.PageTemplateCategoryExists(dr["CategoryDisplayName"].ToString()))
                    {
                        newCategoryInfo = new PageTemplateCategoryInfo(dr);
                        // The exported ID is cleared before saving, and the ID read back after
                        // SetPageTemplateCategoryInfo is the one stored in the map.
                        newCategoryInfo.CategoryId = 0;
                        if (dr.Table.Columns.Contains("CategoryParentID") && !dr.IsNull("CategoryParentID"))
                        {
                            // The parent was mapped before this child was reached, because the
                            // parent's row was stored in the map before its recursive call.
                            // Example: exported 5 saved as 12 stores map[5]=12, so child 7 with
                            // parent 5 gets ParentId 12. A missing key converts from null to 0.
                            newCategoryInfo.ParentId = Convert.ToInt32(pageTemplatesCategoriesHashTable[Convert.ToInt32(dr["CategoryParentID"])]);
                        }
                        PageTemplateCategoryInfoProvider.SetPageTemplateCategoryInfo(newCategoryInfo);
                    }
                    else
                    {
                        newCategoryInfo = PageTemplateCategoryInfoProvider.GetPageTemplateCategoryInfo(dr["CategoryDisplayName"].ToString());
                    }

                    // The key is the exported ID and the value is the target ID. This holds both
                    // for newly created categories and for existing ones reused by name.
                    pageTemplatesCategoriesHashTable[Convert.ToInt32(dr["CategoryID"])] = newCategoryInfo.CategoryId;

                    // Recursion happens only after the map entry is stored, because children
                    // depend on it to resolve their ParentId.
                    ImportAllPageTemplateCategories(ds, Convert.ToInt32(dr["CategoryID"]));
                }
            }
        }


        /// <summary>
        /// Imports web part categories with the same depth-first walk as the page template version,
        /// using webPartCategoriesHashTable as both the visited set and the map from exported
        /// CategoryID to target CategoryID.
        /// </summary>
        private static void ImportAllWebPartCategories(DataSet ds, int parentId)
        {
            DataRow[] rows = null;

            if (parentId == 0)
            {
                if (ds.Tables[0].Columns.Contains("CategoryParentID"))
                {
                    rows = ds.Tables[0].Select("CategoryParentID is NULL");
                }
                else
                {
                    rows = ds.Tables[0].Select();
                }
            }
            else
            {
                if (ds.Tables[0].Columns.Contains("CategoryParentID"))
                {
                    rows = ds.Tables[0].Select("CategoryParentID=" + parentId);
                }
                else
                {
                    rows = ds.Tables[0].Select("1=0");
                }
            }

            foreach (DataRow dr in rows)
            {
                if (!webPartCategoriesHashTable.ContainsKey(Convert.ToInt32(dr["CategoryID"])))
                {
                    WebPartCategoryInfo newCategoryInfo = null;
                    if (!WebPartCategoryInfoProvider.WebPartCategoryExists(dr["CategoryDisplayName"].ToString()))
                    {
                        newCategoryInfo = new WebPartCategoryInfo(dr);
                        newCategoryInfo.CategoryID = 0;
                        if (dr.Table.Columns.Contains("CategoryParentID") && !dr.IsNull("CategoryParentID"))
                        {
                            // The parent's target ID comes from the map filled before this
                            // recursive level started. A missing entry converts to 0.
                            newCategoryInfo.CategoryParentID = Convert.ToInt32(webPartCategoriesHashTable[Convert.ToInt32(dr["CategoryParentID"])]);
                        }
                        WebPartCategoryInfoProvider.SetWebPartCategoryInfo(newCategoryInfo);
                    }
                    else
                    {
                        newCategoryInfo = WebPartCategoryInfoProvider.GetWebPartCategoryInfo(dr["CategoryDisplayName"].ToString());
                    }

                    // The map is filled for created and reused categories alike, so the children
                    // of a reused category attach to the existing target category.
                    webPartCategoriesHashTable[Convert.ToInt32(dr["CategoryID"])] = newCategoryInfo.CategoryID;

                    ImportAllWebPartCategories(ds, Convert.ToInt32(dr["CategoryID"]));
                }
            }
        }


        /// <summary>
        /// Copies webpart file from import folder to web site folder.
        /// </summary>
        /// <param name="settings">Settings</param>
        /// <param name="webPartName">Webpart name</param>
        /// <param name="webPartPath">Webpart path in CMSWebParts folder</param>
        private static void CopyWebPartFile(SiteImportSettings settings, string webPartName, string webPartPath)
        {
            // The web part's companion folder is named after the web part plus "_files" and sits
            // next to its file, in both source and target.
            string directoryName = webPartName + "_files";
            // Forward slashes are turned into backslashes so the stored path combines with the
            // Windows-style base folders below.
            webPartPath = webPartPath.Replace('/', '\\');
            // SourceFilePath and WebsitePath are joined by plain concatenation, so they must end
            // with a separator. Example: source "C:\Imp\" and path "Text\Editable.ascx" give
            // "C:\Imp\Data\Webparts\Text\Editable.ascx".
            string importFilePath = Path.Combine(settings.SourceFilePath + "Data\\Webparts", webPartPath);
            string importDirPath = Path.Combine(Path.GetDirectoryName(importFilePath), directoryName);
            string filePath = Path.Combine(settings.WebsitePath + "CMSWebParts", webPartPath);
            string dirPath = Path.Combine(Path.GetDirectoryName(filePath), directoryName);
            string directoryPath = Path.GetDirectoryName(filePath);

            // If the stored path is rooted or uses ".." to leave either base folder, Path.Combine
            // or GetFullPath would point outside it. Any of the four paths failing the check ends
            // the method silently with nothing copied.
            if (!IsPathInFolder(filePath, settings.WebsitePath + "CMSWebParts") || !IsPathInFolder(dirPath, settings.WebsitePath + "CMSWebParts")
                || !IsPathInFolder(importFilePath, settings.SourceFilePath + "Data\\Webparts") || !IsPathInFolder(importDirPath, settings.SourceFilePath + "Data\\Webparts"))
            {
                return;
            }

            if (!Directory.Exists(directoryPath))
            {
                try
                {
                    // A failure to create the directory is swallowed. The permission check below
                    // runs only if the directory now exists, and otherwise the copy attempt
                    // decides what happens.
                    DirectoryHelper.EnsureDiskPath(filePath, null);
                }
                catch
                {
                }
            }

            if ((Directory.Exists(directoryPath) && !DirectoryHelper.CheckPermissions(directoryPath)) || (Directory.Exists(dirPath) && !DirectoryHelper.CheckPermissions(dirPath)))
            {
                // The warning names the three expected source files and the companion folder, so
                // the user can copy them by hand; the method then returns without copying
                // anything.
                settings.PermissionWarningMessages.Add(String.Format(ResHelper.GetString("ImportProvider.PermissionErrorFileWebParts"), Path.GetFileName(importFilePath) + ".export", Path.GetFileName(importFilePath) + ".cs.export", ".vb.export", Path.GetDirectoryName(importFilePath), Path.GetDirectoryName(filePath), ".export", directoryName));
                return;
            }

            try
            {
                // Copy directory
                if (Directory.Exists(importDirPath))
                {
                    // The companion folder is copied before the files, and only when it exists in
                    // the package.
                    CopyDirectoryImport(importDirPath, dirPath, "*.*");
                }

                // Each source file carries an ".export" suffix that is dropped in the target. The
                // main file, its .cs and its .vb code-behind are copied in that order.
                CopyFile(importFilePath + ".export", filePath, true);
                CopyFile(importFilePath + ".cs.export", filePath + ".cs", true);
                CopyFile(importFilePath + ".vb.export", filePath + ".vb", true);
            }
            catch (FileNotFoundException)
            {
            }
            catch (DirectoryNotFoundException)
            {
            }
            catch (Exception ex)
            {
                // Missing files and folders are ignored above, so a web part without, for example,
                // a .vb file still imports. Any other error is rethrown wrapped, keeping the
                // original message and the inner exception.
                throw new Exception(ex.Message, ex);
            }
        }


        /// <summary>
        /// Copies form user control file from import folder to web site folder.
        /// </summary>
        /// <param name="settings">Settings</param>
        /// <param name="filePath">File path</param>
        private static void CopyFormUserControlFile(SiteImportSettings settings, string filePath)
        {
            // Form controls use the same path rules as web parts: slashes are normalized and the
            // path is resolved under Data\FormUserControls and CMSFormControls.
            filePath = filePath.Replace('/', '\\');
            string importFilePath = Path.Combine(settings.SourceFilePath + "Data\\FormUserControls", filePath);
            string filePath2 = Path.Combine(settings.WebsitePath + "CMSFormControls", filePath);

            // Both paths must stay inside their base folders; otherwise nothing is copied and no
            // warning is added.
            if (!IsPathInFolder(filePath2, settings.WebsitePath + "CMSFormControls") || !IsPathInFolder(importFilePath, settings.SourceFilePath + "Data\\FormUserControls"))
            {
                return;
            }

            string directoryPath = Path.GetDirectoryName(filePath2);

            if (!Directory.Exists(directoryPath))
            {
                try
                {
                    DirectoryHelper.EnsureDiskPath(filePath2, null);
                }
                catch
                {
                }
            }

            // Only the target directory's permissions are checked. If it could not be created, the
            // check is skipped and the copy goes ahead.
            if (Directory.Exists(directoryPath) && !DirectoryHelper.CheckPermissions(directoryPath))
            {
                settings.PermissionWarningMessages.Add(String.Format(ResHelper.GetString("ImportProvider.PermissionErrorFiles"), Path.GetFileName(importFilePath) + ".export", Path.GetFileName(importFilePath) + ".cs.export", ".vb.export", Path.GetDirectoryName(importFilePath), Path.GetDirectoryName(filePath2), ".export"));
                return;
            }

            // There is no try block here, unlike in CopyWebPartFile, so anything CopyFile throws
            // reaches the caller.
            CopyFile(importFilePath + ".export", filePath2, true);
            CopyFile(importFilePath + ".cs.export", filePath2 + ".cs", true);
            CopyFile(importFilePath + ".vb.export", filePath2 + ".vb", true);
        }


        /// <summary>
        /// Copies inline control file from import folder to web site folder.
        /// </summary>
        /// <param name="settings">Settings</param>
        /// <param name="filePath">File path</param>
        private static void CopyInlineControlFile(SiteImportSettings settings, string filePath)
        {
            // Inline controls follow the form control steps exactly, with Data\InlineControls as
            // the source and CMSInlineControls as the target.
            filePath = filePath.Replace('/', '\\');
            string importFilePath = Path.Combine(settings.SourceFilePath + "Data\\InlineControls", filePath);
            string filePath2 = Path.Combine(settings.WebsitePath + "CMSInlineControls", filePath);

            if (!IsPathInFolder(filePath2, settings.WebsitePath + "CMSInlineControls") || !IsPathInFolder(importFilePath, settings.SourceFilePath + "Data\\InlineControls"))
            {
                return;
            }

            string directoryPath = Path.GetDirectoryName(filePath2);

            if (!Directory.Exists(directoryPath))
            {
                try
                {
                    DirectoryHelper.EnsureDiskPath(filePath2, null);
                }
                catch
                {
                }
            }

            if (Directory.Exists(directoryPath) && !DirectoryHelper.CheckPermissions(directoryPath))
            {
                settings.PermissionWarningMessages.Add(String.Format(ResHelper.GetString("ImportProvider.PermissionErrorFiles"), Path.GetFileName(importFilePath) + ".export", Path.GetFileName(importFilePath) + ".cs.export", ".vb.export", Path.GetDirectoryName(importFilePath), Path.GetDirectoryName(filePath2), ".export"));
                return;
            }

            // As with form controls, the three copies run unguarded, so errors from CopyFile
            // propagate.
            CopyFile(importFilePath + ".export", filePath2, true);
            CopyFile(importFilePath + ".cs.export", filePath2 + ".cs", true);
            CopyFile(importFilePath + ".vb.export", filePath2 + ".vb", true);
        }


        /// <summary>
        /// Copies ASPX page template file from import folder to web site folder.
        /// </summary>
        /// <param name="settings">Settings</param>
        /// <param name="filePath">File path (relative to template folder)</param>
        private static void CopyASPXTemplateFile(SiteImportSettings settings, string filePath)
        {
            // An empty path means there is nothing to copy and the method returns at once. A null
            // path would throw at the Replace below.
            if (filePath == "")
            {
                return;
            }
            // Copy ASPX template's files
            // Get path to source template folder
            string sourceTemplateFolderPath = settings.SourceFilePath + "Data\\Templates";
            // Trimming and re-adding the backslash leaves exactly one trailing separator, which
            // the folder check and the combine below rely on.
            sourceTemplateFolderPath = sourceTemplateFolderPath.TrimEnd('\\') + "\\";

            // Get template path to destination folder path
            string webSitePath = UrlHelper.CombinePath(filePath.Replace('/', '\\'), '\\', settings.WebsitePath, null);
            // Check destination folder permissions
            string dstDirPath = Path.GetDirectoryName(webSitePath);

            // The template's file name is taken from the resolved target path and then reused to
            // build the source file name.
            string templateFileName = Path.GetFileName(webSitePath);
            string templateCsFileName = templateFileName + ".cs";
            string templateVbFileName = templateFileName + ".vb";
            string dstTemplateCsFilePath = Path.Combine(dstDirPath, templateCsFileName);
            string dstTemplateVbFilePath = Path.Combine(dstDirPath, templateVbFileName);

            // Get source path
            char[] charsToTrim = { '~', '/', '\\' };
            // The source path is rebuilt from the stored path's directory with any leading "~",
            // "/" or "\" removed. Example: "~/CMSTemplates/Corp/Home.aspx" gives
            // "CMSTemplates\Corp", then "...\Data\Templates\CMSTemplates\Corp\Home.aspx".
            string srcDirPath = Path.GetDirectoryName(filePath).TrimStart(charsToTrim).Replace('/', '\\');
            srcDirPath = Path.Combine(sourceTemplateFolderPath, srcDirPath);
            // Despite its name, srcDirPath now holds the full source file path without the
            // ".export" suffix; the .cs and .vb paths are derived from it.
            srcDirPath = srcDirPath.TrimEnd('\\') + "\\" + templateFileName;
            string srcTemplateCsFilePath = srcDirPath + ".cs";
            string srcTemplateVbFilePath = srcDirPath + ".vb";

            // The target only has to lie somewhere inside the web site folder, while the source
            // must lie inside the templates folder of the package.
            if (!IsPathInFolder(webSitePath, settings.WebsitePath) || !IsPathInFolder(srcDirPath, sourceTemplateFolderPath))
            {
                return;
            }

            if (!Directory.Exists(dstDirPath))
            {
                try
                {
                    DirectoryHelper.EnsureDiskPath(webSitePath, null);
                }
                catch
                {
                }
            }

            if (Directory.Exists(dstDirPath) && !DirectoryHelper.CheckPermissions(dstDirPath))
            {
                // The warning lists the expected source file names and both directories, and no
                // file is copied.
                settings.PermissionWarningMessages.Add(String.Format(ResHelper.GetString("ImportProvider.PermissionErrorFiles"), templateFileName + ".export", templateCsFileName + ".export", ".vb.export", Path.GetDirectoryName(srcDirPath), dstDirPath, ".export"));
                return;
            }

            // Copy files
            CopyFile(srcDirPath + ".export", webSitePath, true);
            // The code-behind copies follow the main file. Like the control helpers, this method
            // does not catch errors from CopyFile.
            CopyFile(srcTemplateCsFilePath + ".export", dstTemplateCsFilePath, true);
            CopyFile(srcTemplateVbFilePath + ".export", dstTemplateVbFilePath, true);
        }


        /// <summary>
        /// Copies document type icon file to the cms site.
        /// </summary>
        /// <param name="settings">Settings</param>
        /// <param name="className">Document type icon file name</param>
        private static void CopyDocTypeIconFile(SiteImportSettings settings, string className)
        {
            // The icon name comes from the class name with dots replaced by underscores. Example:
            // "CMS.MenuItem" becomes "CMS_MenuItem.gif".
            string iconName = className.Replace('.', '_') + ".gif";

            string iconFilePath = Path.Combine(settings.SourceFilePath, @"Data\DocTypesIcons\" + iconName);
            string themeFilePath = Path.Combine(settings.WebsitePath, @"App_Themes\Default\Images\CMSDesk\Icons\" + iconName);

            // The icon must stay inside the theme's CMSDesk icons folder and the package's
            // DocTypesIcons folder; a class name with path characters fails this check.
            if (!IsPathInFolder(themeFilePath, Path.Combine(settings.WebsitePath, @"App_Themes\Default\Images\CMSDesk\Icons"))
                || !IsPathInFolder(iconFilePath, Path.Combine(settings.SourceFilePath, @"Data\DocTypesIcons")))
            {
                return;
            }

            string themeDirPath = Path.GetDirectoryName(themeFilePath);

            if (!Directory.Exists(themeDirPath))
            {
                try
                {
                    DirectoryHelper.EnsureDiskPath(themeFilePath, null);
                }
                catch
                {
                }
            }

            if (Directory.Exists(themeDirPath) && !DirectoryHelper.CheckPermissions(themeDirPath))
            {
                settings.PermissionWarningMessages.Add(String.Format(ResHelper.GetString("ImportProvider.PermissionErrorFile"), Path.GetFileName(iconFilePath) + ".export", Path.GetDirectoryName(iconFilePath), Path.GetDirectoryName(themeFilePath), ".export"));
                return;
            }

            // Only a single file is copied, the packaged ".export" copy of the icon, and it
            // overwrites any icon already in place.
            CopyFile(iconFilePath + ".export", themeFilePath, true);
        }


        /// <summary>
        /// Copies CSS style file to the cms site.
        /// </summary>
        /// <param name="settings">Settings</param>
        /// <param name="cssStyle">CSS style file name</param>
        private static void CopySkinFolder(SiteImportSettings settings, string cssStyle)
        {
            // Each skin is a whole folder named after the given name, copied from Data\Skins in
            // the package into App_Themes.
            string cssStyleDirPath = Path.Combine(settings.SourceFilePath + "Data\\Skins", cssStyle);
            string themesFolder = Path.Combine(settings.WebsitePath, @"App_Themes");
            string cssStyleFolder = Path.Combine(themesFolder,  cssStyle);

            // The skin name could contain ".." or a rooted path, so both resulting folders are
            // checked against their base folders before anything is touched.
            if (!IsPathInFolder(cssStyleFolder, themesFolder) || !IsPathInFolder(cssStyleDirPath, settings.SourceFilePath + "Data\\Skins"))
            {
                return;
            }

            // Permissions are checked on App_Themes itself, not on the skin's own folder, and only
            // when App_Themes already exists.
            if (Directory.Exists(themesFolder) && !DirectoryHelper.CheckPermissions(themesFolder))
            {
                settings.PermissionWarningMessages.Add(String.Format(ResHelper.GetString("ImportProvider.PermissionErrorDir"), cssStyleDirPath, cssStyleFolder, ".export"));
                return;
            }


            // A skin missing from the package is skipped without a warning.
            if (Directory.Exists(cssStyleDirPath))
            {
                CopyDirectoryImport(cssStyleDirPath, cssStyleFolder, "*.*");
            }
        }

        /// <summary>
        /// Returns true if the given path lies inside the given folder.
        /// </summary>
        /// <param name="path">Path to check</param>
        /// <param name="folder">Base folder</param>
        private static bool IsPathInFolder(string path, string folder)
        {
            // GetFullPath resolves ".." segments and relative paths against the current directory,
            // and an empty folder means the current directory. The appended backslash stops
            // "C:\Site\CMSWebParts2" from matching the folder "C:\Site\CMSWebParts".
            string fullFolder = Path.GetFullPath(String.IsNullOrEmpty(folder) ? "." : folder).TrimEnd('\\') + "\\";
            string fullPath = Path.GetFullPath(path);
            // The comparison ignores case. The folder itself does not count as inside, because
            // "C:\a" does not start with "C:\a\".
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Sets the document property value by given hash table.
        /// </summary>
        /// <param name="settings">Settings</param>
        /// <param name="tNode">Document</param>
        /// <param name="dr">Data row to get value from</param>
        /// <param name="columnName">Column name</param>
        /// <param name="hashTable">Hash table translating original IDs to new IDs</param>
        /// <param name="allowNullReplacement">If true, value can be replaced by null</param>
        private static void SetDependentDocumentProperty(SiteImportSettings settings, TreeNode tNode, DataRow dr, string columnName, Hashtable hashTable, bool allowNullReplacement)
        {
            // Without the ID map the document cannot be imported safely. The failure is logged and
            // then thrown, which stops this document's import.
            if (hashTable == null)
            {
                UpdateErrorLog(settings, "Node with alias path '" + tNode.NodeAliasPath + "' hasn't been imported because neccessary hastable not initialized.", "", "");
                throw new Exception("Node with alias path '" + tNode.NodeAliasPath + "' hasn't been imported because neccessary hastable not initialized.");
            }

            // A missing or non-integer column value becomes 0, which the code below treats as "no
            // dependency".
            int Id = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(dr, columnName), 0);
            // For the style sheet column, -1 is a real value meaning "no style sheet". It is
            // written through as is, because the map would not translate it. The column name is
            // compared case-insensitively.
            if (columnName.ToLower() == "documentstylesheetid" && Id == -1)
            {
                // Document has no style sheet attached
                tNode.SetValue(columnName, -1);
                return;
            }
            if (Id != 0)
            {
                // A key missing from the map gives null, which converts to 0 and so counts as
                // "dependent object not imported". Example: row value 14 with map[14]=31 writes
                // 31.
                int i = Convert.ToInt32(hashTable[Id]);
                if (i != 0)
                {
                    tNode.SetValue(columnName, i);
                }
                else
                {
                    // When null replacement is allowed, the dependency is cleared and the import
                    // goes on; otherwise the document is logged and rejected with an exception.
                    if (allowNullReplacement)
                    {
                        tNode.SetValue(columnName, null);
                    }
                    else
                    {
                        UpdateErrorLog(settings, "Node with alias path '" + tNode.NodeAliasPath + "' hasn't been imported because dependent object not found. (" + columnName + ")", "", "");
                        throw new Exception(String.Format(ResHelper.GetString("ImportProvider.DependentDocObjectNotImported"), tNode.NodeAliasPath) + " (" + columnName + ")");
                    }
                }
            }
        }


        /// <summary>
        /// Sets the document user property value by given ID
        /// </summary>
        /// <param name="settings">Settings</param>
        /// <param name="tNode">Document</param>
        /// <param name="dr">Data row to get value from</param>
        /// <param name="columnName">Column name</param>
        private static void SetDependentDocumentUserProperty(SiteImportSettings settings, TreeNode tNode, DataRow dr, string columnName)
        {
            // User references use the shared usersHashTable. A 0 or missing value leaves the
            // column untouched.
            int Id = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(dr, columnName), 0);
            if (Id != 0)
            {
                // A user missing from the map converts to 0 and falls through to the replacement
                // below instead of failing the document.
                int newUserId = Convert.ToInt32(usersHashTable[Id]);
                if (newUserId != 0)
                {
                    tNode.SetValue(columnName, newUserId);
                }
                else
                {
                    // Replace the ID with the ID of the administrator
                    UserInfo userInfo = UserInfoProvider.GetUserInfo("administrator");
                    // If no user with that name exists, the column is set to null instead.
                    if (userInfo != null)
                    {
                        tNode.SetValue(columnName, userInfo.UserID);
                    }
                    else
                    {
                        tNode.SetValue(columnName, null);
                    }
                }
            }
        }

        #endregion


        /// <summary>
        /// Creates a log entry for the import.
        /// </summary>
        /// <param name="settings">Settings apply during import</param>
        /// <param name="source">Log source</param>
        /// <param name="code">Log (EventCode).</param>
        /// <param name="description">Log description</param>
        public static DataClass CreateLog(SiteImportSettings settings, string source, string code, string description)
        {
            // A new event log record of type "I" is created, stamped with the current time and the
            // current user. CMSContext.CurrentUser is cast to UserInfo, so a null current user
            // would throw here.
            DataClass dc = new DataClass("CMS.EventLog");
            dc.SetValue("EventType", "I");
            dc.SetValue("EventTime", DateTime.Now);
            dc.SetValue("Source", source);
            dc.SetValue("EventCode", code);
            dc.SetValue("UserID", ((UserInfo)CMSContext.CurrentUser).UserID);
            dc.SetValue("UserName", ((UserInfo)CMSContext.CurrentUser).UserName);
            dc.SetValue("EventDescription", description);

            dc.Insert();

            // The ID read back after Insert is stored in the settings. UpdateLog finds the record
            // through this ID, so CreateLog has to run before any UpdateLog call.
            settings.EventLogId = Convert.ToInt32(dc.GetValue("EventID"));

            return dc;
        }


        /// <summary>
        /// Updates a log entry according to specified import settings.
        /// </summary>
        /// <param name="settings">Settings apply during import</param>
        /// <param name="description">Log description</param>
        /// <param name="startPartial">Indicates if partial logging should be started</param>
        private static void UpdateLog(SiteImportSettings settings, string description, bool startPartial)
        {
            // An EventLogId of 0 means no log record was ever created. In that case only an error
            // event is written, and the global, partial and progress logs are not updated.
            if (settings.EventLogId != 0)
            {
                GeneralConnection cn = ConnectionHelper.GetConnection();
                DataClass dc = new DataClass("CMS.EventLog", settings.EventLogId, cn);

                // If the stored record can no longer be loaded, a fresh one is created. CreateLog
                // also replaces settings.EventLogId, so later updates go to the new record.
                if (dc.IsEmpty())
                {
                    // Create new log entry
                    dc = CreateLog(settings, "Site creation and import", "SITECREATION", "Import restored");
                }
                string s = Convert.ToString(dc.GetValue("EventDescription"));
                // Each update appends to the existing description with an HTML line break, so the
                // record builds up a running history of the import.
                dc.SetValue("EventDescription", s + "<br/>" + description);
                dc.Update();

                settings.LogGlobalImportState(LogStatusEnum.Info, description);

                if (startPartial)
                {
                    // The startPartial flag decides whether this message opens a new section of
                    // the partial log or is added to the current one as plain info.
                    settings.LogPartialImportState(LogStatusEnum.Start, description);
                }
                else
                {
                    settings.LogPartialImportState(LogStatusEnum.Info, description);
                }

                LogProgress(description);
            }
            else
            {
                EventLogProvider evpui = new EventLogProvider();
                // The same process name is used here as when the log is created, with a
                // "SITEERROR" code.
                evpui.LogEvent("E", DateTime.Now, "Site creation and import", "SITEERROR", ((UserInfo)CMSContext.CurrentUser).UserID, ((UserInfo)CMSContext.CurrentUser).UserName, 0, "", "", "Logging site creation and import process unexpectly stopped", 0, "");
            }
        }

        #endregion
    }
}
