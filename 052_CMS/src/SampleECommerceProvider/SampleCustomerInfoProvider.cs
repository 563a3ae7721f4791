/*
 * Reads, saves, deletes and lists customer rows in the COM_Customer table by sending SQL text
 * through SqlHelperClass.ExecuteQuery. Each single-customer lookup runs a SELECT, wraps the first
 * returned row in a CustomerInfo and returns null when nothing matches. SetCustomerInfo decides
 * between UPDATE and INSERT from the object's CustomerID, and after an insert it writes the new
 * identity back into the same object. The list methods chain their shorter overloads into one
 * query builder per family. Object deletion and the TOP/columns overload of GetCustomers are
 * handed to CustomerInfoProvider.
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
    /// Sample implementation of the ICustomerInfoProvider interface.
    /// </summary>
    public class SampleCustomerInfoProvider : ICustomerInfoProvider
    {
        #region "Customer methods"

        /// <summary>
        /// The integer ID is concatenated into the SQL text. If several rows come back, only the
        /// first is used, and an empty result returns null rather than throwing.
        /// </summary>
        public object GetCustomerInfo(int CustomerId)
        {
            String query = "SELECT * FROM COM_Customer WHERE CustomerID = " + CustomerId.ToString();
            DataSet ds = SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                return new CustomerInfo(ds.Tables[0].Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// Returns CustomerInfo structure for specified customer.
        /// </summary>
        /// <param name="userId">Customer User ID ID</param>
        public object GetCustomerInfoByUserId(int userId)
        {
            // Looks the customer up by the linked user account rather than by its own key. If more
            // than one customer row carries this user ID, the first row in the returned order
            // wins.
            String query = "SELECT * FROM COM_Customer WHERE CustomerUserID = " + userId.ToString();
            DataSet ds = SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                return new CustomerInfo(ds.Tables[0].Rows[0]);
            }
            return null;
        }

        public object GetCustomerInfo(Guid CustomerGuid)
        {
            // Single quotes in the GUID text are doubled so the literal stays closed. The standard
            // Guid format contains no quotes, so the value reaches SQL unchanged.
            String query = "SELECT * FROM COM_Customer WHERE CustomerGUID = '" + CustomerGuid.ToString().Replace("'", "''") + "'";
            DataSet ds = SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                return new CustomerInfo(ds.Tables[0].Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// The upsert rule is that a CustomerID greater than zero means the row exists and is
        /// updated by ID. Zero or a negative ID inserts a new row. A null argument does nothing,
        /// and a non-CustomerInfo argument throws InvalidCastException at the cast.
        /// </summary>
        public void SetCustomerInfo(object Customer)
        {
            if (Customer == null)
            {
                return;
            }

            CustomerInfo info = (CustomerInfo)Customer;

            // Each row holds a parameter name in column 0 and its value in column 1. Column 2 is
            // never filled. The same 17 parameters feed both statements, and the INSERT simply
            // does not reference @CustomerID.
            object[,] parameters = new object[17, 3];
            parameters[0, 0] = "@CustomerFirstName";
            parameters[0, 1] = info.CustomerFirstName;
            parameters[1, 0] = "@CustomerLastName";
            parameters[1, 1] = info.CustomerLastName;
            parameters[2, 0] = "@CustomerEmail";
            parameters[2, 1] = info.CustomerEmail;
            parameters[3, 0] = "@CustomerPhone";
            parameters[3, 1] = info.CustomerPhone;
            parameters[4, 0] = "@CustomerFax";
            parameters[4, 1] = info.CustomerFax;
            parameters[5, 0] = "@CustomerCompany";
            parameters[5, 1] = info.CustomerCompany;
            parameters[6, 0] = "@CustomerUserID";
            // A zero reference ID is sent as DBNull so the column stores NULL instead of 0. For
            // example, a customer with no user account gets CustomerUserID = NULL. The same rule
            // is repeated below for currency, shipping option, country, payment option and state.
            if (info.CustomerUserID != 0)
            {
                parameters[6, 1] = info.CustomerUserID;
            }
            else
            {
                parameters[6, 1] = System.DBNull.Value;
            }

            parameters[7, 0] = "@CustomerPreferredCurrencyID";
            if (info.CustomerPreferredCurrencyID != 0)
            {
                parameters[7, 1] = info.CustomerPreferredCurrencyID;
            }
            else
            {
                parameters[7, 1] = System.DBNull.Value;
            }

            parameters[8, 0] = "@CustomerPreferredShippingOptionID";
            if (info.CustomerPreferredShippingOptionID != 0)
            {
                parameters[8, 1] = info.CustomerPreferredShippingOptionID;
            }
            else
            {
                parameters[8, 1] = System.DBNull.Value;
            }

            parameters[9, 0] = "@CustomerCountryID";
            if (info.CustomerCountryID != 0)
            {
                parameters[9, 1] = info.CustomerCountryID;
            }
            else
            {
                parameters[9, 1] = System.DBNull.Value;
            }

            parameters[10, 0] = "@CustomerEnabled";
            // The enabled flag, GUID, tax registration ID and organization ID are passed as-is,
            // with no zero-to-NULL mapping.
            parameters[10, 1] = info.CustomerEnabled;
            parameters[11, 0] = "@CustomerPrefferedPaymentOptionID";
            if (info.CustomerPrefferedPaymentOptionID != 0)
            {
                parameters[11, 1] = info.CustomerPrefferedPaymentOptionID;
            }
            else
            {
                parameters[11, 1] = System.DBNull.Value;
            }

            parameters[12, 0] = "@CustomerStateID";
            if (info.CustomerStateID != 0)
            {
                parameters[12, 1] = info.CustomerStateID;
            }
            else
            {
                parameters[12, 1] = System.DBNull.Value;
            }

            parameters[13, 0] = "@CustomerGUID";
            parameters[13, 1] = info.CustomerGUID;
            parameters[14, 0] = "@CustomerTaxRegistrationID";
            parameters[14, 1] = info.CustomerTaxRegistrationID;
            parameters[15, 0] = "@CustomerOrganizationID";
            parameters[15, 1] = info.CustomerOrganizationID;

            parameters[16, 0] = "@CustomerID";
            parameters[16, 1] = info.CustomerID;

            // Existing customers are updated in every listed column, so any property left unset on
            // the object overwrites the stored value.
            if (info.CustomerID > 0)
            {
                SqlHelperClass.ExecuteQuery("UPDATE COM_Customer SET  [CustomerFirstName] = @CustomerFirstName, [CustomerLastName] = @CustomerLastName, [CustomerEmail] = @CustomerEmail, [CustomerPhone] = @CustomerPhone, [CustomerFax] = @CustomerFax, [CustomerCompany] = @CustomerCompany, [CustomerUserID] = @CustomerUserID, [CustomerPreferredCurrencyID] = @CustomerPreferredCurrencyID, [CustomerPreferredShippingOptionID] = @CustomerPreferredShippingOptionID, [CustomerCountryID] = @CustomerCountryID, [CustomerEnabled] = @CustomerEnabled, [CustomerPrefferedPaymentOptionID] = @CustomerPrefferedPaymentOptionID, [CustomerStateID] = @CustomerStateID, [CustomerGUID] = @CustomerGUID, [CustomerTaxRegistrationID] = @CustomerTaxRegistrationID, [CustomerOrganizationID] = @CustomerOrganizationID WHERE [CustomerID] = @CustomerID", parameters, QueryTypeEnum.SQLQuery);
            }
            else
            {
                // SCOPE_IDENTITY() in the same batch returns the identity generated by this
                // INSERT, aliased as CustomerID so it can be read by name below.
                DataSet ds = SqlHelperClass.ExecuteQuery("INSERT INTO COM_Customer ( [CustomerFirstName], [CustomerLastName], [CustomerEmail], [CustomerPhone], [CustomerFax], [CustomerCompany], [CustomerUserID], [CustomerPreferredCurrencyID], [CustomerPreferredShippingOptionID], [CustomerCountryID], [CustomerEnabled], [CustomerPrefferedPaymentOptionID], [CustomerStateID], [CustomerGUID], [CustomerTaxRegistrationID], [CustomerOrganizationID] ) VALUES (  @CustomerFirstName, @CustomerLastName, @CustomerEmail, @CustomerPhone, @CustomerFax, @CustomerCompany, @CustomerUserID, @CustomerPreferredCurrencyID, @CustomerPreferredShippingOptionID, @CustomerCountryID, @CustomerEnabled, @CustomerPrefferedPaymentOptionID, @CustomerStateID, @CustomerGUID, @CustomerTaxRegistrationID, @CustomerOrganizationID); SELECT SCOPE_IDENTITY() AS [CustomerID]", parameters, QueryTypeEnum.SQLQuery);
                // Update ID in original object
                if (!DataHelper.DataSourceIsEmpty(ds))
                {
                    // The identity is read with 0 as the default argument, then stored on the
                    // passed object so a second SetCustomerInfo call on it takes the UPDATE path.
                    int id = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["CustomerID"], 0);
                    info.CustomerID = id;
                }
            }
        }

        public void DeleteCustomerInfo(object customer)
        {
            // The argument is cast to CustomerInfo and removed by CustomerInfoProvider, not by the
            // SQL in the integer overload below.
            CustomerInfoProvider.DeleteCustomerInfo((CustomerInfo)customer);
        }

        /// <summary>
        /// Deletion by ID removes the customer's COM_Address rows before the customer row, so no
        /// address is left referencing a customer that no longer exists. Orders are not touched
        /// here; CheckDependencies is the place that looks at them.
        /// </summary>
        public void DeleteCustomerInfo(int CustomerId)
        {
            String query = "DELETE FROM COM_Address WHERE AddressCustomerID = " + CustomerId.ToString();
            SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);

            query = "DELETE FROM COM_Customer WHERE CustomerID = " + CustomerId.ToString();
            SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);
        }



        /// <summary>
        /// Returns true when at least one COM_Order row references the customer. TOP 1 is used
        /// because only existence matters; the column value itself is never read.
        /// </summary>
        public bool CheckDependencies(int CustomerId)
        {
            string query = "SELECT TOP 1 OrderCustomerID FROM COM_Order WHERE OrderCustomerID=" + CustomerId.ToString();
            DataSet ds = SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);

            return !DataHelper.DataSourceIsEmpty(ds);
        }


        /// <summary>
        /// Returns dataset with all Customers.
        /// </summary>
        public DataSet GetCustomers()
        {
            // Passing null for both clauses yields a plain SELECT of every customer row.
            return GetCustomers(null, null);
        }


        /// <summary>
        /// Returns dataset with filtered Customers.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by clause</param>
        public DataSet GetCustomers(string where, string orderBy)
        {
            // The where and order-by strings are appended verbatim, and a null or empty string
            // skips its clause. For example, where "CustomerEnabled = 1" and orderBy
            // "CustomerLastName" produce SELECT * FROM COM_Customer WHERE CustomerEnabled = 1
            // ORDER BY CustomerLastName.
            String query = "SELECT * FROM COM_Customer";
            if (!string.IsNullOrEmpty(where))
            {
                query += " WHERE " + where;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                query += " ORDER BY " + orderBy;
            }
            return SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Returns dataset with filtered Customers.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by clause</param>
        /// <param name="topN">Value for TOP n</param>
        /// <param name="columns">Columns for select</param>
        public DataSet GetCustomers(string where, string orderBy, int topN, string columns)
        {
            return CustomerInfoProvider.GetCustomers(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns dataset with all Customers. Joined with Country and State tables.
        /// </summary>
        public DataSet GetCustomersList()
        {
            // Every list overload ends in the four-argument version below. A null column list
            // means *, and topN 0 means no TOP limit.
            return GetCustomersList(null, null);
        }


        /// <summary>
        /// Returns dataset with filtered Customers. Joined with Country and State tables.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by clause</param>
        public DataSet GetCustomersList(string where, string orderBy)
        {
            return GetCustomersList(where, orderBy, null, 0);
        }


        /// <summary>
        /// Returns dataset with filtered Customers. Joined with Country and State tables.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by clause</param>
        /// <param name="columns">Columns for select</param>
        public DataSet GetCustomersList(string where, string orderBy, string columns)
        {
            return GetCustomersList(where, orderBy, columns, 0);
        }


        /// <summary>
        /// Returns dataset with filtered Customers. Joined with Country and State tables.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by clause</param>
        /// <param name="columns">Columns for select</param>
        /// <param name="topN">Value for TOP n</param>
        public DataSet GetCustomersList(string where, string orderBy, string columns, int topN)
        {
            // Only a positive topN adds TOP, so 0 or a negative value returns all matching rows.
            // For example, topN 10 with null columns gives SELECT  TOP 10 * FROM ...; the extra
            // spaces are harmless.
            string topStr = "";
            if (topN > 0)
            {
                topStr = " TOP " + topN;
            }
            string colStr = "*";
            if (!string.IsNullOrEmpty(columns))
            {
                colStr = columns;
            }

            // LEFT OUTER JOINs keep customers whose country or state ID is NULL or unmatched;
            // their CMS_Country and CMS_State columns come back as NULL. Because where and orderBy
            // are applied after the joins, they may reference country and state columns.
            String query = "SELECT " + topStr + " " + colStr + " FROM COM_Customer LEFT OUTER JOIN CMS_Country ON CMS_Country.CountryID = COM_Customer.CustomerCountryID LEFT OUTER JOIN CMS_State ON CMS_State.StateID = COM_Customer.CustomerStateID";
            if (!string.IsNullOrEmpty(where))
            {
                query += " WHERE " + where;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                query += " ORDER BY " + orderBy;
            }
            return SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);
        }

        #endregion
    }
}
