using System;
using System.Data;

using CMS.Ecommerce;
using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.SettingsProvider;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing PublicStatusInfo management.
    /// </summary>
    public static class PublicStatusInfoProvider
    {
        #region "Variables"

        /// <summary>
        /// Hashtable for public statuses, key is PublicStatus ID
        /// </summary>
        static ProviderIntDictionary publicStatusesById = null;


        /// <summary>
        /// Hashtable for public statuses, key is PublicStatus code name
        /// </summary>
        static ProviderStringDictionary publicStatusesByName = null;


        /// <summary>
        /// Object used for locking at table level
        /// </summary>
        static object tableLock = new object();

        #endregion


        #region "Private methods"

        /// <summary>
        /// Loads public statuses to provider hashtables.
        /// </summary>
        private static void LoadPublicStatuses()
        {
            // Try to load valid hashtables
            if (SettingsHelper.LoadTables(publicStatusesById, publicStatusesByName))
            {
                // Checked once without the lock and again inside it, so the tables are built a
                // single time even when several threads arrive together.
                lock (tableLock)
                {
                    if (SettingsHelper.LoadTables(publicStatusesById, publicStatusesByName))
                    {
                        ProviderIntDictionary loadIDStatuses = new ProviderIntDictionary("ecommerce.publicstatus", "PublicStatusID");
                        ProviderStringDictionary loadNameStatuses = new ProviderStringDictionary("ecommerce.publicstatus", "PublicStatusName");

                        // Load data when needed
                        if (SettingsHelper.LoadHashTables("ecommerce.publicstatus", LoadHashtableEnum.All) > LoadHashtableEnum.Nothing)
                        {
                            // StatusEnum.Both applies no filter, so disabled statuses are cached
                            // as well.
                            DataSet ds = GetStatuses(StatusEnum.Both);
                            if (!DataHelper.DataSourceIsEmpty(ds))
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    PublicStatusInfo info = new PublicStatusInfo(dr);
                                    loadIDStatuses[info.PublicStatusID] = info;
                                    // Both dictionaries are filled from the same rows, so each
                                    // status can be found by ID or by code name straight after
                                    // loading.
                                    loadNameStatuses[info.PublicStatusName] = info;
                                }
                            }
                        }
                        // The new dictionaries replace the old ones only after they are fully
                        // built.
                        publicStatusesById = loadIDStatuses;
                        publicStatusesByName = loadNameStatuses;
                    }
                }
            }
        }


        /// <summary>
        /// Returns the PublicStatusInfo structure for the specified public status.
        /// </summary>
        /// <param name="publicStatusId">PublicStatus ID</param>        
        public static PublicStatusInfo GetPublicStatusInfo(int publicStatusId)
        {
            if (publicStatusId <= 0)
            {
                return null;
            }

            LoadPublicStatuses();

            // Create new instance of PublicStatusInfo
            PublicStatusInfo result = null;

            IInfoObject info = null;

            // A cached null is a hit and returns null without another database query.
            if (publicStatusesById.Contains(publicStatusId, out info))
            {
                result = (PublicStatusInfo)info;
            }
            else
            {
                result = GetPublicStatusInfoFromDB(publicStatusId);
                // Caches the result even when it is null, so a missing ID is not queried again
                // until the cache is cleared.
                publicStatusesById[publicStatusId] = result;
            }

            return result;
        }


        /// <summary>
        /// Returns the PublicStatusInfo structure for the specified public status.
        /// </summary>
        /// <param name="publicStatusName">PublicStatus code name</param>        
        public static PublicStatusInfo GetPublicStatusInfo(string publicStatusName)
        {
            if (publicStatusName == null)
            {
                return null;
            }

            LoadPublicStatuses();

            // Create new instance of PublicStatusInfo
            PublicStatusInfo result = null;

            IInfoObject info = null;

            if (publicStatusesByName.Contains(publicStatusName, out info))
            {
                result = (PublicStatusInfo)info;
            }
            else
            {
                result = GetPublicStatusInfoFromDB(publicStatusName);
                // Caches a null result for unknown names in the same way as the ID lookup.
                publicStatusesByName[publicStatusName] = result;
            }

            return result;
        }


        /// <summary>
        /// Returns the PublicStatusInfo structure for the specified public status. Uses direct access to DB.
        /// </summary>
        /// <param name="publicStatusId">PublicStatusId</param>
        private static PublicStatusInfo GetPublicStatusInfoFromDB(int publicStatusId)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            PublicStatusInfo publicStatusObj = null;

            // Fill parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = publicStatusId;

            DataSet ds = cn.ExecuteQuery("ecommerce.publicstatus.select", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                publicStatusObj = new PublicStatusInfo(ds.Tables[0].Rows[0]);
            }

            return publicStatusObj;
        }


        /// <summary>
        /// Returns the PublicStatusInfo structure for the specified public status. Uses direct access to DB.
        /// </summary>
        /// <param name="publicStatusName">PublicStatus code name</param>
        private static PublicStatusInfo GetPublicStatusInfoFromDB(string publicStatusName)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            PublicStatusInfo publicStatusObj = null;

            // Fill parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@PublicStatusName";
            parameters[0, 1] = publicStatusName;

            DataSet ds = cn.ExecuteQuery("ecommerce.publicstatus.SelectByPublicStatusName", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                publicStatusObj = new PublicStatusInfo(ds.Tables[0].Rows[0]);
            }

            return publicStatusObj;
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Returns all rows from PublicStatus table
        /// </summary>
        /// <param name="where">WHERE condition.</param>
        /// <param name="orderBy">ORDER BY condition.</param>
        public static DataSet GetPublicStatusInfos(string where, string orderBy)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            return cn.ExecuteQuery("ecommerce.publicstatus.selectall", null, where, orderBy);
        }


        /// <summary>
        /// Sets (updates or inserts) specified public status.
        /// </summary>
        /// <param name="publicStatus">PublicStatus to set</param>
        public static void SetPublicStatusInfo(PublicStatusInfo publicStatus)
        {
            if (publicStatus != null)
            {
                LoadPublicStatuses();

                // A positive ID means an update; otherwise the record is inserted and receives its
                // ID.
                if (publicStatus.PublicStatusID > 0)
                {
                    publicStatus.Update();
                }
                else
                {
                    publicStatus.Insert();
                }
                // Both keys are refreshed after saving so that lookups by ID and by name return
                // the saved object.
                publicStatusesById.Update(publicStatus.PublicStatusID, publicStatus);
                publicStatusesByName.Update(publicStatus.PublicStatusName, publicStatus);
            }
            else
            {
                // Passing null is an error for save, whereas delete treats null as nothing to do.
                throw new Exception("[PublicStatusInfoProvider.SetPublicStatusInfo]: No PublicStatusInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified public status.
        /// </summary>
        /// <param name="publicStatusObj">PublicStatus object</param>
        public static void DeletePublicStatusInfo(PublicStatusInfo publicStatusObj)
        {
            if (publicStatusObj != null)
            {
                LoadPublicStatuses();

                // The database row is deleted before the cache entries are removed. If Delete
                // throws, both cache entries stay in place.
                publicStatusObj.Delete();
                publicStatusesById.Delete(publicStatusObj.PublicStatusID);
                publicStatusesByName.Delete(publicStatusObj.PublicStatusName);
            }
        }


        /// <summary>
        /// Deletes specified public status.
        /// </summary>
        /// <param name="publicStatusId">PublicStatus ID</param>
        public static void DeletePublicStatusInfo(int publicStatusId)
        {
            // Resolves the ID through the CMS.Ecommerce provider rather than this class. A null
            // result means the delete overload below does nothing.
            PublicStatusInfo publicStatusObj = CMS.CMSEcommerce.PublicStatusInfoProvider.GetPublicStatusInfo(publicStatusId);
            DeletePublicStatusInfo(publicStatusObj);
        }


        /// <summary>
        /// Returns the content of publicStatus datatable where PublicStatusEnabled is true/false.
        /// </summary>
        /// <param name="status">Enabled returns enabled, Disabled disabled and Both both statuses</param>
        public static DataSet GetStatuses(StatusEnum status)
        {
            string where = null;
            // Any value other than Enabled or Disabled, including Both, leaves the filter null and
            // returns all statuses.
            switch (status)
            {
                case StatusEnum.Enabled:
                    where = "PublicStatusEnabled = 1";
                    break;

                case StatusEnum.Disabled:
                    where = "PublicStatusEnabled = 0";
                    break;
            }
            // A topN of 0 together with null order by and null columns is passed on unchanged.
            return GetPublicStatusInfos(where, null, 0, null);
        }


        /// <summary>
        /// Returns the N top rows from PublicStatus table
        /// </summary>
        /// <param name="where">Where conditions</param>
        /// <param name="orderBy">Order by conditions</param>
        /// <param name="topN">Select top N rows</param>
        /// <param name="columns">Columns</param>        
        public static DataSet GetPublicStatusInfos(string where, string orderBy, int topN, string columns)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            return cn.ExecuteQuery("ecommerce.publicstatus.selectall", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Check if public status has dependency
        /// </summary>
        /// <param name="publicStatusId">Public status id</param>
        public static bool CheckDependencies(int publicStatusId)
        {
            bool returnValue = false;

            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Fill parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = publicStatusId;

            DataSet ds = cn.ExecuteQuery("ecommerce.publicstatus.CheckDependencies", parameters);

            // Any returned row means the status is still referenced.
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                returnValue = true;
            }
            return returnValue;
        }

        #endregion


        #region "Hash table methods"

        /// <summary>
        /// Removes the given item from all hashtables (IDKey and NameKey)
        /// </summary>
        /// <param name="dataText">Item to remove can be ID as string or code name as string</param>
        public static void RemoveFromHash(string dataText)
        {
            // Try to remove by ID
            if (publicStatusesById != null)
            {
                // A code name passed here converts to ID 0, which lookups never store, so only one
                // of the two removals has any effect.
                publicStatusesById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }
            // Try to remove by name
            if (publicStatusesByName != null)
            {
                // An ID passed as text is tried as a code name too; it matches only if a status
                // has that text as its name.
                publicStatusesByName.Remove(dataText);
            }
        }


        /// <summary>
        /// Clears all hashtables (set then to null) and logs the clear task.
        /// </summary>
        public static void Clear()
        {
            Clear(true);
        }


        /// <summary>
        /// Clears all hashtables (set then to null).
        /// </summary>
        /// <param name="logTasks">Log the clear task</param>
        public static void Clear(bool logTasks)
        {
            // Clears both dictionaries under the shared lock. The next lookup rebuilds them
            // through LoadPublicStatuses.
            SettingsHelper.ClearTables(tableLock, logTasks, publicStatusesById, publicStatusesByName);
        }

        #endregion
    }
}
