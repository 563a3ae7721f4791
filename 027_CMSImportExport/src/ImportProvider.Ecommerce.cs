using System;
using System.Data;
using System.Web;

using CMS.CMSHelper;
using CMS.DataProviderSQL;
using CMS.EventLog;
using CMS.FileManager;
using CMS.GlobalHelper;
using CMS.LicenseProvider;
using CMS.ResourceManager;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.TreeEngine;
using CMS.DocumentEngine;
using CMS.Ecommerce;
using CMS.CMSEcommerce;
using DiscountCouponInfoProvider = CMS.CMSEcommerce.DiscountCouponInfoProvider;


namespace CMS.ImportExport
{
    /// <summary>
    /// Provides data import methods
    /// </summary>
    public static partial class ImportProvider
    {
        #region "COM Methods"

        /// <summary>
        /// Imports and assigns tax classes and tax class countries.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetCOMTaxClasses(SiteImportSettings settings)
        {
            // Checked before InitAction, so a cancelled import does no work here at all. Every
            // later cancellation check returns from inside a loop, which also skips the EndAction
            // call at the end of the method.
            if (settings.CancelImport)
            {
                return;
            }

            // Paired with EndAction at the end of the method; only a run that gets through both
            // sections without cancellation or an exception reaches that call.
            InitAction(settings);

            // Tax classes import
            DataSet taxClassesDataSet = GetDataSetFromXml(settings, "COM\\taxclasses.xml.export", "taxclasses");
            // Both the tax class rows and the tax class country rows are processed inside this
            // branch. An export with no taxclasses table therefore imports no country relations
            // either, even though both tables come from the same file.
            if (taxClassesDataSet != null)
            {
                UpdateLog(settings, "Importing COM taxclasses", false);
                string taxClassName;
                int newTaxClassId;
                bool handleObject;

                TaxClassInfo taxClass;
                TaxClassInfo newTaxClass;

                // Import tax classes data
                foreach (DataRow taxClassRow in taxClassesDataSet.Tables[0].Rows)
                {
                    // Cancellation is polled once per row. Rows already saved stay saved, and the
                    // rest of the method, including the country relations, is skipped.
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The lowercased name is both the lookup key for an existing tax class and the
                    // value searched for in SelectedTaxClasses; a row named "VAT" is looked up and
                    // matched as "vat".
                    taxClassName = taxClassRow["TaxClassName"].ToString().ToLower();

                    try
                    {
                        newTaxClassId = 0;
                        // Array.IndexOf compares strings exactly, so a selection entry matches
                        // only when it is already lowercase. A null selection array means no tax
                        // class is individually selected.
                        handleObject = (settings.SelectedTaxClasses != null) && (Array.IndexOf(settings.SelectedTaxClasses, taxClassName) != -1);

                        // Resolved before any write decision, so an existing tax class is mapped
                        // to its current ID even when this row is neither selected nor
                        // overwritten.
                        taxClass = TaxClassInfoProvider.GetTaxClassInfo(taxClassName);
                        if (taxClass != null)
                        {
                            newTaxClassId = taxClass.TaxClassID;
                        }

                        // Only web templates, selected rows or OverwriteAll lead to a write.
                        // Otherwise the row is only mapped: to the existing ID, or to 0 when no
                        // tax class of that name exists, and a 0 later makes the country relations
                        // for that tax class be skipped.
                        if (settings.IsWebTemplate || handleObject || settings.OverwriteAll)
                        {
                            if (taxClass != null)
                            {
                                // Overwrite COM tax class
                                if (settings.OverwriteAllowed)
                                {
                                    // The object is built from the exported row and then given the
                                    // existing ID, so saving replaces the current record instead
                                    // of using the row's exported ID. When OverwriteAllowed is
                                    // false, the existing tax class is left unchanged but its ID
                                    // is still mapped.
                                    newTaxClass = new TaxClassInfo(taxClassRow);

                                    // Update id
                                    newTaxClass.TaxClassID = taxClass.TaxClassID;

                                    TaxClassInfoProvider.SetTaxClassInfo(newTaxClass);
                                }
                            }
                            // Create new COM tax class
                            else
                            {
                                // The exported ID is cleared before saving so the row's old ID is
                                // not carried over. The ID read back after SetTaxClassInfo is the
                                // value stored in the mapping.
                                newTaxClass = new TaxClassInfo(taxClassRow);

                                // Update id
                                newTaxClass.TaxClassID = 0;

                                TaxClassInfoProvider.SetTaxClassInfo(newTaxClass);
                                newTaxClassId = newTaxClass.TaxClassID;
                            }
                        }

                        // Save tax class id to hash
                        comTaxClassHashTable[Convert.ToInt32(taxClassRow["TaxClassID"])] = newTaxClassId;
                    }
                    catch (Exception ex)
                    {
                        // A failure on any row runs ExceptionAction, logs the tax class name with
                        // the stack trace and rethrows, which ends the whole method without
                        // EndAction. This includes a non-numeric TaxClassID in Convert.ToInt32.
                        // Rows saved before the failure remain.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Importing taxclass '" + taxClassName + "'", ex.Message, ex.StackTrace);
                        // The new exception copies the message and keeps the original as
                        // InnerException, so callers see the same text and the first stack trace
                        // is preserved.
                        throw new Exception(ex.Message, ex);
                    }
                }

                // Tax class country import
                DataSet taxClassCountriesDataSet = GetDataSetFromXml(settings, "COM\\taxclasses.xml.export", "taxclasscountries");
                // This table also comes from the taxclasses export. It depends on
                // comTaxClassHashTable, filled by the loop above, and on countryHashTable, which
                // must already hold the country ID mapping when this method runs.
                if (taxClassCountriesDataSet != null)
                {
                    foreach (DataRow taxClassCountryRow in taxClassCountriesDataSet.Tables[0].Rows)
                    {
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        try
                        {
                            // Each exported ID is translated through its mapping, with 0 as the
                            // fallback. For example, a relation row with TaxClassID 7 and
                            // CountryID 12, where 7 was mapped to 3 and 12 to 45, is saved for tax
                            // class 3 and country 45.
                            int newTaxClassCountryTaxClassId = ValidationHelper.GetInteger(comTaxClassHashTable[Convert.ToInt32(taxClassCountryRow["TaxClassID"])], 0);
                            int newTaxClassCountryCountryId = ValidationHelper.GetInteger(countryHashTable[Convert.ToInt32(taxClassCountryRow["CountryID"])], 0);

                            // A relation is saved only when both sides translate to a nonzero ID.
                            // A tax class that was neither found nor created maps to 0, so its
                            // relations are dropped without an error.
                            if (newTaxClassCountryTaxClassId != 0 && newTaxClassCountryCountryId != 0)
                            {
                                // All other values come from the exported row; only the two
                                // foreign keys are replaced with IDs from this installation.
                                TaxClassCountryInfo newTaxRelation = new TaxClassCountryInfo(taxClassCountryRow);

                                newTaxRelation.CountryID = newTaxClassCountryCountryId;
                                newTaxRelation.TaxClassID = newTaxClassCountryTaxClassId;

                                TaxClassInfoProvider.SetTaxClassCountryInfo(newTaxRelation);
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionAction(settings);
                            UpdateErrorLog(settings, "Importing tax class country relations", ex.Message, ex.StackTrace);
                            throw new Exception(ex.Message, ex);
                        }
                    }
                }
            }

            EndAction(settings);
        }


        /// <summary>
        /// Imports discount coupons.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetCOMDiscountCoupons(SiteImportSettings settings)
        {
            // Follows the same flow as the tax class import. Rows are keyed by lowercased coupon
            // code, matched to existing coupons, and then created, overwritten or only mapped into
            // comDiscountCouponsHashTable; no dependent relation table is handled in this step.
            if (settings.CancelImport)
            {
                return;
            }

            InitAction(settings);

            DataSet discountCouponsDataSet = GetDataSetFromXml(settings, "COM\\discountcoupons.xml.export", "discountcoupon");
            if (discountCouponsDataSet != null)
            {
                UpdateLog(settings, "Importing COM discount coupons", false);
                string discountCouponCode;
                int newDiscountCouponId;
                bool handleObject;

                DiscountCouponInfo discountCoupon;
                DiscountCouponInfo newDiscountCoupon;

                // Import discount coupons data
                foreach (DataRow discountCouponRow in discountCouponsDataSet.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The coupon code identifies a coupon here. It is both the argument to
                    // GetDiscountCouponInfo and the value searched for in SelectedDiscountCoupons,
                    // so selection entries must be lowercase codes.
                    discountCouponCode = discountCouponRow["DiscountCouponCode"].ToString().ToLower();

                    try
                    {
                        newDiscountCouponId = 0;
                        handleObject = (settings.SelectedDiscountCoupons != null) && (Array.IndexOf(settings.SelectedDiscountCoupons, discountCouponCode) != -1);

                        discountCoupon = DiscountCouponInfoProvider.GetDiscountCouponInfo(discountCouponCode);
                        if (discountCoupon != null)
                        {
                            newDiscountCouponId = discountCoupon.DiscountCouponID;
                        }

                        // An unselected coupon that does not exist yet is not created. Its mapping
                        // becomes 0, and anything that resolves it through
                        // comDiscountCouponsHashTable gets 0.
                        if (settings.IsWebTemplate || handleObject || settings.OverwriteAll)
                        {
                            if (discountCoupon != null)
                            {
                                // Overwrite COM discount coupon
                                if (settings.OverwriteAllowed)
                                {
                                    // An existing coupon is replaced only when OverwriteAllowed is
                                    // set. The row's values are saved under the current coupon ID,
                                    // so that ID stays valid for everything already referring to
                                    // it.
                                    newDiscountCoupon = new DiscountCouponInfo(discountCouponRow);

                                    // Update id
                                    newDiscountCoupon.DiscountCouponID = discountCoupon.DiscountCouponID;

                                    DiscountCouponInfoProvider.SetDiscountCouponInfo(newDiscountCoupon);
                                }
                            }
                            // Create new COM discount coupon
                            else
                            {
                                // A new coupon is saved with ID 0, and the ID read back after
                                // saving becomes the mapped value.
                                newDiscountCoupon = new DiscountCouponInfo(discountCouponRow);

                                // Update id
                                newDiscountCoupon.DiscountCouponID = 0;

                                DiscountCouponInfoProvider.SetDiscountCouponInfo(newDiscountCoupon);
                                newDiscountCouponId = newDiscountCoupon.DiscountCouponID;
                            }
                        }

                        // Save discount coupon id to hash
                        comDiscountCouponsHashTable[Convert.ToInt32(discountCouponRow["DiscountCouponID"])] = newDiscountCouponId;
                    }
                    catch (Exception ex)
                    {
                        // An error stops the coupon import after logging the code of the failing
                        // coupon; coupons saved before it are kept.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Importing discount coupon '" + discountCouponCode + "'", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            EndAction(settings);
        }


        /// <summary>
        /// Imports internal and public statuses.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetCOMStatuses(SiteImportSettings settings)
        {
            // Imports two tables from the status export under one InitAction/EndAction pair:
            // internal statuses first, then public statuses. Each table uses the same
            // match-by-lowercased-name rules and fills its own mapping table. The public section
            // runs even when the internal table is absent.
            if (settings.CancelImport)
            {
                return;
            }

            InitAction(settings);

            DataSet internalStatusesDataSet = GetDataSetFromXml(settings, "COM\\status.xml.export", "internalstatus");
            // A null data set skips only the internal statuses; the public statuses below are
            // still read.
            if (internalStatusesDataSet != null)
            {
                UpdateLog(settings, "Importing COM internal statuses", false);
                string internalStatusName;
                int newInternalStatusId;
                bool handleObject;

                InternalStatusInfo internalStatus;
                InternalStatusInfo newInternalStatus;

                // Import internal statuses data
                foreach (DataRow internalStatusRow in internalStatusesDataSet.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The lowercased name is what is passed to GetInternalStatusInfo and searched
                    // for in SelectedInternalStatuses.
                    internalStatusName = internalStatusRow["InternalStatusName"].ToString().ToLower();

                    try
                    {
                        newInternalStatusId = 0;
                        handleObject = (settings.SelectedInternalStatuses != null) && (Array.IndexOf(settings.SelectedInternalStatuses, internalStatusName) != -1);

                        internalStatus = InternalStatusInfoProvider.GetInternalStatusInfo(internalStatusName);
                        if (internalStatus != null)
                        {
                            newInternalStatusId = internalStatus.InternalStatusID;
                        }

                        // When none of the three conditions holds, the status is not written, and
                        // comInternalStatusesHashTable gets the existing ID or 0.
                        if (settings.IsWebTemplate || handleObject || settings.OverwriteAll)
                        {
                            if (internalStatus != null)
                            {
                                // Overwrite COM internal status
                                if (settings.OverwriteAllowed)
                                {
                                    // With OverwriteAllowed set, the exported values are saved
                                    // under the existing status ID; without it, the current status
                                    // stays as it is and only its ID is mapped.
                                    newInternalStatus = new InternalStatusInfo(internalStatusRow);

                                    // Update id
                                    newInternalStatus.InternalStatusID = internalStatus.InternalStatusID;

                                    InternalStatusInfoProvider.SetInternalStatusInfo(newInternalStatus);
                                }
                            }
                            // Create new COM internal status
                            else
                            {
                                // A status that doesn't exist is created with ID 0, and the ID
                                // assigned on save is read back into the mapping.
                                newInternalStatus = new InternalStatusInfo(internalStatusRow);

                                // Update id
                                newInternalStatus.InternalStatusID = 0;

                                InternalStatusInfoProvider.SetInternalStatusInfo(newInternalStatus);
                                newInternalStatusId = newInternalStatus.InternalStatusID;
                            }
                        }

                        // Save internal status id to hash
                        comInternalStatusesHashTable[Convert.ToInt32(internalStatusRow["InternalStatusID"])] = newInternalStatusId;
                    }
                    catch (Exception ex)
                    {
                        // Errors abort the whole method, including the public statuses that have
                        // not been processed yet.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Importing internal status '" + internalStatusName + "'", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Public statuses come from the same export file. A cancellation or failure during the
            // internal loop returns before this point, so public statuses are then not imported.
            DataSet publicStatusesDataSet = GetDataSetFromXml(settings, "COM\\status.xml.export", "publicstatus");
            if (publicStatusesDataSet != null)
            {
                UpdateLog(settings, "Importing COM external statuses", false);
                string publicStatusName;
                int newPublicStatusId;
                bool handleObject;

                PublicStatusInfo publicStatus;
                PublicStatusInfo newPublicStatus;

                // Import public statuses data
                foreach (DataRow publicStatusRow in publicStatusesDataSet.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Keyed by the lowercased PublicStatusName, which is both the lookup argument
                    // and the value matched in SelectedPublicStatuses.
                    publicStatusName = publicStatusRow["PublicStatusName"].ToString().ToLower();

                    try
                    {
                        newPublicStatusId = 0;
                        handleObject = (settings.SelectedPublicStatuses != null) && (Array.IndexOf(settings.SelectedPublicStatuses, publicStatusName) != -1);

                        publicStatus = PublicStatusInfoProvider.GetPublicStatusInfo(publicStatusName);
                        if (publicStatus != null)
                        {
                            newPublicStatusId = publicStatus.PublicStatusID;
                        }

                        // An unhandled public status that has no existing counterpart is mapped to
                        // 0 and not created.
                        if (settings.IsWebTemplate || handleObject || settings.OverwriteAll)
                        {
                            if (publicStatus != null)
                            {
                                // Overwrite COM public status
                                if (settings.OverwriteAllowed)
                                {
                                    // Overwrite keeps the existing PublicStatusID so references to
                                    // the current status remain valid.
                                    newPublicStatus = new PublicStatusInfo(publicStatusRow);

                                    // Update id
                                    newPublicStatus.PublicStatusID = publicStatus.PublicStatusID;

                                    PublicStatusInfoProvider.SetPublicStatusInfo(newPublicStatus);
                                }
                            }
                            // Create new COM public status
                            else
                            {
                                // The ID is cleared so the save creates the status, and the ID
                                // read back becomes the mapped value.
                                newPublicStatus = new PublicStatusInfo(publicStatusRow);

                                // Update id
                                newPublicStatus.PublicStatusID = 0;

                                PublicStatusInfoProvider.SetPublicStatusInfo(newPublicStatus);
                                newPublicStatusId = newPublicStatus.PublicStatusID;
                            }
                        }

                        // Save public status id to hash
                        comPublicStatusesHashTable[Convert.ToInt32(publicStatusRow["PublicStatusID"])] = newPublicStatusId;
                    }
                    catch (Exception ex)
                    {
                        // Logs the failing public status name, then rethrows and skips EndAction.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Importing public status '" + publicStatusName + "'", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Reached only when neither status loop was cancelled and neither failed.
            EndAction(settings);
        }


        /// <summary>
        /// Imports departments.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetCOMDepartments(SiteImportSettings settings)
        {
            // Imports departments by lowercased name into comDepartmentsHashTable, then adds users
            // to departments from the userrelations export. Both IDs in each membership row are
            // translated through usersHashTable and the department mapping. The membership section
            // runs even when the departments table is absent; its lookups then rely only on what
            // comDepartmentsHashTable already holds.
            if (settings.CancelImport)
            {
                return;
            }

            InitAction(settings);

            DataSet departmentsDataSet = GetDataSetFromXml(settings, "COM\\departments.xml.export", "departments");
            if (departmentsDataSet != null)
            {
                UpdateLog(settings, "Importing COM departments", false);
                string departmentName;
                int newDepartmentId;
                bool handleObject;

                DepartmentInfo department;
                DepartmentInfo newDepartment;

                // Import departments
                foreach (DataRow departmentRow in departmentsDataSet.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The lowercased department name is used for the existing-department lookup
                    // and for matching SelectedDepartments.
                    departmentName = departmentRow["DepartmentName"].ToString().ToLower();

                    try
                    {
                        newDepartmentId = 0;
                        handleObject = (settings.SelectedDepartments != null) && (Array.IndexOf(settings.SelectedDepartments, departmentName) != -1);

                        department = DepartmentInfoProvider.GetDepartmentInfo(departmentName);
                        if (department != null)
                        {
                            newDepartmentId = department.DepartmentID;
                        }

                        // When none of the three conditions holds, the department is not written.
                        // Its mapping is the existing ID, or 0, which makes every membership row
                        // for it be skipped.
                        if (settings.IsWebTemplate || handleObject || settings.OverwriteAll)
                        {
                            if (department != null)
                            {
                                // Overwrite COM department
                                if (settings.OverwriteAllowed)
                                {
                                    // Overwriting saves the exported values under the existing
                                    // DepartmentID; without OverwriteAllowed, the existing
                                    // department is only mapped.
                                    newDepartment = new DepartmentInfo(departmentRow);

                                    // Update id
                                    newDepartment.DepartmentID = department.DepartmentID;

                                    DepartmentInfoProvider.SetDepartmentInfo(newDepartment);
                                }
                            }
                            // Create new COM department
                            else
                            {
                                // New departments are saved with ID 0, and the ID read back is
                                // stored for the membership rows below.
                                newDepartment = new DepartmentInfo(departmentRow);

                                // Update id
                                newDepartment.DepartmentID = 0;

                                DepartmentInfoProvider.SetDepartmentInfo(newDepartment);
                                newDepartmentId = newDepartment.DepartmentID;
                            }
                        }

                        // Save department id to hash
                        comDepartmentsHashTable[Convert.ToInt32(departmentRow["DepartmentID"])] = newDepartmentId;
                    }
                    catch (Exception ex)
                    {
                        // Errors stop the method before the membership rows are processed.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Importing department '" + departmentName + "'", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Membership comes from a different export file; usersHashTable must already be filled
            // for these rows to produce anything.
            DataSet departmentRelationsDataSet = GetDataSetFromXml(settings, "COM\\userrelations.xml.export", "departmentusers");
            if (departmentRelationsDataSet != null)
            {
                // Assign users to departments
                foreach (DataRow relationRow in departmentRelationsDataSet.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    try
                    {
                        // For example, a row with UserID 20 and DepartmentID 4, where user 20 was
                        // imported as 88 and department 4 as 2, adds user 88 to department 2. If
                        // either side translates to 0, the row is skipped.
                        int newUserId = ValidationHelper.GetInteger(usersHashTable[Convert.ToInt32(relationRow["UserID"])], 0);
                        int newDepartmentId = ValidationHelper.GetInteger(comDepartmentsHashTable[Convert.ToInt32(relationRow["DepartmentID"])], 0);

                        if (newUserId != 0 && newDepartmentId != 0)
                        {
                            // The department ID is passed first and the user ID second.
                            DepartmentInfoProvider.AddUserToDepartment(newDepartmentId, newUserId);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs and rethrows on the first membership row that fails; memberships
                        // added before it remain.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Adding user to department", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            EndAction(settings);
        }


        /// <summary>
        /// Imports currencies and exchange rates.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetCOMCurrencies(SiteImportSettings settings)
        {
            // Imports currencies by lowercased name into comCurrenciesHashTable, then updates or
            // creates exchange rates keyed by target currency and exchange table. The rate section
            // reads comExTablesHashTable, which SetCOMExchnageTables fills. Exchange tables must
            // therefore be imported before this method; otherwise every rate row translates to
            // table 0 and is skipped.
            if (settings.CancelImport)
            {
                return;
            }

            InitAction(settings);

            // Currencies import
            DataSet currenciesDataSet = GetDataSetFromXml(settings, "COM\\currencies.xml.export", "currency");
            if (currenciesDataSet != null)
            {
                UpdateLog(settings, "Importing COM currencies", false);
                string currencyName;
                int newCurrencyId;
                bool handleObject;

                CurrencyInfo currency;
                CurrencyInfo newCurrency;

                // Import currencies data
                foreach (DataRow currencyRow in currenciesDataSet.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The lowercased currency name is the lookup key and the value matched in
                    // SelectedCurrencies.
                    currencyName = currencyRow["CurrencyName"].ToString().ToLower();

                    try
                    {
                        newCurrencyId = 0;
                        handleObject = (settings.SelectedCurrencies != null) && (Array.IndexOf(settings.SelectedCurrencies, currencyName) != -1);

                        currency = CurrencyInfoProvider.GetCurrencyInfo(currencyName);
                        if (currency != null)
                        {
                            newCurrencyId = currency.CurrencyID;
                        }

                        // An unhandled currency that doesn't exist maps to 0. Any exchange rate
                        // targeting it is then skipped, and customers preferring it get currency
                        // 0.
                        if (settings.IsWebTemplate || handleObject || settings.OverwriteAll)
                        {
                            if (currency != null)
                            {
                                // Overwrite COM currency
                                if (settings.OverwriteAllowed)
                                {
                                    // Overwriting saves the exported values under the existing
                                    // CurrencyID, so existing references to that currency stay
                                    // valid.
                                    newCurrency = new CurrencyInfo(currencyRow);

                                    // Update id
                                    newCurrency.CurrencyID = currency.CurrencyID;

                                    CurrencyInfoProvider.SetCurrencyInfo(newCurrency);
                                }
                            }
                            // Create new COM currency
                            else
                            {
                                // A new currency is saved with ID 0, and the ID read back becomes
                                // the mapped value.
                                newCurrency = new CurrencyInfo(currencyRow);

                                // Update id
                                newCurrency.CurrencyID = 0;

                                CurrencyInfoProvider.SetCurrencyInfo(newCurrency);
                                newCurrencyId = newCurrency.CurrencyID;
                            }
                        }

                        // Save currency id to hash
                        comCurrenciesHashTable[Convert.ToInt32(currencyRow["CurrencyID"])] = newCurrencyId;
                    }
                    catch (Exception ex)
                    {
                        // A failing currency stops the method before any exchange rates are
                        // processed.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Importing currency '" + currencyName + "'", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Exchange rates import
            DataSet exchangeRatesDataSet = GetDataSetFromXml(settings, "COM\\currencies.xml.export", "currencyexrate");
            // Rates are processed whether or not the currency table was present. They ignore the
            // selection and overwrite flags: every row whose currency and table both translate
            // updates or creates a rate.
            if (exchangeRatesDataSet != null)
            {
                foreach (DataRow exchangeRateRow in exchangeRatesDataSet.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    try
                    {
                        // Only the target currency and the exchange table are translated; the rate
                        // value is read as a double with 0 as the fallback. For example,
                        // ExchangeRateToCurrencyID 5, ExchangeTableID 2 and value 1.25, with 5
                        // mapped to 9 and 2 mapped to 4, set the rate for currency 9 in table 4 to
                        // 1.25.
                        int newExchangeRateToCurrencyId = ValidationHelper.GetInteger(comCurrenciesHashTable[Convert.ToInt32(exchangeRateRow["ExchangeRateToCurrencyID"])], 0);
                        double newExchangeRateValue = ValidationHelper.GetDouble(exchangeRateRow["ExchangeRateValue"], 0);
                        int newExchangeRateExTableId = ValidationHelper.GetInteger(comExTablesHashTable[Convert.ToInt32(exchangeRateRow["ExchangeTableID"])], 0);

                        // A row is skipped when either reference translates to 0.
                        if (newExchangeRateToCurrencyId != 0 && newExchangeRateExTableId != 0)
                        {
                            // The pair of currency and table identifies a rate. An existing rate
                            // for that pair gets only its value replaced and keeps every other
                            // field.
                            ExchangeRateInfo newExchangeRate = ExchangeRateInfoProvider.GetExchangeRateInfo(newExchangeRateToCurrencyId, newExchangeRateExTableId);

                            if (newExchangeRate != null)
                            {
                                // Update
                                newExchangeRate.ExchangeRateValue = newExchangeRateValue;
                            }
                            else
                            {
                                // Create new
                                newExchangeRate = new ExchangeRateInfo();

                                // A new rate gets only the translated currency, the translated
                                // table and the value; nothing else is copied from the exported
                                // row.
                                newExchangeRate.ExchangeRateToCurrencyID = newExchangeRateToCurrencyId;
                                newExchangeRate.ExchangeTableID = newExchangeRateExTableId;
                                newExchangeRate.ExchangeRateValue = newExchangeRateValue;
                            }

                            // The same call saves both an updated rate and a new one.
                            ExchangeRateInfoProvider.SetExchangeRateInfo(newExchangeRate);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs and rethrows on the first rate that fails; rates saved before it
                        // remain.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Creating currency exchange rates", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Forces a garbage collection after both data sets have been processed and before the
            // step ends.
            GC.Collect();

            EndAction(settings);
        }


        /// <summary>
        /// Imports exchange tables.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetCOMExchnageTables(SiteImportSettings settings)
        {
            // Imports exchange tables and fills comExTablesHashTable, which SetCOMCurrencies reads
            // when it creates exchange rates. Tables are matched by lowercased display name rather
            // than a code name. Two exported tables with the same display name therefore resolve
            // to the same existing table and map to the same ID.
            if (settings.CancelImport)
            {
                return;
            }

            InitAction(settings);

            DataSet exchangeTablesDataSet = GetDataSetFromXml(settings, "COM\\exchangetables.xml.export", "exchangetable");
            if (exchangeTablesDataSet != null)
            {
                UpdateLog(settings, "Importing COM exchange tables", false);
                string exchangeTableName;
                int newExchangeTableId;
                bool handleObject;

                ExchangeTableInfo exchangeTable;
                ExchangeTableInfo newExchangeTable;

                // Import exchange tables data
                foreach (DataRow exchangeTableRow in exchangeTablesDataSet.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The display name, lowercased, is the identity used both for
                    // GetExchangeTableInfo and for selection.
                    exchangeTableName = exchangeTableRow["ExchangeTableDisplayName"].ToString().ToLower();

                    try
                    {
                        newExchangeTableId = 0;
                        // SelectedExTables must contain lowercased display names for a table to
                        // count as selected.
                        handleObject = (settings.SelectedExTables != null) && (Array.IndexOf(settings.SelectedExTables, exchangeTableName) != -1);

                        exchangeTable = ExchangeTableInfoProvider.GetExchangeTableInfo(exchangeTableName);
                        if (exchangeTable != null)
                        {
                            newExchangeTableId = exchangeTable.ExchangeTableID;
                        }

                        // An unhandled table that doesn't exist maps to 0, so rates belonging to
                        // it are skipped in the currency step.
                        if (settings.IsWebTemplate || handleObject || settings.OverwriteAll)
                        {
                            if (exchangeTable != null)
                            {
                                // Overwrite COM exchange table
                                if (settings.OverwriteAllowed)
                                {
                                    // Overwriting saves the exported values under the existing
                                    // ExchangeTableID.
                                    newExchangeTable = new ExchangeTableInfo(exchangeTableRow);

                                    // Update id
                                    newExchangeTable.ExchangeTableID = exchangeTable.ExchangeTableID;

                                    ExchangeTableInfoProvider.SetExchangeTableInfo(newExchangeTable);
                                }
                            }
                            // Create new COM exchange table
                            else
                            {
                                // A new table is saved with ID 0, and the assigned ID is read back
                                // into the mapping.
                                newExchangeTable = new ExchangeTableInfo(exchangeTableRow);

                                // Update id
                                newExchangeTable.ExchangeTableID = 0;

                                ExchangeTableInfoProvider.SetExchangeTableInfo(newExchangeTable);
                                newExchangeTableId = newExchangeTable.ExchangeTableID;
                            }
                        }

                        // Save exchange table id to hash
                        comExTablesHashTable[Convert.ToInt32(exchangeTableRow["ExchangeTableID"])] = newExchangeTableId;
                    }
                    catch (Exception ex)
                    {
                        // Logs the display name of the failing table and rethrows, skipping
                        // EndAction.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Importing exchange table '" + exchangeTableName + "'", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            EndAction(settings);
        }


        /// <summary>
        /// Imports order statuses.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetCOMOrderStatuses(SiteImportSettings settings)
        {
            // Imports order statuses by lowercased StatusName into comOrderStatusesHashTable, then
            // recreates order status history rows from the userrelations export. The history rows
            // translate users, statuses and orders through usersHashTable, the status mapping just
            // built and comOrdersHashTable. Orders and users must therefore be imported before
            // this step for any history to be kept.
            if (settings.CancelImport)
            {
                return;
            }

            InitAction(settings);

            DataSet orderStatusesDataSet = GetDataSetFromXml(settings, "COM\\orderstatus.xml.export", "orderstatus");
            if (orderStatusesDataSet != null)
            {
                UpdateLog(settings, "Importing COM order statuses", false);
                string orderStatusName;
                int newOrderStatusId;
                bool handleObject;

                OrderStatusInfo orderStatusInfo;
                OrderStatusInfo newOrderStatusInfo;

                // Import order statuses data
                foreach (DataRow orderStatusRow in orderStatusesDataSet.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Order statuses use StatusName as their key and StatusID as the exported ID,
                    // not columns prefixed with OrderStatus.
                    orderStatusName = orderStatusRow["StatusName"].ToString().ToLower();

                    try
                    {
                        newOrderStatusId = 0;
                        handleObject = (settings.SelectedOrderStatuses != null) && (Array.IndexOf(settings.SelectedOrderStatuses, orderStatusName) != -1);

                        orderStatusInfo = OrderStatusInfoProvider.GetOrderStatusInfo(orderStatusName);
                        if (orderStatusInfo != null)
                        {
                            newOrderStatusId = orderStatusInfo.StatusID;
                        }

                        // When none of the three conditions holds, the status is not written and
                        // keeps the existing ID or 0 in the mapping. A history row whose target
                        // status maps to 0 is then skipped.
                        if (settings.IsWebTemplate || handleObject || settings.OverwriteAll)
                        {
                            if (orderStatusInfo != null)
                            {
                                // Overwrite COM order status
                                if (settings.OverwriteAllowed)
                                {
                                    // Overwriting saves the exported values under the existing
                                    // StatusID.
                                    newOrderStatusInfo = new OrderStatusInfo(orderStatusRow);

                                    // Update id
                                    newOrderStatusInfo.StatusID = orderStatusInfo.StatusID;

                                    OrderStatusInfoProvider.SetOrderStatusInfo(newOrderStatusInfo);
                                }
                            }
                            // Create new COM order status
                            else
                            {
                                // A new status is saved with ID 0, and the ID read back is stored
                                // in comOrderStatusesHashTable.
                                newOrderStatusInfo = new OrderStatusInfo(orderStatusRow);

                                // Update id
                                newOrderStatusInfo.StatusID = 0;

                                OrderStatusInfoProvider.SetOrderStatusInfo(newOrderStatusInfo);
                                newOrderStatusId = newOrderStatusInfo.StatusID;
                            }
                        }

                        // Save order status id to hash
                        comOrderStatusesHashTable[Convert.ToInt32(orderStatusRow["StatusID"])] = newOrderStatusId;
                    }
                    catch (Exception ex)
                    {
                        // A failing status stops the method before any history rows are processed.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Importing order status '" + orderStatusName + "'", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            DataSet orderStatusUsersDataSet = GetDataSetFromXml(settings, "COM\\userrelations.xml.export", "orderstatususer");
            if (orderStatusUsersDataSet != null)
            {
                // These working variables are declared once outside the loop, but each is
                // reassigned for every row before use, so no value carries over from one row to
                // the next.
                int fromStatusId = 0;
                int toStatusId = 0;
                int changedByUserId = 0;
                int orderId = 0;

                int newFromStatusId = 0;
                int newToStatusId = 0;
                int newChangedByUserId = 0;
                int newOrderId = 0;

                OrderStatusUserInfo newOrderStatusUser;

                foreach (DataRow orderStatusUserRow in orderStatusUsersDataSet.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    try
                    {
                        // Unlike the Convert.ToInt32 calls used for keys elsewhere, these values
                        // go through ValidationHelper.GetInteger with 0 as the fallback, so a
                        // value that can't be read as an integer becomes 0 instead of throwing.
                        changedByUserId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(orderStatusUserRow, "ChangedByUserID"), 0);
                        fromStatusId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(orderStatusUserRow, "FromStatusID"), 0);
                        toStatusId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(orderStatusUserRow, "ToStatusID"), 0);
                        orderId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(orderStatusUserRow, "OrderID"), 0);

                        // Each exported ID is translated on its own, and an ID with no mapping
                        // comes out as 0.
                        newChangedByUserId = ValidationHelper.GetInteger(usersHashTable[changedByUserId], 0);
                        newFromStatusId = ValidationHelper.GetInteger(comOrderStatusesHashTable[fromStatusId], 0);
                        newToStatusId = ValidationHelper.GetInteger(comOrderStatusesHashTable[toStatusId], 0);
                        newOrderId = ValidationHelper.GetInteger(comOrdersHashTable[orderId], 0);

                        // Only the target status and the order are required. A history row whose
                        // previous status or user doesn't translate is still saved with 0 in that
                        // field. For example, OrderID 31 and ToStatusID 2, with 31 mapped to 140
                        // and 2 mapped to 6, is saved even when FromStatusID is 0.
                        if (newToStatusId != 0 && newOrderId != 0)
                        {
                            // No existing history entry is looked up. The ID is reset to 0 and all
                            // four references are replaced with translated IDs before saving.
                            newOrderStatusUser = new OrderStatusUserInfo(orderStatusUserRow);

                            // Update obj. id
                            newOrderStatusUser.OrderStatusUserID = 0;

                            newOrderStatusUser.ChangedByUserID = newChangedByUserId;
                            newOrderStatusUser.FromStatusID = newFromStatusId;
                            newOrderStatusUser.ToStatusID = newToStatusId;
                            newOrderStatusUser.OrderID = newOrderId;

                            OrderStatusUserInfoProvider.SetOrderStatusUserInfo(newOrderStatusUser);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs and rethrows on the first history row that fails; rows saved before
                        // it remain.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Importing user order status relation", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            EndAction(settings);
        }


        /// <summary>
        /// Imports payment and shipping options.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetCOMOptions(SiteImportSettings settings)
        {
            // Imports shipping options and then payment options for the new site. There is no
            // lookup, selection check or overwrite logic here: each row is saved with ID 0 and
            // settings.NewSiteId as its site. The ID read back goes into
            // comShippingOptionsHashTable or comPaymentOptionsHashTable, which SetCOMCustomers
            // reads.
            if (settings.CancelImport)
            {
                return;
            }

            InitAction(settings);

            DataSet shippingOptionsDataSet = GetDataSetFromXml(settings, "COM\\options.xml.export", "shippingoptions");
            if (shippingOptionsDataSet != null)
            {
                UpdateLog(settings, "Importing COM shipping options", false);
                string shippingOptionName;
                ShippingOptionInfo newShippingOption;

                // Import shipping options data
                foreach (DataRow shippingOptionRow in shippingOptionsDataSet.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The name is not lowercased because it serves only as the label in the error
                    // log, never as a lookup key.
                    shippingOptionName = shippingOptionRow["ShippingOptionName"].ToString();

                    try
                    {
                        // The object is built from the exported row, so every other column is
                        // taken as exported; only the ID and the site are changed.
                        newShippingOption = new ShippingOptionInfo(shippingOptionRow);

                        // Update new id
                        newShippingOption.ShippingOptionID = 0;

                        // Update site id
                        newShippingOption.ShippingOptionSiteID = settings.NewSiteId;

                        // The ID assigned on save is what the mapping stores, so a customer that
                        // referred to the exported option ID is later pointed at the option
                        // created from this row.
                        ShippingOptionInfoProvider.SetShippingOptionInfo(newShippingOption);

                        // Save shipping option id to hash
                        comShippingOptionsHashTable[Convert.ToInt32(shippingOptionRow["ShippingOptionID"])] = newShippingOption.ShippingOptionID;
                    }
                    catch (Exception ex)
                    {
                        // Logs and rethrows on the first failing shipping option, so payment
                        // options are not imported.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Importing shipping option '" + shippingOptionName + "'", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Payment options are processed whether or not the shipping options table was present.
            DataSet paymentOptionsDataSet = GetDataSetFromXml(settings, "COM\\options.xml.export", "paymentoptions");
            if (paymentOptionsDataSet != null)
            {
                UpdateLog(settings, "Importing COM payment options", false);
                string paymentOptionName;
                PaymentOptionInfo newPaymentOption;

                // Import payment options data
                foreach (DataRow paymentOptionRow in paymentOptionsDataSet.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Used only in the error message below.
                    paymentOptionName = paymentOptionRow["PaymentOptionName"].ToString();

                    try
                    {
                        // As with shipping options, the ID is cleared and the site is set to
                        // NewSiteId before saving, with no check for an existing option.
                        newPaymentOption = new PaymentOptionInfo(paymentOptionRow);

                        // Update id
                        newPaymentOption.PaymentOptionID = 0;

                        // Update site id
                        newPaymentOption.PaymentOptionSiteID = settings.NewSiteId;

                        // The ID assigned here becomes the value customers' preferred payment
                        // option IDs are translated to.
                        PaymentOptionInfoProvider.SetPaymentOptionInfo(newPaymentOption);

                        // Save payment option id to hash
                        comPaymentOptionsHashTable[Convert.ToInt32(paymentOptionRow["PaymentOptionID"])] = newPaymentOption.PaymentOptionID;
                    }
                    catch (Exception ex)
                    {
                        // Logs the failing payment option name and rethrows, skipping EndAction.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Importing payment option '" + paymentOptionName + "'", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            EndAction(settings);
        }


        /// <summary>
        /// Imports customer data.
        /// </summary>
        /// <param name="settings">Import settings</param>
        public static void SetCOMCustomers(SiteImportSettings settings)
        {
            // Imports customers, matched by GUID, into comCustomersHashTable. Each written
            // customer has six references translated: country, state, preferred payment option,
            // preferred shipping option, user and preferred currency. These rely on mappings
            // filled by earlier steps, so SetCOMOptions, SetCOMCurrencies and the user, country
            // and state imports must run before this method.
            if (settings.CancelImport)
            {
                return;
            }

            InitAction(settings);

            DataSet customersDataSet = GetDataSetFromXml(settings, "COM\\customers.xml.export", "customers");
            if (customersDataSet != null)
            {
                UpdateLog(settings, "Importing COM customers", false);
                string customerGUID;
                int newCustomerId;
                bool handleObject;

                CustomerInfo customer;
                CustomerInfo newCustomer;

                // These hold the exported foreign keys and their translations. Every one is
                // reassigned for each row that is written and is not read for rows that are only
                // mapped.
                int customerCountryId = 0;
                int customerStateId = 0;
                int customerPaymentOptionId = 0;
                int customerShippingOptionId = 0;
                int customerUserId = 0;
                int customerCurrencyId = 0;

                int newCustomerStateId = 0;
                int newCustomerCountryId = 0;
                int newCustomerPaymentOptionId = 0;
                int newCustomerShippingOptionId = 0;
                int newCustomerUserId = 0;
                int newCustomerCurrencyId = 0;

                // Import customers data
                foreach (DataRow customerRow in customersDataSet.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Customers are identified by GUID instead of a name; the lowercased GUID
                    // string is both the selection key and the text parsed for the lookup.
                    customerGUID = customerRow["CustomerGUID"].ToString().ToLower();

                    try
                    {
                        newCustomerId = 0;
                        // SelectedCustomers must contain the lowercased GUID strings exactly as
                        // the column renders them for Array.IndexOf to find them.
                        handleObject = (settings.SelectedCustomers != null) && (Array.IndexOf(settings.SelectedCustomers, customerGUID) != -1);

                        // new Guid throws FormatException when the column isn't a valid GUID
                        // string. The catch below logs the GUID text and rethrows.
                        customer = CustomerInfoProvider.GetCustomerInfo(new Guid(customerGUID));
                        if (customer != null)
                        {
                            newCustomerId = customer.CustomerID;
                        }

                        // Foreign keys are read and translated only when the customer is going to
                        // be written; any other customer is just mapped to the existing ID or 0.
                        if (settings.IsWebTemplate || handleObject || settings.OverwriteAll)
                        {
                            // Each exported key falls back to 0 when it can't be read, and 0 is
                            // then looked up in its mapping like any other ID.
                            customerCountryId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(customerRow, "CustomerCountryID"), 0);
                            customerStateId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(customerRow, "CustomerStateID"), 0);
                            customerPaymentOptionId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(customerRow, "CustomerPaymentOptionID"), 0);
                            customerShippingOptionId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(customerRow, "CustomerShippingOptionID"), 0);
                            customerUserId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(customerRow, "CustomerUserID"), 0);
                            customerCurrencyId = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(customerRow, "CustomerCurrencyID"), 0);

                            // For example, CustomerCurrencyID 5 mapped to 9 makes the customer's
                            // preferred currency 9. A currency, option, user, country or state
                            // without a mapping leaves that reference at 0.
                            newCustomerStateId = ValidationHelper.GetInteger(stateHashTable[customerStateId], 0);
                            newCustomerCountryId = ValidationHelper.GetInteger(countryHashTable[customerCountryId], 0);
                            newCustomerPaymentOptionId = ValidationHelper.GetInteger(comPaymentOptionsHashTable[customerPaymentOptionId], 0);
                            newCustomerShippingOptionId = ValidationHelper.GetInteger(comShippingOptionsHashTable[customerShippingOptionId], 0);
                            newCustomerCurrencyId = ValidationHelper.GetInteger(comCurrenciesHashTable[customerCurrencyId], 0);
                            newCustomerUserId = ValidationHelper.GetInteger(usersHashTable[customerUserId], 0);

                            if (customer != null)
                            {
                                // Overwrite COM customer
                                if (settings.OverwriteAllowed)
                                {
                                    // Overwriting keeps the existing CustomerID and replaces all
                                    // six references with the translated values. A reference that
                                    // didn't translate therefore overwrites the current value with
                                    // 0.
                                    newCustomer = new CustomerInfo(customerRow);

                                    // Update id
                                    newCustomer.CustomerID = customer.CustomerID;

                                    // Update ids
                                    newCustomer.CustomerCountryID = newCustomerCountryId;
                                    newCustomer.CustomerStateID = newCustomerStateId;
                                    newCustomer.CustomerPreferredShippingOptionID = newCustomerShippingOptionId;
                                    newCustomer.CustomerPrefferedPaymentOptionID = newCustomerPaymentOptionId;
                                    newCustomer.CustomerUserID = newCustomerUserId;
                                    newCustomer.CustomerPreferredCurrencyID = newCustomerCurrencyId;

                                    CustomerInfoProvider.SetCustomerInfo(newCustomer);
                                }
                            }
                            // Create new COM customer
                            else
                            {
                                // A new customer is built from the row with ID 0 and the same six
                                // translated references.
                                newCustomer = new CustomerInfo(customerRow);

                                // Update id
                                newCustomer.CustomerID = 0;

                                // Update ids
                                newCustomer.CustomerCountryID = newCustomerCountryId;
                                newCustomer.CustomerStateID = newCustomerStateId;
                                newCustomer.CustomerPreferredShippingOptionID = newCustomerShippingOptionId;
                                newCustomer.CustomerPrefferedPaymentOptionID = newCustomerPaymentOptionId;
                                newCustomer.CustomerUserID = newCustomerUserId;
                                newCustomer.CustomerPreferredCurrencyID = newCustomerCurrencyId;

                                // The ID assigned on save is read back so the mapping points
                                // exported CustomerID values at the created customer.
                                CustomerInfoProvider.SetCustomerInfo(newCustomer);
                                newCustomerId = newCustomer.CustomerID;
                            }
                        }

                        // Save customer id to hash
                        comCustomersHashTable[Convert.ToInt32(customerRow["CustomerID"])] = newCustomerId;
                    }
                    catch (Exception ex)
                    {
                        // Logs the GUID of the failing customer, then rethrows and skips
                        // EndAction; customers saved before it remain.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Importing customer with GUID '" + customerGUID + "'", ex.Message, ex.StackTrace);
                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Reached only when every customer row was processed without cancellation or error.
            EndAction(settings);
        }
        #endregion
    }
}
