using System;
using System.Collections.Generic;
using System.Data;

using CMS.DataEngine;
using CMS.Ecommerce;
using CMS.SettingsProvider;
using CMS.GlobalHelper;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing InternalStatusInfo management.
    /// </summary>
    public static class InternalStatusInfoProvider
    {
        #region "Variables"

        /// <summary>
        /// Both caches stay null until the first lookup or save; RemoveFromHash checks for null
        /// because it can run before they are loaded.
        /// </summary>
        private static ProviderIntDictionary intStatusById = null;
        private static ProviderStringDictionary intStatusByName = null;
        /// <summary>
        /// Guards rebuilding the two caches, so concurrent callers never each build their own pair
        /// of dictionaries.
        /// </summary>
        private static readonly object tableLock = new object();

        #endregion


        #region "Public methods"

        /// <summary>
        /// Returns all statuses in dataset.
        /// </summary>
        /// <param name="status">A value indicating what statuses to get</param>
        public static DataSet GetStatuses(StatusEnum status)
        {
            // A null where clause (StatusEnum.Both or any other value) returns every status,
            // enabled and disabled.
            string where = null;
            switch (status)
            {
                case StatusEnum.Enabled:
                    where = "InternalStatusEnabled = 1";
                    break;

                case StatusEnum.Disabled:
                    where = "InternalStatusEnabled = 0";
                    break;
            }

            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.internalstatus.selectall", null, where, "InternalStatusDisplayName");
        }


        /// <summary>
        /// Gets all statuses records.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by columns</param>
        public static DataSet GetStatuses(string where, string orderBy, int topN, string columns)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.internalstatus.selectall", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Fills both caches from a single query. LoadTables is checked once outside the lock and
        /// again inside it, so only the first caller builds the tables and later callers skip the
        /// lock.
        /// </summary>
        private static void LoadIntStatuses()
        {
            if (SettingsHelper.LoadTables(intStatusById, intStatusByName))
            {
                lock (tableLock)
                {
                    if (SettingsHelper.LoadTables(intStatusById, intStatusByName))
                    {
                        ProviderIntDictionary dictById = new ProviderIntDictionary("ecommerce.internalstatus", "InternalStatusID");
                        ProviderStringDictionary dictByTitle = new ProviderStringDictionary("ecommerce.internalstatus", "InternalStatusName");

                        // If LoadHashTables says nothing should be preloaded, the dictionaries are
                        // still installed but left empty, and each lookup then fills them one
                        // record at a time from the database.
                        if (SettingsHelper.LoadHashTables("ecommerce.internalstatus", LoadHashtableEnum.Both) != LoadHashtableEnum.None)
                        {
                            // Get the data
                            DataSet ds = GetStatuses(StatusEnum.Both);
                            if (!DataHelper.DataSourceIsEmpty(ds))
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    InternalStatusInfo intStatObj = new InternalStatusInfo(dr);
                                    // Every row goes into both dictionaries, so a lookup by ID and
                                    // a lookup by name return the same instance.
                                    dictById[intStatObj.InternalStatusID] = intStatObj;
                                    dictByTitle[intStatObj.InternalStatusName] = intStatObj;
                                }
                            }
                        }
                        // Create table for statuses
                        intStatusById = dictById;
                        intStatusByName = dictByTitle;
                    }
                }
            }
        }


        /// <summary>
        /// Gets internal status info.
        /// </summary>
        /// <param name="internalStatusId">Internal status id</param>
        public static InternalStatusInfo GetInternalStatusInfo(int internalStatusId)
        {
            // Zero and negative IDs return null without touching the cache or the database.
            if (internalStatusId <= 0)
            {
                return null;
            }

            LoadIntStatuses();
            InternalStatusInfo intStatObj = null;

            // Try to get statuses info from the hashtable
            IInfoObject obj = null;
            if (intStatusById.Contains(internalStatusId, out obj))
            {
                intStatObj = (InternalStatusInfo)obj;
            }
            // Record is not stored already
            else
            {
                // A miss reaches the database, and the result is stored even when it is null. A
                // missing ID is therefore cached as null, and later calls return null without
                // querying again.
                intStatObj = GetInternalStatusInfoFromDB(internalStatusId);

                // Add object to the Hashtable
                intStatusById[internalStatusId] = intStatObj;
            }

            // Return requested data
            return intStatObj;
        }


        /// <summary>
        /// Gets internal status info.
        /// </summary>
        /// <param name="internalStatusName">Internal status name</param>
        public static InternalStatusInfo GetInternalStatusInfo(string internalStatusName)
        {
            // An empty name is not rejected here; only null is.
            if (internalStatusName == null)
            {
                return null;
            }

            LoadIntStatuses();
            InternalStatusInfo intStatObj = null;

            // Try to get statuses info from the hashtable
            IInfoObject obj = null;
            if (intStatusByName.Contains(internalStatusName, out obj))
            {
                intStatObj = (InternalStatusInfo)obj;
            }
            // Record is not stored already
            else
            {
                // Filled only under the name key. The ID cache is left as it is, so the two caches
                // can hold different instances until the next reload.
                intStatObj = GetInternalStatusInfoFromDB(internalStatusName);

                // Add object to the Hashtable
                intStatusByName[internalStatusName] = intStatObj;
            }

            // Return requested data
            return intStatObj;
        }


        /// <summary>
        /// Returns InternalStatusInfo structure for specified internalstatus by ID from DB.
        /// </summary>
        /// <param name="internalStatusId">InternalStatus id</param>
        private static InternalStatusInfo GetInternalStatusInfoFromDB(int internalStatusId)
        {
            // Get the data
            GeneralConnection cn = ConnectionHelper.GetConnection();

            InternalStatusInfo result = null;

            // Each parameter row is name, value and a third slot that is left null here.
            object[,] pars = new object[1, 3];
            pars[0, 0] = "@Id";
            pars[0, 1] = internalStatusId;
            DataSet ds = cn.ExecuteQuery("ecommerce.internalstatus.select", pars);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new InternalStatusInfo(ds.Tables[0].Rows[0]);
            }
            return result;
        }


        /// <summary>
        /// Returns InternalStatusInfo structure for specified internalstatus by name from DB.
        /// </summary>
        /// <param name="internalStatusName">Internalstatus name</param>
        private static InternalStatusInfo GetInternalStatusInfoFromDB(string internalStatusName)
        {
            // Get the data
            GeneralConnection cn = ConnectionHelper.GetConnection();

            InternalStatusInfo result = null;

            object[,] pars = new object[1, 3];
            pars[0, 0] = "@InternalStatusName";
            pars[0, 1] = internalStatusName;
            DataSet ds = cn.ExecuteQuery("ecommerce.internalstatus.SelectByInternalStatusName", pars);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new InternalStatusInfo(ds.Tables[0].Rows[0]);
            }
            return result;
        }


        /// <summary>
        /// Returns DataSet of internal status.
        /// </summary>
        public static DataSet GetInternalStatusInfos(string where, string orderBy)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.internalstatus.selectall", null, where, orderBy);
        }


        /// <summary>
        /// Sets (updates or inserts) specified internal status.
        /// </summary>
        /// <param name="internalStatus">Internal status to set</param>
        public static void SetInternalStatusInfo(InternalStatusInfo internalStatus)
        {
            if (internalStatus != null)
            {
                // Ensure data
                LoadIntStatuses();

                // An ID greater than 0 means the record already exists. Otherwise Insert runs,
                // which is expected to set the ID before the ID cache is updated below.
                if (internalStatus.InternalStatusID > 0)
                {
                    internalStatus.Update();
                }
                else
                {
                    internalStatus.Insert();
                }

                // Update the cached info
                intStatusById.Update(internalStatus.InternalStatusID, internalStatus);
                // Renaming a status adds the new name key but does not remove the old one, which
                // keeps pointing to this object.
                intStatusByName.Update(internalStatus.InternalStatusName, internalStatus);
            }
            else
            {
                throw new Exception("[InternalStatusInfoProvider.SetInternalStatusInfo]: No InternalStatusInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified internal status.
        /// </summary>
        /// <param name="internalStatusObj">InternalStatusInfo object</param>
        public static void DeleteInternalStatusInfo(InternalStatusInfo internalStatusObj)
        {
            // A null object is silently ignored, so deleting a missing ID through the int overload
            // does nothing.
            if (internalStatusObj != null)
            {
                // Ensure data
                LoadIntStatuses();

                // Remove the object from DB
                internalStatusObj.Delete();

                // Remove the info from both hashtables
                intStatusByName.Delete(internalStatusObj.InternalStatusName);
                intStatusById.Delete(internalStatusObj.InternalStatusID);
            }
        }


        /// <summary>
        /// Deletes specified internal status.
        /// </summary>
        /// <param name="internalStatusId">Internal status id</param>
        public static void DeleteInternalStatusInfo(int internalStatusId)
        {
            // IDs of 0 or below are ignored before any lookup.
            if (internalStatusId <= 0)
            {
                return;
            }

            InternalStatusInfo internalStatusObj = InternalStatusInfoProvider.GetInternalStatusInfo(internalStatusId);
            DeleteInternalStatusInfo(internalStatusObj);
        }


        /// <summary>
        /// Checks if the specified internal status has some dependencies.
        /// </summary>
        /// <param name="internalStatusId">Internal status id to check</param>
        public static bool CheckDependencies(int internalStatusId)
        {
            bool result = false;

            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] pars = new object[1, 3];
            pars[0, 0] = "@ID";
            pars[0, 1] = internalStatusId;
            DataSet ds = cn.ExecuteQuery("ecommerce.internalstatus.CheckDependencies", pars);
            // Any row returned counts as a dependency; the row contents are not inspected.
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }
            return result;
        }


        /// <summary>
        /// Removes the object from hashtables
        /// </summary>
        /// <param name="dataText">Text containing object ID or code name</param>
        public static void RemoveFromHash(string dataText)
        {
            if (intStatusById != null)
            {
                // dataText may be an ID or a code name. A non-numeric value becomes 0 and removes
                // nothing from the ID table; a numeric one is also tried as a name.
                intStatusById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }
            if (intStatusByName != null)
            {
                intStatusByName.Remove(dataText);
            }
        }


        /// <summary>
        /// Clears the items.
        /// </summary>
        /// <param name="logTasks">If true, clear log will be started</param>
        public static void Clear(bool logTasks)
        {
            // Clears both caches under the same lock used when loading them. logTasks is forwarded
            // so the clear can also be logged.
            SettingsHelper.ClearTables(tableLock, logTasks, intStatusById, intStatusByName);
        }
        #endregion
    }
}
