/*
 * Manages tax classes in COM_TaxClass, their per-country rates in COM_TaxClassCountry and their
 * links to SKUs in COM_SKUTaxClasses by running SQL through SqlHelperClass. Tax classes are keyed
 * by an identity column and saved with an ID-based update-or-insert. Country rates have no
 * identity: they are keyed by the pair of tax class and country, so saving first looks the pair up
 * and then updates or inserts it. SKU links are added only after an existence check. Cart, state,
 * department and listing queries are handed to TaxClassInfoProvider.
 */
using System;
using System.Data;

using CMS.CMSEcommerce;
using CMS.Ecommerce;
using CMS.GlobalHelper;
using CMS.IECommerce;
using CMS.SettingsProvider;
using CMS.IDataConnectionLibrary;

namespace CMS.SampleECommerceProvider
{
    /// <summary>
    /// Sample implementation of the ITaxClassInfoProvider interface.
    /// </summary>
    public class SampleTaxClassInfoProvider : ITaxClassInfoProvider
    {
        #region "TaxClass methods"

        /// <summary>
        /// The integer ID is concatenated into the query. An empty result returns null, and
        /// otherwise the first row becomes a TaxClassInfo.
        /// </summary>
        public object GetTaxClassInfo(int taxClassId)
        {
            String query = "SELECT * FROM COM_TaxClass WHERE TaxClassID = " + taxClassId.ToString();
            DataSet ds = SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                return new TaxClassInfo(ds.Tables[0].Rows[0]);
            }
            return null;
        }

        public object GetTaxClassInfo(string taxClassName)
        {
            // Single quotes in the name are doubled so the SQL string literal stays intact. For
            // example, Kid's wear becomes 'Kid''s wear'. A null name throws at Replace before any
            // query runs.
            String query = "SELECT * FROM COM_TaxClass WHERE TaxClassName = '" + taxClassName.Replace("'", "''") + "'";
            DataSet ds = SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                return new TaxClassInfo(ds.Tables[0].Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// A null argument is ignored. A TaxClassID greater than zero updates that row; otherwise a
        /// new row is inserted and its identity is copied back.
        /// </summary>
        public void SetTaxClassInfo(object taxClass)
        {
            if (taxClass == null)
            {
                return;
            }

            TaxClassInfo info = (TaxClassInfo)taxClass;

            object[,] parameters = new object[3, 3];
            parameters[0, 0] = "@TaxClassName";
            parameters[0, 1] = info.TaxClassName;
            parameters[1, 0] = "@TaxClassDisplayName";
            parameters[1, 1] = info.TaxClassDisplayName;

            parameters[2, 0] = "@TaxClassID";
            parameters[2, 1] = info.TaxClassID;

            if (info.TaxClassID > 0)
            {
                SqlHelperClass.ExecuteQuery("UPDATE COM_TaxClass SET  [TaxClassName] = @TaxClassName, [TaxClassDisplayName] = @TaxClassDisplayName WHERE [TaxClassID] = @TaxClassID", parameters, QueryTypeEnum.SQLQuery);
            }
            else
            {
                // SCOPE_IDENTITY() returns the identity created by this INSERT, aliased TaxClassID
                // so it can be read by name below.
                DataSet ds = SqlHelperClass.ExecuteQuery("INSERT INTO COM_TaxClass ( [TaxClassName], [TaxClassDisplayName] ) VALUES (  @TaxClassName, @TaxClassDisplayName); SELECT SCOPE_IDENTITY() AS [TaxClassID]", parameters, QueryTypeEnum.SQLQuery);
                // Update ID in original object
                if (!DataHelper.DataSourceIsEmpty(ds))
                {
                    int id = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["TaxClassID"], 0);
                    info.TaxClassID = id;
                }
            }
        }

        public void DeleteTaxClassInfo(object taxClass)
        {
            TaxClassInfoProvider.DeleteTaxClassInfo((TaxClassInfo)taxClass);
        }

        /// <summary>
        /// The country rates and SKU links that reference the class are removed before the class
        /// row itself, so neither table is left with rows pointing at a deleted class.
        /// </summary>
        public void DeleteTaxClassInfo(int taxClassId)
        {
            String query = "DELETE FROM COM_TaxClassCountry WHERE TaxClassID = " + taxClassId.ToString();
            SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);

            query = "DELETE FROM COM_SKUTaxClasses WHERE TaxClassID = " + taxClassId.ToString();
            SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);

            query = "DELETE FROM COM_TaxClass WHERE TaxClassID = " + taxClassId.ToString();
            SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);
        }

        #endregion

        #region "Country specific methods"

        public DataSet GetTaxClassCountries(int taxClassId)
        {
            // The TaxClassID filter sits in the ON clause rather than in a WHERE clause, so every
            // country is returned. Countries without a rate for this class carry NULL
            // COM_TaxClassCountry columns. With the filter in WHERE, those countries would drop
            // out of the result.
            String query = "SELECT * FROM CMS_Country LEFT OUTER JOIN COM_TaxClassCountry ON CMS_Country.CountryID = COM_TaxClassCountry.CountryID AND COM_TaxClassCountry.TaxClassID = " + taxClassId.ToString();

            return SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);
        }

        /// <summary>
        /// The first parameter is compared with CountryID, so callers pass the country ID first and
        /// the tax class ID second.
        /// </summary>
        public object GetTaxClassCountryInfo(int taxClassCountryId, int taxClassId)
        {
            String query = "SELECT * FROM COM_TaxClassCountry WHERE TaxClassID = " + taxClassId.ToString() + " AND CountryID = " + taxClassCountryId.ToString();
            DataSet ds = SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                return new TaxClassCountryInfo(ds.Tables[0].Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// A rate row has no identity of its own, so whether it exists is decided by looking up the
        /// (TaxClassID, CountryID) pair before choosing UPDATE or INSERT.
        /// </summary>
        public void SetTaxClassCountryInfo(object taxClassCountry)
        {
            if (taxClassCountry == null)
            {
                return;
            }

            TaxClassCountryInfo info = (TaxClassCountryInfo)taxClassCountry;

            object[,] parameters = new object[4, 3];
            parameters[0, 0] = "@IsFlatValue";
            parameters[0, 1] = info.IsFlatValue;
            parameters[1, 0] = "@TaxValue";
            parameters[1, 1] = info.TaxValue;

            parameters[2, 0] = "@TaxClassID";
            parameters[2, 1] = info.TaxClassID;
            parameters[3, 0] = "@CountryID";
            parameters[3, 1] = info.CountryID;

            // Arguments are passed as country first, then class, to match GetTaxClassCountryInfo's
            // parameter order.
            TaxClassCountryInfo existingInfo = (TaxClassCountryInfo)GetTaxClassCountryInfo(info.CountryID, info.TaxClassID);

            if (existingInfo != null)
            {
                // Only the rate value and the flat flag change; the key pair in the WHERE clause
                // stays fixed.
                SqlHelperClass.ExecuteQuery("UPDATE COM_TaxClassCountry SET  [TaxValue] = @TaxValue, [IsFlatValue] = @IsFlatValue WHERE [TaxClassID] = @TaxClassID AND [CountryID] = @CountryID", parameters, QueryTypeEnum.SQLQuery);
            }
            else
            {
                DataSet ds = SqlHelperClass.ExecuteQuery("INSERT INTO COM_TaxClassCountry ([TaxClassID], [CountryID], [TaxValue], [IsFlatValue] ) VALUES ( @TaxClassID, @CountryID, @TaxValue, @IsFlatValue)", parameters, QueryTypeEnum.SQLQuery);
                // Update ID in original object
                if (!DataHelper.DataSourceIsEmpty(ds))
                {
                    int idTaxClass = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["TaxClassID"], 0);
                    info.TaxClassID = idTaxClass;

                    int idCountry = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["CountryID"], 0);
                    info.CountryID = idCountry;
                }
            }
        }

        public void DeleteTaxClassCountryInfo(int taxClassCountryId, int taxClassId)
        {
            // As in GetTaxClassCountryInfo, the first parameter is matched against CountryID.
            String query = "DELETE FROM COM_TaxClassCountry WHERE TaxClassID = " + taxClassId.ToString() + " AND CountryID = " + taxClassCountryId.ToString();
            SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);
        }

        #endregion

        #region "SKU specific methods"

        /// <summary>
        /// Adds tax class to SKU.
        /// </summary>
        /// <param name="taxClassId">ID of the tax class</param>
        /// <param name="skuId">ID of the SKU</param>
        public void AddTaxClassToSKU(int taxClassId, int skuId)
        {
            // The existence check keeps each SKU/class pair to one row. Calling this twice with
            // the same IDs inserts only once.
            if (!IsTaxClassAssignedToSKU(taxClassId, skuId))
            {
                object[,] parameters = new object[2, 3];
                parameters[0, 0] = "@SKUID";
                parameters[0, 1] = skuId;

                parameters[1, 0] = "@TaxClassID";
                parameters[1, 1] = taxClassId;
                string sqlExpression = "INSERT INTO COM_SKUTaxClasses (SKUID, TaxClassID) VALUES (@SKUID, @TaxClassID)";
                SqlHelperClass.ExecuteQuery(sqlExpression, parameters, QueryTypeEnum.SQLQuery);
            }
        }


        /// <summary>
        /// Removes tax class from SKU.
        /// </summary>
        /// <param name="taxClassId">ID of the tax class</param>
        /// <param name="skuId">ID of the SKU</param>
        public void RemoveTaxClassFromSKU(int taxClassId, int skuId)
        {
            // Removing a pair that is not assigned matches no rows and leaves the table unchanged.
            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@SKUID";
            parameters[0, 1] = skuId;

            parameters[1, 0] = "@TaxClassID";
            parameters[1, 1] = taxClassId;
            string sqlExpression = "DELETE FROM COM_SKUTaxClasses WHERE ((SKUID = @SKUID) AND (TaxClassID=@TaxClassID))";
            SqlHelperClass.ExecuteQuery(sqlExpression, parameters, QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Determines if tax class is assigned to SKU.
        /// </summary>
        /// <param name="taxClassId">ID of the tax class</param>
        /// <param name="skuId">ID of the SKU</param>
        public bool IsTaxClassAssignedToSKU(int taxClassId, int skuId)
        {
            // Returns true when any link row exists for the pair; the selected columns are not
            // read.
            string query = "SELECT * FROM COM_SKUTaxClasses WHERE SKUID = " + skuId.ToString() + " AND TaxClassID = " + taxClassId.ToString();
            DataSet ds = SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);

            return !DataHelper.DataSourceIsEmpty(ds);
        }

        #endregion

        #region "General methods"

        public DataSet GetTaxClassesForCart(object cartInfo)
        {
            // The cart is cast to ShoppingCartInfo before delegation, so any other type throws
            // InvalidCastException.
            return TaxClassInfoProvider.GetTaxClassesForCart((ShoppingCartInfo)cartInfo);
        }

        public DataSet GetTaxClassesForCart(object cartInfo, string where)
        {
            // Not implemented there
            return null;
        }

        public DataSet GetStateTaxClassesForCart(object cartInfo)
        {
            // Not implemented there
            return null;
        }

        public DataSet GetStateTaxClassesForCart(object cartInfo, string where)
        {
            // Not implemented there
            return null;
        }


        /// <summary>
        /// Returns dataset with all TaxClasses.
        /// </summary>
        public DataSet GetTaxClasses()
        {
            // Null where and orderBy are passed through to the two-argument overload, which
            // delegates to TaxClassInfoProvider.
            return GetTaxClasses(null, null);
        }


        /// <summary>
        /// Returns dataset with TaxClasses filtered by specified where condition.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by clause</param>
        public DataSet GetTaxClasses(string where, string orderBy)
        {
            return TaxClassInfoProvider.GetTaxClasses(where, orderBy);
        }


        /// <summary>
        /// Returns dataset with TaxClasses filtered by specified where condition.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by clause</param>
        /// <param name="topN">Value for TOP n</param>
        /// <param name="columns">Columns for select</param>
        public DataSet GetTaxClasses(string where, string orderBy, int topN, string columns)
        {
            return TaxClassInfoProvider.GetTaxClasses(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns SKU tax classes.
        /// </summary>
        /// <param name="skuId">ID of the SKU</param>
        public DataSet GetSKUTaxClasses(int skuId)
        {
            return TaxClassInfoProvider.GetSKUTaxClasses(skuId);
        }

        /// <summary>
        /// Returns Department tax classes.
        /// </summary>
        /// <param name="departmentId">ID of the Department</param>
        public DataSet GetDepartmentTaxClasses(int departmentId)
        {
            return TaxClassInfoProvider.GetDepartmentTaxClasses(departmentId);
        }

        public DataSet GetSKUTaxClasses(int skuId, int stateId, int countryId)
        {
            // Returns the SKU's tax classes for a given state and country as TaxClassInfoProvider
            // computes them.
            return TaxClassInfoProvider.GetSKUTaxClasses(skuId, stateId, countryId);
        }

        public DataSet GetAllCountriesWithStates()
        {
            return TaxClassInfoProvider.GetAllCountriesWithStates();
        }

        public DataSet GetTaxClassStates(int taxClassId, int countryId)
        {
            return TaxClassInfoProvider.GetTaxClassStates(taxClassId, countryId);
        }

        public void DeleteTaxClassStateInfo(int stateId, int taxClassId)
        {
            TaxClassInfoProvider.DeleteTaxClassStateInfo(stateId, taxClassId);
        }

        public void SetTaxClassStateInfo(object taxClassState)
        {
            // The argument is cast to TaxClassStateInfo and saved by TaxClassInfoProvider; state
            // rates are not written by SQL in this class.
            TaxClassInfoProvider.SetTaxClassStateInfo((TaxClassStateInfo)taxClassState);
        }

        #endregion
    }
}
