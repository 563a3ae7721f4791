using System;
using System.Collections;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Web;

using CMS.CMSEcommerce;
using CMS.CMSImportExport;
using CMS.DataEngine;
using CMS.Ecommerce;
using CMS.GlobalHelper;

using DirectoryHelper = CMS.IO.DirectoryHelper;

namespace CMS.ImportExport
{
    /// <summary>
    /// Import provider: the temporary files of a zipped package, the selection columns, the files
    /// the import handlers move and the e-commerce objects bound to customers and orders.
    /// </summary>
    public static partial class ImportProvider
    {
        #region "Temporary files"

        /// <summary>
        /// Source files (package path to target path) the import handlers queued, copied after the objects.
        /// </summary>
        private static readonly Hashtable sourceFiles = new Hashtable();


        /// <summary>
        /// Unzips a .zip package into the import tmp folder (~/CMSSiteUtils/Import/tmp/&lt;package name&gt;)
        /// and points SourceFilePath at it; a folder package is used as it is.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void CreateTemporaryFiles(SiteImportSettings settings)
        {
            string source = settings.SourceFilePath;
            if ((source != null) && source.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
            {
                string tmpPath = Path.Combine(HttpRuntime.AppDomainAppPath, "CMSSiteUtils", "Import", TMP_PATH, Path.GetFileNameWithoutExtension(source));
                if (Directory.Exists(tmpPath))
                {
                    Directory.Delete(tmpPath, true);
                }
                ZipFile.ExtractToDirectory(source, tmpPath);
                settings.SetSourceFolder(DirectoryHelper.EnsurePathBackSlash(tmpPath));
            }
            settings.TempFilesCreated = true;
        }


        /// <summary>
        /// Deletes the unzipped package (when the settings allow it or always when forced).
        /// </summary>
        /// <param name="settings">Import settings</param>
        /// <param name="onlyIfAllowed">Delete only when DeleteTempFiles is set</param>
        public static void DeleteTemporaryFiles(SiteImportSettings settings, bool onlyIfAllowed)
        {
            string path = settings.SourceFilePath;
            if (settings.TempFilesCreated && (!onlyIfAllowed || settings.DeleteTempFiles) && (path != null)
                && path.TrimEnd('\\', '/').Contains(Path.DirectorySeparatorChar + TMP_PATH + Path.DirectorySeparatorChar))
            {
                try
                {
                    DirectoryHelper.DeleteDirectory(path, true);
                }
                catch (Exception)
                {
                    throw new TemporaryFilesDeletionException(string.Format(ResHelper.GetString("ImportSite.ErrorTmpFilesDeletion"), path));
                }
            }
        }


        /// <summary>
        /// Adds the column "conflicted" (the object already exists) to the first table of the data set.
        /// </summary>
        /// <param name="ds">Data set</param>
        private static void AddColumnsToDataSet(DataSet ds)
        {
            if (!ds.Tables[0].Columns.Contains("conflicted"))
            {
                ds.Tables[0].Columns.Add("conflicted", typeof(bool));
            }
        }


        /// <summary>
        /// The web site path the files are imported to (the physical website path of the settings).
        /// </summary>
        /// <param name="settings">Import settings</param>
        /// <param name="websitePath">Website path</param>
        public static string GetTargetPath(SiteImportSettings settings, string websitePath)
        {
            return DirectoryHelper.EnsurePathBackSlash(websitePath ?? settings.WebsitePath);
        }


        /// <summary>
        /// Queues a file of the package to be copied to the target when the objects are imported.
        /// </summary>
        /// <param name="objectType">Object type the file belongs to</param>
        /// <param name="settings">Import settings</param>
        /// <param name="sourcePath">File in the unzipped package</param>
        /// <param name="targetPath">Target file</param>
        public static void AddSourceFiles(string objectType, SiteImportSettings settings, string sourcePath, string targetPath)
        {
            sourceFiles[sourcePath] = targetPath;
        }


        /// <summary>
        /// Copies the queued files that exist in the package (with or without the export extension).
        /// </summary>
        private static void CopySourceFiles()
        {
            foreach (DictionaryEntry file in sourceFiles)
            {
                string source = (string)file.Key;
                source = File.Exists(source) ? source : source + ExportProvider.EXPORT_EXTENSION;
                if (File.Exists(source))
                {
                    DirectoryHelper.EnsureDiskPath((string)file.Value, null);
                    File.Copy(source, (string)file.Value, true);
                }
            }
            sourceFiles.Clear();
        }


        /// <summary>
        /// Raises GetImportData for the package data of the object type (its table named after the
        /// type's class: cms.settingskey is cms_settingskey), so the handlers change them before the import.
        /// </summary>
        private static void GetImportData(SiteImportSettings settings, string objectType, DataSet ds)
        {
            if (ds != null)
            {
                ds.Tables[0].TableName = CMSObjectHelper.GetTableName(ModuleManager.GetReadOnlyObject(objectType));
                ImportExportEvents.GetImportData.StartEvent(new ImportGetDataEventArgs { Settings = settings, ObjectType = objectType, Data = ds }).FinishEvent();
            }
        }


        /// <summary>
        /// Raises ImportObjectType after the site's objects of the type are imported (their table named
        /// after the type's class), then copies the files the handlers queued.
        /// </summary>
        private static void ImportObjectType(SiteImportSettings settings, string objectType, DataSet ds)
        {
            if (ds != null)
            {
                ds.Tables[0].TableName = CMSObjectHelper.GetTableName(ModuleManager.GetReadOnlyObject(objectType));
                ImportExportEvents.ImportObjectType.RaiseAfter(null, new ImportDataEventArgs { Settings = settings, ObjectType = objectType, Data = ds, SiteObjects = true });
                CopySourceFiles();
            }
        }


        /// <summary>
        /// Stops the import as canceled.
        /// </summary>
        public static void ImportCanceled()
        {
            throw new ProcessCanceledException(ResHelper.GetString("ImportSite.ImportCanceled"));
        }

        #endregion


        #region "Ecommerce"

        /// <summary>
        /// Imports the customers' addresses.
        /// </summary>
        private static void SetCOMAddresses(SiteImportSettings settings)
        {
            SetCOMObjects(settings, "COM\\addresses.xml.export", "addresses", "AddressID", comAddressesHashTable, dr => new AddressInfo(dr), AddressInfoProvider.SetAddressInfo,
                "AddressCustomerID", comCustomersHashTable, "AddressCountryID", countryHashTable, "AddressStateID", stateHashTable);
        }


        /// <summary>
        /// Imports the orders.
        /// </summary>
        private static void SetCOMOrders(SiteImportSettings settings)
        {
            SetCOMObjects(settings, "COM\\orders.xml.export", "orders", "OrderID", comOrdersHashTable, dr => new OrderInfo(dr), OrderInfoProvider.SetOrderInfo,
                "OrderCustomerID", comCustomersHashTable, "OrderBillingAddressID", comAddressesHashTable, "OrderShippingAddressID", comAddressesHashTable,
                "OrderStatusID", comOrderStatusesHashTable, "OrderCurrencyID", comCurrenciesHashTable, "OrderSiteID", null);
        }


        /// <summary>
        /// Imports the products.
        /// </summary>
        private static void SetCOMSKUs(SiteImportSettings settings)
        {
            SetCOMObjects(settings, "COM\\skus.xml.export", "skus", "SKUID", comSKUsHashTable, dr => new SKUInfo(dr), SKUInfoProvider.SetSKUInfo,
                "SKUDepartmentID", comDepartmentsHashTable, "SKUManufacturerID", comManufacturersHashTable, "SKUSupplierID", comSuppliersHashTable,
                "SKUInternalStatusID", comInternalStatusesHashTable, "SKUPublicStatusID", comPublicStatusesHashTable);
        }


        /// <summary>
        /// Imports the order items.
        /// </summary>
        private static void SetCOMOrderItems(SiteImportSettings settings)
        {
            SetCOMObjects(settings, "COM\\orderitems.xml.export", "orderitems", "OrderItemID", null, dr => new OrderItemInfo(dr), OrderItemInfoProvider.SetOrderItemInfo,
                "OrderItemOrderID", comOrdersHashTable, "OrderItemSKUID", comSKUsHashTable);
        }


        /// <summary>
        /// Imports the objects of the package file as new ones, their IDs (and the foreign keys given as
        /// column and ID table pairs; a null table means the new site) translated to the new objects'.
        /// </summary>
        private static void SetCOMObjects<TInfo>(SiteImportSettings settings, string fileName, string tagName, string idColumn, Hashtable ids, Func<DataRow, TInfo> create, Action<TInfo> save, params object[] foreignKeys)
            where TInfo : BaseInfo
        {
            if (settings.CancelImport)
            {
                return;
            }

            InitAction(settings);
            DataSet ds = GetDataSetFromXml(settings, fileName, tagName);
            if (ds != null)
            {
                UpdateLog(settings, "Importing COM " + tagName, false);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    try
                    {
                        TInfo info = create(dr);
                        info.SetValue(idColumn, 0);
                        for (int i = 0; i < foreignKeys.Length; i += 2)
                        {
                            string column = (string)foreignKeys[i];
                            var table = (Hashtable)foreignKeys[i + 1];
                            info.SetValue(column, (table == null) ? settings.NewSiteId : ValidationHelper.GetInteger(table[ValidationHelper.GetInteger(DataHelper.GetDataRowValue(dr, column), 0)], 0));
                        }
                        save(info);
                        if (ids != null)
                        {
                            ids[Convert.ToInt32(dr[idColumn])] = info.GetValue(idColumn);
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Importing " + tagName, ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }
            EndAction(settings);
        }

        #endregion
    }
}
