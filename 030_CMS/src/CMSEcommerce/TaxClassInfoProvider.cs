using System;
using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.Ecommerce;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class for handling TaxClass management.
    /// </summary>
    public static class TaxClassInfoProvider
    {
        #region "Private variables"

        /// <summary>
        /// Both lookup tables start as null and are built together by LoadTaxClasses. They hold the
        /// same TaxClassInfo objects, one keyed by ID and one by name.
        /// </summary>
        private static ProviderIntDictionary taxClassesById = null;
        private static ProviderStringDictionary taxClassesByName = null;

        /// <summary>
        /// Locker for TaxClassHashtable.
        /// </summary>
        private static object tableLock = new object();

        #endregion

        #region "Table usage"

        /// <summary>
        /// Loads tax classes.
        /// </summary>
        private static void LoadTaxClasses()
        {
            // Load provider objects dictionary
            if (SettingsHelper.LoadTables(taxClassesById, taxClassesByName))
            {
                // Double-Check Locking
                lock (tableLock)
                {
                    // The check is repeated inside the lock so that a thread which waited for the
                    // lock does not build the tables again once another thread has built them.
                    if (SettingsHelper.LoadTables(taxClassesById, taxClassesByName))
                    {
                        // New dictionaries are filled aside and published only when complete, so
                        // readers never see a half-filled table.
                        ProviderIntDictionary newTaxClassesById = new ProviderIntDictionary("ecommerce.taxclass", "TaxClassID");
                        ProviderStringDictionary newTaxClassesByName = new ProviderStringDictionary("ecommerce.taxclass", "TaxClassName");

                        // When preloading is off for this class, the tables are published empty
                        // and are then filled one entry at a time by the lookups on a cache miss.
                        if (SettingsHelper.LoadHashTables("ecommerce.taxclass", LoadHashtableEnum.None) != LoadHashtableEnum.None)
                        {
                            DataSet ds = GetTaxClasses();
                            if (!DataHelper.DataSourceIsEmpty(ds))
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // Each row is stored under both keys, so a later update or
                                    // delete must touch both tables to keep them in step.
                                    TaxClassInfo taxClassInfo = new TaxClassInfo(dr);
                                    newTaxClassesById[taxClassInfo.TaxClassID] = taxClassInfo;
                                    newTaxClassesByName[taxClassInfo.TaxClassName] = taxClassInfo;
                                }
                            }
                        }

                        // Save lookuptable to memory
                        taxClassesByName = newTaxClassesByName;
                        // The by-name table is assigned first and the by-ID table last. A reader
                        // that sees the new tables may still hit a cache miss and fall through to
                        // the database, which stays correct.
                        taxClassesById = newTaxClassesById;
                    }
                }
            }
        }


        /// <summary>
        /// Returns TaxClassInfo structure for specified tax class.
        /// </summary>
        /// <param name="taxClassId">Tax class ID</param>
        public static TaxClassInfo GetTaxClassInfo(int taxClassId)
        {
            // Do not process
            if (taxClassId <= 0)
            {
                // IDs of zero or below are treated as "no tax class" and never reach the cache or
                // the database.
                return null;
            }

            // Load hash if neccessary
            LoadTaxClasses();

            TaxClassInfo tcl = null;
            IInfoObject nObj = null;

            // Try to get data from cache, otherwise load from DB
            if (taxClassesById.Contains(taxClassId, out nObj))
            {
                tcl = (TaxClassInfo)nObj;
            }
            else
            {
                // A miss is stored even when the result is null, so a later lookup of the same
                // missing ID can be answered from the cache.
                tcl = GetTaxClassInfoFromDB(taxClassId);

                // Only the by-ID table learns about this object, and the by-name table is left
                // unchanged.
                taxClassesById[taxClassId] = tcl;
            }

            return tcl;
        }


        /// <summary>
        /// Returns TaxClassInfo structure for specified tax class.
        /// </summary>
        /// <param name="taxClassName">Tax class name</param>
        public static TaxClassInfo GetTaxClassInfo(string taxClassName)
        {
            // Check null
            if (taxClassName == null)
            {
                // Only null is rejected here. An empty name goes on to the cache and the database
                // lookup.
                return null;
            }

            // Load hash if necessary
            LoadTaxClasses();

            TaxClassInfo t = null;
            IInfoObject nObj = null;

            // Try to get data from cache, otherwise load from DB
            if (taxClassesByName.Contains(taxClassName, out nObj))
            {
                t = (TaxClassInfo)nObj;
            }
            else
            {
                t = GetTaxClassInfoFromDB(taxClassName);

                // Only the by-name table is updated on a miss, which mirrors the ID lookup above.
                taxClassesByName[taxClassName] = t;
            }

            return t;
        }


        /// <summary>
        /// Returns TaxClassInfo structure for specified tax class.
        /// </summary>
        /// <param name="taxClassId">Tax class ID</param>
        private static TaxClassInfo GetTaxClassInfoFromDB(int taxClassId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            TaxClassInfo taxClass = null;
            // Each parameter row holds a name at index 0 and a value at index 1. The third slot is
            // left unset here and throughout this file.
            object[,] param = new object[1, 3];
            param[0, 0] = "@Id";
            param[0, 1] = taxClassId;

            // Get data from DB
            DataSet ds = cn.ExecuteQuery("ecommerce.taxclass.select", param);

            // Fill the data structure
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Only the first row is used. If more than one row matches, the rest are ignored.
                taxClass = new TaxClassInfo(ds.Tables[0].Rows[0]);
            }

            return taxClass;
        }


        /// <summary>
        /// Returns TaxClassInfo structure for specified tax class.
        /// </summary>
        /// <param name="taxClassName">Tax class name</param>
        private static TaxClassInfo GetTaxClassInfoFromDB(string taxClassName)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            TaxClassInfo taxClass = null;
            object[,] param = new object[1, 3];
            param[0, 0] = "@TaxClassName";
            param[0, 1] = taxClassName;

            // Get data from DB
            DataSet ds = cn.ExecuteQuery("ecommerce.taxclass.SelectByTaxClassName", param);

            // Fill the data structure
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                taxClass = new TaxClassInfo(ds.Tables[0].Rows[0]);
            }

            return taxClass;
        }


        /// <summary>
        /// Sets (updates or inserts) specified tax class.
        /// </summary>
        /// <param name="taxClass">Tax class to set</param>
        public static void SetTaxClassInfo(TaxClassInfo taxClass)
        {
            // A null argument is an error here, whereas the delete methods below ignore null
            // silently.
            if (taxClass != null)
            {
                // Ensure hashtable
                LoadTaxClasses();

                // Update data in DB
                if (taxClass.TaxClassID > 0)
                {
                    taxClass.Update();
                }
                // Insert new record into DB
                else
                {
                    taxClass.Insert();
                }

                // Update the hashtable
                taxClassesById.Update(taxClass.TaxClassID, taxClass);
                // If the name has changed, the entry under the old name is not removed here.
                taxClassesByName.Update(taxClass.TaxClassName, taxClass);
            }
            else
            {
                throw new Exception("[TaxClassInfoProvider.SetTaxClassInfo]: No TaxClassInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified tax class from DB.
        /// </summary>
        /// <param name="taxClassObj">Tax class object</param>
        public static void DeleteTaxClassInfo(TaxClassInfo taxClassObj)
        {
            if (taxClassObj != null)
            {
                // Ensure hashtable
                LoadTaxClasses();

                // Dependent rows are removed before the class itself, because removing them
                // afterwards would leave rows pointing at a class that no longer exists.
                object[,] param = new object[1, 3];
                param[0, 0] = "@TaxClassID";
                param[0, 1] = taxClassObj.TaxClassID;

                // Remove dependences
                GeneralConnection cn = ConnectionHelper.GetConnection();
                cn.ExecuteQuery("ecommerce.taxclass.removedependences", param);

                // Delete taxclass
                taxClassObj.Delete();

                // Update hashtable
                taxClassesById.Delete(taxClassObj.TaxClassID);
                taxClassesByName.Delete(taxClassObj.TaxClassName);
            }
        }


        /// <summary>
        /// Deletes specified tax class from DB.
        /// </summary>
        /// <param name="taxClassId">Tax class ID</param>
        public static void DeleteTaxClassInfo(int taxClassId)
        {
            if (taxClassId > 0)
            {
                // This goes through CMS.CMSEcommerce.TaxClassInfoProvider rather than this class. A
                // result of null is passed on and ignored by the overload it calls.
                TaxClassInfo tc = CMS.CMSEcommerce.TaxClassInfoProvider.GetTaxClassInfo(taxClassId);
                DeleteTaxClassInfo(tc);
            }
        }

        #endregion


        #region "SKU functions"

        /// <summary>
        /// Assigned tax class to specific product.
        /// </summary>
        /// <param name="taxClassId">Tax Class ID</param>
        /// <param name="skuId">Product ID</param>
        public static void AddTaxClassToSKU(int taxClassId, int skuId)
        {
            SKUTaxClassInfoProvider.AddTaxClassToSKU(taxClassId, skuId);
        }


        /// <summary>
        /// Removes tax class from specific product.
        /// </summary>
        /// <param name="taxClassId">Tax Class ID</param>
        /// <param name="skuId">Product ID</param>
        public static void RemoveTaxClassFromSKU(int taxClassId, int skuId)
        {
            SKUTaxClassInfoProvider.RemoveTaxClassFromSKU(taxClassId, skuId);
        }


        /// <summary>
        /// Returns TRUE if tax class is assigned to specific product.
        /// </summary>
        /// <param name="taxClassId">Tax Class ID</param>
        /// <param name="skuId">Product ID</param>
        public static bool IsTaxClassAssignedToSKU(int taxClassId, int skuId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] param = new object[2, 3];
            param[0, 0] = "@SKUID";
            param[0, 1] = skuId;
            param[1, 0] = "@TaxClassID";
            param[1, 1] = taxClassId;

            DataSet ds = cn.ExecuteQuery("ecommerce.taxclass.SelectTaxClassProductRelation", param);
            // Any returned row counts as an assignment.
            return !DataHelper.DataSourceIsEmpty(ds);
        }


        /// <summary>
        /// Returns true if the tax class has its dependences
        /// </summary>
        /// <param name="taxClassId">ID of the tax class</param>
        public static bool CheckDependencies(int taxClassId)
        {
            bool result = false;
            GeneralConnection cn = ConnectionHelper.GetConnection();
            object[,] param = new object[1, 3];
            param[0, 0] = "@ID";
            param[0, 1] = taxClassId;

            DataSet ds = cn.ExecuteQuery("ecommerce.taxclass.CheckDependencies", param);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }

            return result;
        }


        /// <summary>
        /// Returns list of valid tax classes for specific shopping cart.
        /// </summary>
        /// <param name="cartInfo">Shopping cart info</param>
        /// <remarks>Country (Cart->CustomerInfo->Customer) and also State (Cart->CustomerInfo->BillingAddress->State) are taken into account.</remarks>
        public static DataSet GetTaxClassesForCart(ShoppingCartInfo cartInfo)
        {
            // An empty filter means no extra condition is appended.
            return GetTaxClassesForCart(cartInfo, "");
        }


        /// <summary>
        /// Returns list of valid tax classes for specific shopping cart.
        /// </summary>
        /// <param name="cartInfo">Shopping cart info</param>
        /// <remarks>Country (Cart->CustomerInfo->Customer) and also State (Cart->CustomerInfo->BillingAddress->State) are taken into account.</remarks>
        public static DataSet GetTaxClassesForCart(ShoppingCartInfo cartInfo, string where)
        {
            // A null cartInfo throws here. An empty cart returns null rather than an empty
            // DataSet, so callers must check for null.
            if (cartInfo.CartItems.Count == 0)
            {
                return null;
            }

            object[,] param = new object[1, 3];
            param[0, 0] = "@CountryID";
            param[0, 1] = cartInfo.CountryID;

            // SQL WHERE part
            string newWhere = "COM_SKUTaxClasses.SKUID IN (";
            int i = 0;
            foreach (ShoppingCartItemInfo item in cartInfo.CartItems)
            {
                // Items without a product are skipped. If every item is skipped, the result is "IN
                // ()".
                if (item.SKUObj != null)
                {
                    if (i > 0)
                    {
                        newWhere += ", ";
                    }
                    newWhere += item.SKUObj.SKUID;
                    i++;
                }
            }
            newWhere += ")";

            if (!String.IsNullOrEmpty(where))
            {
                // The caller's condition is wrapped in parentheses so that an OR inside it cannot
                // escape the AND. It is still pasted in verbatim.
                newWhere = newWhere + " AND (" + where + ")";
            }

            GeneralConnection cn = ConnectionHelper.GetConnection();

            return cn.ExecuteQuery("ecommerce.shoppingcart.selecttaxclasses", param, newWhere);
        }


        /// <summary>
        /// Returns list of valid tax classes for specific shopping cart.
        /// </summary>
        /// <param name="cartInfo">Shopping cart info</param>
        /// <remarks>Country (Cart->CustomerInfo->Customer) and also State (Cart->CustomerInfo->BillingAddress->State) are taken into account.</remarks>
        public static DataSet GetStateTaxClassesForCart(ShoppingCartInfo cartInfo)
        {
            return GetStateTaxClassesForCart(cartInfo, "");
        }


        /// <summary>
        /// Returns list of valid tax classes for specific shopping cart.
        /// </summary>
        /// <param name="cartInfo">Shopping cart info</param>
        /// <remarks>Country (Cart->CustomerInfo->Customer) and also State (Cart->CustomerInfo->BillingAddress->State) are taken into account.</remarks>
        public static DataSet GetStateTaxClassesForCart(ShoppingCartInfo cartInfo, string where)
        {
            // This follows GetTaxClassesForCart exactly and differs only in the query name used at
            // the end.
            if (cartInfo.CartItems.Count == 0)
            {
                return null;
            }

            object[,] param = new object[1, 3];
            param[0, 0] = "@CountryID";
            param[0, 1] = cartInfo.CountryID;

            // SQL WHERE part
            string newWhere = "COM_SKUTaxClasses.SKUID IN (";
            int i = 0;
            foreach (ShoppingCartItemInfo item in cartInfo.CartItems)
            {
                if (item.SKUObj != null)
                {
                    if (i > 0)
                    {
                        newWhere += ", ";
                    }
                    newWhere += item.SKUObj.SKUID;
                    i++;
                }
            }
            newWhere += ")";

            if (!String.IsNullOrEmpty(where))
            {
                newWhere = newWhere + " AND (" + where + ")";
            }

            GeneralConnection cn = ConnectionHelper.GetConnection();

            // The state query receives only @CountryID as a parameter, in the same way as the
            // country variant.
            return cn.ExecuteQuery("ecommerce.shoppingcart.selectstatetaxclasses", param, newWhere);
        }


        /// <summary>
        /// Calculates total tax value.
        /// </summary>
        /// <param name="value">TOTAL tax value</param>
        /// <param name="taxValue">Customer tax value</param>
        /// <param name="isFlat">Is flat vat</param>
        public static double GetTaxValue(double value, double taxValue, bool isFlat)
        {
            double tax = 0;
            // A taxValue of zero or below always yields 0, whatever the mode.
            if (taxValue > 0)
            {
                // Flat VAT
                if (isFlat)
                {
                    // In flat mode the tax is the fixed amount and does not depend on value.
                    tax = taxValue;
                }
                // Percents VAT
                else
                {
                    // The rate is a percentage. For example, a value of 200 at a rate of 15 gives
                    // 200 * 15 / 100 = 30.
                    tax = value * taxValue / 100;
                }

                // A positive taxValue only gives a negative tax when value is negative, so this
                // branch is never reached.
                if ((value > 0) && (tax < 0))
                {
                    tax = 0;
                }

                return tax;
            }
            return tax;
        }

        #endregion


        #region "Database tax classes functions"

        /// <summary>
        /// Returns a dataset of all tax classes.
        /// </summary>
        public static DataSet GetTaxClasses()
        {
            // This calls the CMS.Ecommerce provider rather than the local overloads.
            return CMS.CMSEcommerce.TaxClassInfoProvider.GetTaxClasses(null, null);
        }


        /// <summary>
        /// Returns a dataset of all tax classes.
        /// </summary>
        /// <param name="where">SQL WHERE condition.</param>
        /// <param name="orderBy">SQL ORDER BY condition.</param>
        public static DataSet GetTaxClasses(string where, string orderBy)
        {
            return GetTaxClasses(where, orderBy, 0, null);
        }


        /// <summary>
        /// Returns a dataset of all tax classes.
        /// </summary>
        /// <param name="where">SQL WHERE condition.</param>
        /// <param name="orderBy">SQL ORDER BY condition.</param>
        /// <param name="topN">SQL TOP N condition.</param>
        /// <param name="columns">SQL columns for SELECT clause.</param>
        public static DataSet GetTaxClasses(string where, string orderBy, int topN, string columns)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // A topN of 0 and null columns request no row limit and the default columns.
            return cn.ExecuteQuery("ecommerce.taxclass.selectall", null, where, orderBy, topN, columns);
        }

        #endregion


        #region "Tax class products functions"

        /// <summary>
        /// Gets the tax class dataset from the database corresponding to the given SKUID.
        /// </summary>
        /// <param name="skuId">SKU ID</param>
        public static DataSet GetSKUTaxClasses(int skuId)
        {
            object[,] param = new object[1, 3];
            param[0, 0] = "@SKUID";
            param[0, 1] = skuId;

            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Results are sorted by tax class name, with no extra condition.
            return cn.ExecuteQuery("ecommerce.taxclass.selectSKUTaxClasses", param, null, "taxclassname");
        }


        /// <summary>
        /// Gets the tax class dataset from the database corresponding to the given department.
        /// </summary>
        /// <param name="departmentId">Department ID</param>
        public static DataSet GetDepartmentTaxClasses(int departmentId)
        {
            // Prepare the parameters
            object[,] param = new object[1, 3];
            param[0, 0] = "@DepartmentID";
            param[0, 1] = departmentId;

            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.taxclass.selectDepartmentTaxClass", param, null, "taxclassname");
        }


        /// <summary>
        /// Gets the tax class dataset from the database corresponding to the given SKUID.
        /// </summary>
        /// <param name="skuId">SKU ID</param>
        /// <param name="stateId">State ID</param>
        /// <param name="countryId">Country ID</param>
        public static DataSet GetSKUTaxClasses(int skuId, int stateId, int countryId)
        {
            object[,] param = new object[3, 3];
            param[0, 0] = "@SKUID";
            param[0, 1] = skuId;
            param[1, 0] = "@StateID";
            param[1, 1] = stateId;
            param[2, 0] = "@CountryID";
            param[2, 1] = countryId;

            GeneralConnection cn = ConnectionHelper.GetConnection();

            // The ID of the state and the country are passed together, so the query can take
            // state-level rates into account.
            return cn.ExecuteQuery("ecommerce.sku.selecttaxes", param, null);
        }

        #endregion


        #region "Tax classes country functions"

        /// <summary>
        /// Gets all the countries associated with the tax class (class excluded)
        /// </summary>
        /// <param name="taxClassId">Tax Class ID</param>
        public static DataSet GetTaxClassCountries(int taxClassId)
        {
            // Get the tax class countries
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Prepare the parameters
            object[,] param = new object[1, 3];
            param[0, 0] = "@TaxClassID";
            param[0, 1] = taxClassId;

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.taxclass.selectTaxClassCountries", param);

            return ds;
        }


        /// <summary>
        /// Returns TaxClassCountryInfo structure for specified country and tax class.
        /// </summary>
        /// <param name="taxClassCountryId">Country ID</param>
        /// <param name="taxClassId">Tax class ID</param>
        public static TaxClassCountryInfo GetTaxClassCountryInfo(int taxClassCountryId, int taxClassId)
        {
            // Get data from DB
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Null is returned when the relation does not exist.
            TaxClassCountryInfo taxClassCountry = null;

            object[,] param = new object[2, 3];
            param[0, 0] = "@CountryID";
            param[0, 1] = taxClassCountryId;
            param[1, 0] = "@TaxClassID";
            param[1, 1] = taxClassId;

            // Get data from DB
            DataSet ds = cn.ExecuteQuery("ecommerce.taxclasscountry.select", param);

            // Fill the data structure
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                taxClassCountry = new TaxClassCountryInfo(ds.Tables[0].Rows[0]);
            }

            return taxClassCountry;
        }


        /// <summary>
        /// Sets (updates or inserts) specified relation between tax class and country.
        /// </summary>
        /// <param name="taxClassCountry">Tax class to set</param>
        public static void SetTaxClassCountryInfo(TaxClassCountryInfo taxClassCountry)
        {
            // Check if informationType not null
            if (taxClassCountry != null)
            {
                // Select if info exist
                object[,] param = new object[2, 3];
                param[0, 0] = "@CountryID";
                param[0, 1] = taxClassCountry.CountryID;
                param[1, 0] = "@TaxClassID";
                param[1, 1] = taxClassCountry.TaxClassID;

                // Get data from DB
                GeneralConnection cn = ConnectionHelper.GetConnection();
                // Whether to insert or update is decided by the existence of the country and class
                // pair, not by an ID. The check and the write are separate calls.
                DataSet ds = cn.ExecuteQuery("ecommerce.taxclasscountry.select", param);

                // Update or insert dependeing on if the info exists 
                if (DataHelper.DataSourceIsEmpty(ds))
                {
                    taxClassCountry.Insert();
                }
                else
                {
                    taxClassCountry.Update();
                }
            }
            else
            {
                // The message names TaxClassCountryInfoProvider although the method is in this
                // class.
                throw new Exception("[TaxClassCountryInfoProvider.SetTaxClassCountryInfo]: No TaxClassCountryInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified relation.
        /// </summary>
        /// <param name="taxClassCountryId">Country ID</param>
        /// <param name="taxClassId">Tax class ID</param>
        public static void DeleteTaxClassCountryInfo(int taxClassCountryId, int taxClassId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Fill the required parameters
            object[,] param = new object[2, 3];
            param[0, 0] = "@CountryID";
            param[0, 1] = taxClassCountryId;
            param[1, 0] = "@TaxClassID";
            param[1, 1] = taxClassId;

            // Exec the query
            cn.ExecuteQuery("ecommerce.taxclasscountry.delete", param);
        }


        /// <summary>
        /// Gets a dataset of all countries with their associated states.
        /// </summary>
        public static DataSet GetAllCountriesWithStates()
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            return cn.ExecuteQuery("cms.country.selectcountrieswithstates", null);
        }

        #endregion


        #region "Tax classes state functions"

        /// <summary>
        /// Gets all the states of the country associated with the tax class
        /// </summary>
        /// <param name="taxClassId">Tax Class ID</param> 
        /// <param name="countryId">Country ID</param>
        public static DataSet GetTaxClassStates(int taxClassId, int countryId)
        {
            // Get the tax class states
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Prepare the parameters
            object[,] param = new object[2, 3];
            param[0, 0] = "@TaxClassID";
            param[0, 1] = taxClassId;
            param[1, 0] = "@CountryID";
            param[1, 1] = countryId;

            // Get the data
            return cn.ExecuteQuery("ecommerce.taxclassstate.selectTaxClassStates", param);
        }


        /// <summary>
        /// Deletes specified relation.
        /// </summary>
        /// <param name="stateId">State ID</param>
        /// <param name="taxClassId">Tax class ID</param>
        public static void DeleteTaxClassStateInfo(int stateId, int taxClassId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Fill the required parameters
            object[,] param = new object[2, 3];
            param[0, 0] = "@StateID";
            param[0, 1] = stateId;
            param[1, 0] = "@TaxClassID";
            param[1, 1] = taxClassId;

            // Exec the query
            cn.ExecuteQuery("ecommerce.taxclassstate.delete", param);
        }


        /// <summary>
        /// Sets (updates or inserts) specified relation between tax class and state.
        /// </summary>
        /// <param name="taxClassState">Tax class to set</param>
        public static void SetTaxClassStateInfo(TaxClassStateInfo taxClassState)
        {
            // Check if informationType not null
            if (taxClassState != null)
            {
                // Select if info exist
                object[,] param = new object[2, 3];
                param[0, 0] = "@StateID";
                param[0, 1] = taxClassState.StateID;
                param[1, 0] = "@TaxClassID";
                param[1, 1] = taxClassState.TaxClassID;

                // Get data from DB
                GeneralConnection cn = ConnectionHelper.GetConnection();
                // Upsert by state and class pair, in the same way as the country relation.
                DataSet ds = cn.ExecuteQuery("ecommerce.taxclassstate.select", param);

                // Update or insert dependeing on if the info exists 
                if (DataHelper.DataSourceIsEmpty(ds))
                {
                    taxClassState.Insert();
                }
                else
                {
                    taxClassState.Update();
                }
            }
            else
            {
                throw new Exception("[TaxClassInfoProvider.SetTaxClassStateInfo]: No TaxClassStateInfo object set.");
            }
        }

        #endregion


        /// <summary>
        /// Removes the specified data from the hashtable.
        /// </summary>
        /// <param name="dataText">Data - ID, name or code to remove</param>
        public static void RemoveFromHash(string dataText)
        {
            if (taxClassesById != null)
            {
                // Text that is not a number turns into 0, so a name only ever removes from the
                // name table.
                taxClassesById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }

            if (taxClassesByName != null)
            {
                taxClassesByName.Remove(dataText);
            }
        }


        /// <summary>
        /// Clears the hashtable.
        /// </summary>
        /// <param name="logTasks">If true, the clear action is logged as staging task for staging</param>
        public static void Clear(bool logTasks)
        {
            // Both tables are cleared under the same lock that guards loading.
            SettingsHelper.ClearTables(tableLock, logTasks, taxClassesById, taxClassesByName);
        }
    }
}
