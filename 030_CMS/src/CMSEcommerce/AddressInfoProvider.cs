using System;
using System.Data;

using CMS.SettingsProvider;
using CMS.Ecommerce;
using CMS.GlobalHelper;
using CMS.DataEngine;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing AddressInfo management.
    /// </summary>
    public static class AddressInfoProvider
    {
        #region "Variables"

        private static ProviderIntDictionary addressById;
        private static bool clearHashs;

        #endregion


        #region "Private methods"

        /// <summary>
        /// Loads the hashtable for specific data type.
        /// </summary>
        private static void LoadAddresses()
        {
            // Reload only when the table is missing or a Clear has requested it.
            if ((addressById != null) && !clearHashs)
            {
                return;
            }

            // The flag is reset before loading, so a Clear made during the load is lost and will
            // not force another reload.
            clearHashs = false;

            // New entries are built in a local table and assigned at the end, so readers see the
            // old table or the complete new one. There is no lock here, so two threads may both
            // load.
            ProviderIntDictionary tmpAddressId = new ProviderIntDictionary("ecommerce.address", "AddressID");
            // Unless all addresses are to be preloaded, the table stays empty and each ID is
            // fetched from the database on first use.
            if (SettingsHelper.LoadHashTables("ecommerce.address", LoadHashtableEnum.nothing) != LoadHashtableEnum.nothing)
            {
                DataSet ds = GetAddresses(null, null);

                // fill the tables
                if (!DataHelper.DataSourceIsEmpty(ds))
                {
                    AddressInfo g;
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        g = new AddressInfo(dr);

                        tmpAddressId[g.AddressID] = g;
                    }
                }
            }

            addressById = tmpAddressId;
        }

        #endregion


        #region "Public methods - Basic"

        /// <summary>
        /// Returns the AddressInfo structure for the specified Address.
        /// </summary>
        /// <param name="addressId">Object ID</param>
        public static AddressInfo GetAddressInfo(int addressId)
        {
            if (addressId <= 0)
            {
                return null;
            }

            LoadAddresses();

            AddressInfo result = null;

            IInfoObject tmpResult;

            // test if the object is already in hashtable...
            if (addressById.Contains(addressId, out tmpResult))
            {
                result = (AddressInfo)tmpResult;
            }
            // ...if not found
            else
            {
                // A null result for a missing ID is cached too, so repeated lookups of that ID do
                // not hit the database.
                result = GetAddressInfoFromDB(addressId);

                // reflect NULL value as well
                addressById[addressId] = result;
            }

            return result;
        }


        /// <summary>
        /// Returns the AddressInfo structure for the specified Address.
        /// </summary>
        /// <param name="addressName">Address name</param>
        public static AddressInfo GetAddressInfo(string addressName)
        {
            // Lookups by name always query the database; there is no name cache.
            return GetAddressInfoFromDB(addressName);
        }


        /// <summary>
        /// Returns DataSet with all addresses
        /// according to the specified parameters
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by expression</param>
        public static DataSet GetAddresses(string where, string orderBy)
        {
            return GetAddresses(where, orderBy, 0, null);
        }


        /// <summary>
        /// Returns DataSet with all addresses 
        /// according to the specified parameters
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by expression</param>
        /// <param name="topN">Select only top N results if number higher than 0</param>
        /// <param name="columns">List of columns to be selected</param>
        public static DataSet GetAddresses(string where, string orderBy, int topN, string columns)
        {
            GeneralConnection connection = ConnectionHelper.GetConnection();

            return connection.ExecuteQuery("ecommerce.address.selectall", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns the AddressInfo structure for the specified Address.
        /// </summary>
        /// <param name="addressId">AddressInfo ID</param>
        private static AddressInfo GetAddressInfoFromDB(int addressId)
        {
            GeneralConnection connection = ConnectionHelper.GetConnection();
            AddressInfo result = null;
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = addressId;

            DataSet ds = connection.ExecuteQuery("ecommerce.address.select", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new AddressInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Returns the AddressInfo structure for the specified Address.
        /// </summary>
        /// <param name="addressName">Name of address</param>
        private static AddressInfo GetAddressInfoFromDB(string addressName)
        {
            GeneralConnection connection = ConnectionHelper.GetConnection();
            AddressInfo result = null;
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@AddressName";
            parameters[0, 1] = addressName;

            DataSet ds = connection.ExecuteQuery("ecommerce.address.selectByName", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new AddressInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Sets (updates or inserts) specified address.
        /// </summary>
        /// <param name="address">AddressInfo to be set</param>
        public static void SetAddressInfo(AddressInfo address)
        {
            if (address != null)
            {
                LoadAddresses();
                // IDs above zero are updated; others are inserted, and the new ID is then used as
                // the cache key.
                if (address.AddressID > 0)
                {
                    address.Update();
                }
                else
                {
                    address.Insert();
                }

                // reflect the changes in the DB
                addressById.Update(address.AddressID, address);
                return;
            }
            throw new Exception("[AddressInfoProvider.SetAddressInfo]: No AddressInfo object set.");
        }


        /// <summary>
        /// Deletes specified address.
        /// </summary>
        /// <param name="addressObj">AddressInfo to be deleted</param>
        public static void DeleteAddressInfo(AddressInfo addressObj)
        {
            if (addressObj != null)
            {
                LoadAddresses();

                addressObj.Delete();

                // refelect the changes in DB
                addressById.Delete(addressObj.AddressID);
            }
        }


        /// <summary>
        /// Deletes specified address.
        /// </summary>
        /// <param name="addressId">AddressInfo ID</param>
        public static void DeleteAddressInfo(int addressId)
        {
            // An ID of zero or less gives null from GetAddressInfo, and DeleteAddressInfo then
            // does nothing.
            AddressInfo addressObj = CMS.CMSEcommerce.AddressInfoProvider.GetAddressInfo(addressId);
            DeleteAddressInfo(addressObj);
        }


        /// <summary>
        /// Gets all addresses for given customer according to filter settings
        /// </summary>
        /// <param name="customerId">CustomerInfo ID</param>
        /// <param name="showBilling">True if includes only addresses for billing</param>
        /// <param name="showShipping">True if includes only addresses for shipping</param>
        /// <param name="showCompany">True if includes only company addresses</param>
        /// <param name="onlyEnabled">True if includes only enabled addresses</param>
        public static DataSet GetAddressesForCustomer(int customerId, bool showBilling, bool showShipping, bool showCompany, bool onlyEnabled)
        {
            string where;

            where = "AddressCustomerID=" + customerId;
            // find only enabled addresses
            if (onlyEnabled)
            {
                where += " AND AddressEnabled=1";
            }
            // find billing or shipping addresses
            if ((!showBilling) || (!showShipping))
            {
                // The filters apply only when billing and shipping are not both requested; with
                // both true, all types are returned and showCompany is ignored.
                if (showBilling)
                {
                    where += " AND AddressIsBilling=1";
                }
                if (showShipping)
                {
                    where += " AND AddressIsShipping=1";
                }
                if (showCompany)
                {
                    where += " AND AddressIsCompany=1";
                }
            }

            GeneralConnection connection = ConnectionHelper.GetConnection();

            return connection.ExecuteQuery("ecommerce.address.selectall", null, where);
        }


        /// <summary>
        /// Gets all addresses for given customer according to filter settings
        /// </summary>
        /// <param name="customerId">CustomerInfo ID</param>
        /// <param name="showBilling">True if includes only addresses for billing</param>
        /// <param name="showShipping">True if includes only addresses for shipping</param>
        /// <param name="onlyEnabled">True if includes only enabled addresses</param>
        public static DataSet GetAddressesForCustomer(int customerId, bool showBilling, bool showShipping, bool onlyEnabled)
        {
            return GetAddressesForCustomer(customerId, showBilling, showShipping, false, onlyEnabled);
        }


        /// <summary>
        /// Gets name of address for displaying in drop down menus etc.
        /// </summary>
        /// <param name="addressInfoObj">Object containing particular address info</param>
        public static String GetAddressName(AddressInfo addressInfoObj)
        {
            String result = "";
            if (addressInfoObj != null)
            {
                result += addressInfoObj.AddressPersonalName;
                // Only empty strings are skipped; a null line still adds a separator.
                if (addressInfoObj.AddressLine1 != "")
                {
                    result += ", " + addressInfoObj.AddressLine1;
                }
                if (addressInfoObj.AddressLine2 != "")
                {
                    result += ", " + addressInfoObj.AddressLine2;
                }
                result += ", " + addressInfoObj.AddressCity;
            }
            // The text is shortened to 199 characters once it is longer than 200.
            if (result.Length > 200)
            {
                result = result.Remove(199);
            }

            return result;
        }


        /// <summary>
        /// Removes the data with specified identificator from cache.
        /// </summary>
        /// <param name="dataText">Text that identifies the cached item.</param>
        public static void RemoveFromHash(string dataText)
        {
            // get the key - ID
            if (addressById != null)
            {
                addressById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }
        }


        /// <summary>
        /// Clears hashtables.
        /// </summary>
        public static void Clear(bool logTasks)
        {
            if (addressById != null)
            {
                addressById.Clear(logTasks);
            }

            // Setting the flag makes the next LoadAddresses rebuild the table, even if addressById
            // was null.
            clearHashs = true;
        }


        /// <summary>
        /// Returns true if the address with given ID has some dependencies.
        /// </summary>
        /// <param name="addressId">AddressInfo id.</param>
        public static bool CheckDependencies(int addressId)
        {
            // Prepare parameters 
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = addressId;            

            GeneralConnection connection = ConnectionHelper.GetConnection();
            
            DataSet ds = connection.ExecuteQuery("ecommerce.address.checkdependencies", parameters);

            // True when the dependency query returns at least one row.
            return (!DataHelper.DataSourceIsEmpty(ds));
        }

        #endregion
    }
}
