/*
 * Keeps three in-memory indexes of customer records, keyed by customer ID, user ID and GUID, and
 * reads and writes customers through named database queries. Each cached lookup first calls
 * LoadCustomers, which builds fresh tables under tableLock and swaps them in. A lookup that misses
 * falls back to a single-row query and stores that result under the requested key. Saving and
 * deleting go to the database through the record object and then update or delete the entry in all
 * three tables. The list methods skip the cache and return query results directly, and
 * RemoveFromHash and Clear let outside code evict entries.
 */
using System;
using System.Data;
using SourceSchemaInfo = CMS.SiteProvider.SourceSchemaInfoProvider;
using CMS.Ecommerce;
using CMS.DataEngine;
using CMS.SettingsProvider;
using CMS.GlobalHelper;
namespace CMS.CMSEcommerce
{
    public static class CustomerInfoProvider
    {
        /// <summary>
        /// Index from CustomerID to CustomerInfo; it stays null until LoadCustomers first runs,
        /// which is why RemoveFromHash checks each table for null.
        /// </summary>
        private static ProviderIntDictionary customersByID = null;
        /// <summary>
        /// Holds the same customer objects keyed by CustomerGUID, as the next table does by
        /// CustomerUserID; saves and deletes act on all three tables together.
        /// </summary>
        private static ProviderGuidDictionary customersByGUID = null;
        private static ProviderIntDictionary customersByUserID = null;
        /// <summary>
        /// Guards the table rebuild in LoadCustomers and is also handed to
        /// SettingsHelper.ClearTables, so clearing and rebuilding share one lock.
        /// </summary>
        private static object tableLock = new object();        
        
        /// <summary>
        /// Builds the three tables in local variables and assigns them to the fields only at the
        /// end, so readers keep using the previous tables until all three replacements are filled.
        /// </summary>
        private static void LoadCustomers()
        {
            // The same LoadTables test runs before and after taking tableLock: the outer one
            // avoids the lock on the common path, the inner one lets a thread that waited on the
            // lock see tables another thread has just assigned.
            if (SettingsHelper.LoadTables(customersByID, customersByUserID, customersByGUID))
            {
                lock (tableLock)
                {
                    // Load the tables
                    if (SettingsHelper.LoadTables(customersByID, customersByUserID, customersByGUID))
                    {
                        // Create new hash tables
                        ProviderIntDictionary tempId = new ProviderIntDictionary("ecommerce.customer", "CustomerID");
                        ProviderGuidDictionary tempGuid = new ProviderGuidDictionary("ecommerce.customer", "CustomerGUID");
                        ProviderIntDictionary tempUserID = new ProviderIntDictionary("ecommerce.customer", "CustomerUserID");

                        // Rows are preloaded only when LoadHashTables returns something other than
                        // None; otherwise the new tables stay empty and each lookup fills them one
                        // key at a time from the database.
                        if (SettingsHelper.LoadHashTables("ecommerce.customer", LoadHashtableEnum.None) != LoadHashtableEnum.None)
                        {
                            // Get the data
                            DataSet ds = GetCustomers();

                            // Fill the hash tables
                            if (!DataHelper.DataSourceIsEmpty(ds))
                            {
                                // Loop through the individual items
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // Create object from DataRow
                                    CustomerInfo customer = new CustomerInfo(dr);

                                    // Store the object by all alternate keys
                                    tempId[customer.CustomerID] = customer;
                                    // Each customer goes into all three tables, so a lookup by ID,
                                    // user ID or GUID returns the same object.
                                    tempUserID[customer.CustomerUserID] = customer;
                                    tempGuid[customer.CustomerGUID] = customer;
                                }
                            }
                        }

                        // Store the temporary hashtables to the cache
                        customersByID = tempId;
                        customersByUserID = tempUserID;
                        customersByGUID = tempGuid;
                    }
                }
            }
        }
        /// <summary>
        /// IDs of zero or less return null at once, without touching the cache or the database.
        /// </summary>
        public static CustomerInfo GetCustomerInfo(int customerId)
        {
            if (customerId <= 0)
            {
                return null;
            }

            LoadCustomers();

            CustomerInfo customer = null;
            IInfoObject result = null;
            // On a hit the cached object is cast and returned; on a miss the single-row query runs
            // and its result, null included when no row matches, is stored under customerId.
            if (customersByID.Contains(customerId, out result))
            {
                customer = (CustomerInfo)result;
            }
            else
            {
                customer = CustomerInfoProvider.GetCustomerInfoFromDB(customerId);
                customersByID[customerId] = customer;
            }            

            return customer;
        }
        /// <summary>
        /// User IDs of zero or less return null without any lookup.
        /// </summary>
        public static CustomerInfo GetCustomerInfoByUserId(int userId)
        {
            if (userId <= 0)
            {
                return null;
            }

            LoadCustomers();

            CustomerInfo customer = null;
            IInfoObject result = null;
            if (customersByUserID.Contains(userId, out result))
            {
                customer = (CustomerInfo)result;
            }
            else
            {
                // The fallback filters selectall by CustomerUserID; only the first returned row is
                // used.
                customer = CustomerInfoProvider.GetCustomerInfoByUserIdFromDB(userId);
                customersByUserID[userId] = customer;
            }            

            return customer;
        }
        /// <summary>
        /// The GUID is not checked first; any value is looked up in the cache and then in the
        /// database.
        /// </summary>
        public static CustomerInfo GetCustomerInfo(Guid customerGuid)
        {
            LoadCustomers();

            CustomerInfo customer = null;
            IInfoObject result = null;
            if (customersByGUID.Contains(customerGuid, out result))
            {
                customer = (CustomerInfo)result;
            }
            else
            {
                customer = CustomerInfoProvider.GetCustomerInfoFromDB(customerGuid);
                customersByGUID[customerGuid] = customer;
            }            

            return customer;
        }
        private static CustomerInfo GetCustomerInfoFromDB(int customerId)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            CustomerInfo result = null;
            // Prepare the  parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = customerId;

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.customer.select", parameters);

            // Get the result
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new CustomerInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }
        private static CustomerInfo GetCustomerInfoByUserIdFromDB(int userId)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            CustomerInfo result = null;
            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.customer.selectall", null, "CustomerUserID = " + userId.ToString());

            // Get the result
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new CustomerInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }
        private static CustomerInfo GetCustomerInfoFromDB(Guid customerGuid)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            CustomerInfo result = null;
            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.customer.selectall", null, "CustomerGUID = '" + customerGuid.ToString().Replace("'", "''") + "'");

            // Get the result
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new CustomerInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }
        /// <summary>
        /// A null customer throws rather than being ignored, unlike DeleteCustomerInfo.
        /// </summary>
        public static void SetCustomerInfo(CustomerInfo customer)
        {
            // Make sure the customerInfo object is not null
            if (customer != null)
            {
                // Loaded first so that the three tables exist before their Update calls below.
                LoadCustomers();

                // Update or insert the customer
                if (customer.CustomerID > 0)
                {
                    customer.Update();
                }
                else
                {
                    customer.CustomerCreated = DateTime.Now;
                    customer.Insert();
                }

                // Runs after Update or Insert, so the keys are read from the object as those calls
                // left it, including any ID that Insert assigned.
                customersByID.Update(customer.CustomerID, customer);
                customersByGUID.Update(customer.CustomerGUID, customer);
                customersByUserID.Update(customer.CustomerUserID, customer);
            }
            else
            {
                throw new Exception("[CustomerInfoProvider.SetCustomerInfo]: No CustomerInfo object set.");
            }
        }
        /// <summary>
        /// A null object does nothing.
        /// </summary>
        public static void DeleteCustomerInfo(CustomerInfo customerObj)
        {
            if (customerObj != null)
            {
                // Delete dependencies
                object[,] parameters = new object[1, 3];
                parameters[0, 0] = "@Id";
                parameters[0, 1] = customerObj.CustomerID;

                GeneralConnection cn = ConnectionHelper.GetConnection();
                // Dependent records are removed by their own query before the customer row itself
                // is deleted.
                cn.ExecuteQuery("ecommerce.customer.DeleteDependencies", parameters);

                LoadCustomers();
                // User ID and GUID are copied before Delete so the cache entries are removed under
                // the keys the object had beforehand; the ID key is read from the object after
                // Delete.
                int userId = customerObj.CustomerUserID;
                Guid customerGuid = customerObj.CustomerGUID;

                // Delete customer
                customerObj.Delete();

                customersByID.Delete(customerObj.CustomerID);
                customersByUserID.Delete(userId);
                customersByGUID.Delete(customerGuid);
            }
        }

        /// <summary>
        /// Otherwise the customer is fetched through the cache; if none is found, the null passes
        /// to the overload above, which then does nothing.
        /// </summary>
        public static void DeleteCustomerInfo(int customerId)
        {
            // Reject empty IDs
            if (customerId <= 0)
            {
                return;
            }

            CustomerInfo customerObj = CMS.CMSEcommerce.CustomerInfoProvider.GetCustomerInfo(customerId);
            CustomerInfoProvider.DeleteCustomerInfo(customerObj);
        }
        /// <summary>
        /// Returns true when the dependency query returns any row and false for an empty result;
        /// the cache is not used.
        /// </summary>
        public static bool CheckDependencies(int customerId)
        {
            // Get the connection
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = customerId;

            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.customer.CheckDependencies", parameters);

            return !DataHelper.DataSourceIsEmpty(ds);
        }
        /// <summary>
        /// Loads every customer with no where condition or order; LoadCustomers uses this to
        /// preload the tables.
        /// </summary>
        public static DataSet GetCustomers()
        {
            return CMS.CMSEcommerce.CustomerInfoProvider.GetCustomers(null, null);
        }
        public static DataSet GetCustomers(string where, string orderBy)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            return cn.ExecuteQuery("Ecommerce.Customer.selectall", null, where, orderBy);
        }
        /// <summary>
        /// topN and columns are passed to the selectall query as given.
        /// </summary>
        public static DataSet GetCustomers(string where, string orderBy, int topN, string columns)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            return cn.ExecuteQuery("ecommerce.customer.selectall", null, where, orderBy, topN, columns);
        }
        /// <summary>
        /// The list methods run the selectlist query instead of selectall.
        /// </summary>
        public static DataSet GetCustomersList()
        {
            return CMS.CMSEcommerce.CustomerInfoProvider.GetCustomersList(null, null);
        }
        public static DataSet GetCustomersList(string where, string orderBy)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            return cn.ExecuteQuery("Ecommerce.Customer.selectlist", null, where, orderBy);
        }
        /// <summary>
        /// Passes -1 as topN together with the requested columns.
        /// </summary>
        public static DataSet GetCustomersList(string where, string orderBy, string columns)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            return cn.ExecuteQuery("Ecommerce.Customer.selectlist", null, where, orderBy, -1, columns);
        }
        public static DataSet GetCustomersList(string where, string orderBy, string columns, int topN)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            return cn.ExecuteQuery("Ecommerce.Customer.selectlist", null, where, orderBy, topN, columns);
        }
        /// <summary>
        /// The same text is parsed as an integer for the ID and user ID tables and as a GUID for
        /// the GUID table, with 0 or Guid.Empty when parsing fails; so "15" removes key 15 from
        /// both integer tables. Tables not yet loaded are skipped.
        /// </summary>
        public static void RemoveFromHash(string dataText)
        {
            if (customersByID != null)
            {
                customersByID.Remove(ValidationHelper.GetInteger(dataText, 0));
            }
            if (customersByUserID != null)
            {
                customersByUserID.Remove(ValidationHelper.GetInteger(dataText, 0));
            }
            if (customersByGUID != null)
            {
                customersByGUID.Remove(ValidationHelper.GetGuid(dataText, Guid.Empty));
            }
        }
        public static void Clear(bool logTasks)
        {
            // Hands all three tables and tableLock to SettingsHelper.ClearTables along with the
            // logTasks flag.
            SettingsHelper.ClearTables(tableLock, logTasks, customersByID, customersByUserID, customersByGUID);
        }


        /// <summary>
        /// The page of maxRecords customers (all for 0) from the offset of the list (query selectlist);
        /// totalRecords gets the number of all of them.
        /// </summary>
        public static DataSet GetCustomersList(QueryDataParameters parameters, string where, string orderBy, int topN, string columns, bool binaryData, int offset, int maxRecords, ref int totalRecords)
        {
            // SqlHelperClass.ExecuteQuery takes columns before where and orderBy, an order unlike
            // the connection calls above, with offset, maxRecords and totalRecords carrying the
            // paging.
            return SqlHelperClass.ExecuteQuery("Ecommerce.Customer.selectlist", parameters, columns, where, orderBy, topN, offset, maxRecords, ref totalRecords);
        }
    }
}
