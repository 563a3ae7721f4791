using System;
using System.Data;

using CMS.Ecommerce;
using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.SettingsProvider;
using CMS.Staging;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing OrderStatusInfo management.
    /// </summary>
    public static class OrderStatusInfoProvider
    {
        #region "Variables"

        static ProviderIntDictionary orderStatusById = null;
        static ProviderStringDictionary orderStatusByName = null;
        static object tableLock = new object();

        #endregion


        #region "Methods"

        /// <summary>
        /// Loads tables if needed.
        /// </summary>
        private static void LoadOrderStatus()
        {
            if (SettingsHelper.LoadTables(orderStatusById, orderStatusByName))
            {
                // The unlocked check lets callers skip the lock when the tables are already
                // loaded; the check is repeated inside the lock so only one thread builds them.
                lock (tableLock)
                {
                    if (SettingsHelper.LoadTables(orderStatusById, orderStatusByName))
                    {
                        ProviderIntDictionary statusById = new ProviderIntDictionary("ecommerce.orderstatus", "StatusID");
                        ProviderStringDictionary statusByName = new ProviderStringDictionary("ecommerce.orderstatus", "StatusName");

                        // When hashtable loading is switched off for this object type, empty
                        // dictionaries are still published, so lookups fall through to the
                        // database each time.
                        if (SettingsHelper.LoadHashTables("ecommerce.orderstatus", LoadHashtableEnum.All) != LoadHashtableEnum.None)
                        {
                            // Get the data
                            DataSet ds = GetStatuses(StatusEnum.Both);
                            if (!DataHelper.DataSourceIsEmpty(ds))
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    OrderStatusInfo statusInfo = new OrderStatusInfo(dr);
                                    // Fill the both hastables
                                    statusById[statusInfo.StatusID] = statusInfo;
                                    statusByName[statusInfo.StatusName] = statusInfo;
                                }
                            }
                        }

                        // The new dictionaries are filled completely before being published here,
                        // so readers never see a half-loaded table.
                        orderStatusById = statusById;
                        orderStatusByName = statusByName;
                    }
                }
            }
        }


        /// <summary>
        /// Returns an OrderStatusInfo structure for the specified OrderStatus.
        /// </summary>
        /// <param name="orderStatusId">OrderStatus ID.</param>
        public static OrderStatusInfo GetOrderStatusInfo(int orderStatusId)
        {
            // IDs of zero or below never reach the cache or the database.
            if (orderStatusId <= 0)
            {
                return null;
            }

            // Ensure the hashtables
            LoadOrderStatus();

            OrderStatusInfo info = null;
            IInfoObject infoObj = null;

            if (orderStatusById.Contains(orderStatusId, out infoObj))
            {
                info = (OrderStatusInfo)infoObj;
            }
            else
            {
                // Ensure the data
                info = GetOrderStatusInfoFromDB(orderStatusId);

                // Add to the hashtable even if the orderStatus is null (for further cache requests)
                orderStatusById[orderStatusId] = info;
            }
            return info;
        }


        /// <summary>
        /// Returns an OrderStatusInfo structure for the specified OrderStatus.
        /// </summary>
        /// <param name="orderStatusName">OrderStatus name.</param>
        public static OrderStatusInfo GetOrderStatusInfo(string orderStatusName)
        {
            // A null name returns null; an empty name is still looked up.
            if (orderStatusName == null)
            {
                return null;
            }

            // Ensure the hashtables
            LoadOrderStatus();

            OrderStatusInfo info = null;
            IInfoObject infoObj = null;

            if (orderStatusByName.Contains(orderStatusName, out infoObj))
            {
                info = (OrderStatusInfo)infoObj;
            }
            else
            {
                // Ensure the data
                info = GetOrderStatusInfoFromDB(orderStatusName);

                // Add to the hashtable even if the orderStatus is null (for further cache requests)
                orderStatusByName[orderStatusName] = info;
            }
            return info;
        }


        /// <summary>
        /// Returns an OrderStatusInfo object containing data for the given order status.
        /// </summary>
        /// <param name="orderStatusId">OrderStatus ID.</param>
        private static OrderStatusInfo GetOrderStatusInfoFromDB(int orderStatusId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            OrderStatusInfo info = null;

            // Create the parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = orderStatusId;

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.orderstatus.select", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                info = new OrderStatusInfo(ds.Tables[0].Rows[0]);
            }

            return info;
        }


        /// <summary>
        /// Returns an OrderStatusInfo object containing data for the given order status.
        /// </summary>
        /// <param name="orderStatusName">OrderStatus name.</param>
        private static OrderStatusInfo GetOrderStatusInfoFromDB(string orderStatusName)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            OrderStatusInfo info = null;

            // Get the data        
            DataSet ds = cn.ExecuteQuery("ecommerce.orderstatus.selectall", null, "StatusName = '" + orderStatusName.Replace("'", "''") + "'");

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                info = new OrderStatusInfo(ds.Tables[0].Rows[0]);
            }

            return info;
        }


        /// <summary>
        /// Gets the order statuses.
        /// </summary>
        public static DataSet GetStatuses(StatusEnum status)
        {
            // Prepare the where condition
            string where = null;

            // Any value other than Enabled or Disabled leaves the condition null, which returns
            // every status; results are always sorted by StatusOrder.
            switch (status)
            {
                case StatusEnum.Enabled:
                    where = "StatusEnabled = 1";
                    break;
                case StatusEnum.Disabled:
                    where = "StatusEnabled = 0";
                    break;
            }

            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            return cn.ExecuteQuery("ecommerce.orderstatus.selectall", null, where, "StatusOrder");
        }


        /// <summary>
        /// Gets the statuses specified by the given parameters.
        /// </summary>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY condition</param>        
        public static DataSet GetStatuses(string where, string orderBy)
        {
            return GetStatuses(where, orderBy, 0, null);
        }


        /// <summary>
        /// Gets the statuses specified by the given parameters.
        /// </summary>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY condition</param>
        /// <param name="topN">Returns only specified number of top rows</param>
        /// <param name="columns">Columns to be retrieved</param>
        public static DataSet GetStatuses(string where, string orderBy, int topN, string columns)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            return cn.ExecuteQuery("ecommerce.orderstatus.selectall", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Sets (updates or inserts) specified orderStatus.
        /// </summary>
        /// <param name="orderStatus">OrderStatus to set.</param>
        public static void SetOrderStatusInfo(OrderStatusInfo orderStatus)
        {
            if (orderStatus != null)
            {
                // Ensure the hashtables
                LoadOrderStatus();

                // Set emptystring color to null
                if (orderStatus.StatusColor == "")
                {
                    orderStatus.SetValue("StatusColor", null);
                }

                // A positive ID means the row already exists; otherwise Insert runs, and the ID it
                // assigns is used as the cache key below.
                if (orderStatus.StatusID > 0)
                {
                    // Update the order status
                    orderStatus.Update();
                }
                else
                {
                    // Insert the order status
                    orderStatus.Insert();
                }

                // Update hashtables
                orderStatusById.Update(orderStatus.StatusID, orderStatus);
                orderStatusByName.Update(orderStatus.StatusName, orderStatus);
            }
            else
            {
                // Unlike DeleteOrderStatusInfo, which ignores null, saving null throws.
                throw new Exception("[OrderStatusInfoProvider.SetOrderStatusInfo]: No OrderStatusInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified orderStatus.
        /// </summary>
        /// <param name="orderStatusObj">OrderStatus object.</param>
        public static void DeleteOrderStatusInfo(OrderStatusInfo orderStatusObj)
        {
            if (orderStatusObj != null)
            {
                // Ensure the hashtables
                LoadOrderStatus();

                orderStatusObj.Delete();

                // Update hashtables
                orderStatusById.Delete(orderStatusObj.StatusID);
                orderStatusByName.Delete(orderStatusObj.StatusName);
            }
        }


        /// <summary>
        /// Deletes OrderStatusInfo with specified ID.
        /// </summary>
        /// <param name="orderStatusId">OrderStatus ID.</param>
        public static void DeleteOrderStatusInfo(int orderStatusId)
        {
            if (orderStatusId > 0)
            {
                // Lookup goes through CMS.CMSEcommerce.OrderStatusInfoProvider, not this class's
                // GetOrderStatusInfo, so a different cache may serve it; a null result is passed
                // on and ignored by the delete overload.
                OrderStatusInfo orderStatusObj = CMS.CMSEcommerce.OrderStatusInfoProvider.GetOrderStatusInfo(orderStatusId);
                DeleteOrderStatusInfo(orderStatusObj);
            }
        }


        /// <summary>
        /// Moves up th status (status will swap order with the item before it).
        /// </summary>
        /// <param name="statusId">Status ID</param>
        public static void MoveStatusUp(int statusId)
        {
            if (statusId > 0)
            {
                // Create a new GeneralConnection object
                GeneralConnection cn = ConnectionHelper.GetConnection();

                // Create the parameters
                object[,] parameters = new object[1, 3];
                parameters[0, 0] = "@StatusID";
                parameters[0, 1] = statusId;

                // Update the current status
                cn.ExecuteQuery("ecommerce.orderstatus.InitStatusOrders", parameters);
                cn.ExecuteQuery("ecommerce.orderstatus.MoveStatusUp", parameters);

                // Ensure the hashtables
                LoadOrderStatus();

                // Hashtables are not automatically reloaded by data update
                Clear(true);
            }
        }


        /// <summary>
        /// Moves down the status (status will swap order with the item after it).
        /// </summary>
        /// <param name="statusId">Status ID</param>
        public static void MoveStatusDown(int statusId)
        {
            if (statusId > 0)
            {
                // Create a new GeneralConnection object
                GeneralConnection cn = ConnectionHelper.GetConnection();

                // Create the parameters
                object[,] parameters = new object[1, 3];
                parameters[0, 0] = "@StatusID";
                parameters[0, 1] = statusId;

                // Update the current status
                cn.ExecuteQuery("ecommerce.orderstatus.InitStatusOrders", parameters);
                cn.ExecuteQuery("ecommerce.orderstatus.MoveStatusDown", parameters);

                // Hashtables are not automatically reloaded by data update
                Clear(true);
            }
        }


        /// <summary>
        /// Gets info about the order status which appears as last.
        /// </summary>
        public static int GetLastStatusOrder()
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.orderstatus.getlastorder", null);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // The first column of the first row holds the last order value; an empty result
                // yields 0.
                return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
            }
            return 0;
        }


        /// <summary>
        /// Returns first enabled status.
        /// </summary>        
        public static OrderStatusInfo GetFirstEnabledStatus()
        {
            OrderStatusInfo statusObj = null;
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.orderstatus.selectFirstEnabledStatus", null);

            // Returns null when no status is enabled.
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                statusObj = new OrderStatusInfo(ds.Tables[0].Rows[0]);
            }
            return statusObj;
        }


        /// <summary>
        /// Returns next enabled status according status-ID.
        /// </summary>
        /// <param name="statusId">Order status ID</param>
        public static OrderStatusInfo GetNextEnabledStatus(int statusId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            OrderStatusInfo statusObj = null;

            // Create the parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@StatusID";
            parameters[0, 1] = statusId;

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.orderstatus.selectnextenabledstatus", parameters);

            // Returns null when no enabled status follows the given one.
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                statusObj = new OrderStatusInfo(ds.Tables[0].Rows[0]);
            }
            return statusObj;
        }


        /// <summary>
        /// Returns previous enabled status according status-ID.
        /// </summary>
        /// <param name="statusId">Order status ID</param>
        public static OrderStatusInfo GetPreviousEnabledStatus(int statusId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            OrderStatusInfo statusObj = null;

            // Create the parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@StatusID";
            parameters[0, 1] = statusId;

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.orderstatus.selectpreviousenabledstatus", parameters);

            // Returns null when no enabled status precedes the given one.
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                statusObj = new OrderStatusInfo(ds.Tables[0].Rows[0]);
            }
            return statusObj;
        }


        /// <summary>
        /// Check for dependencies.
        /// </summary>
        /// <param name="orderStatusId">ID of order status to check</param>
        /// <returns>True if any object has dependency on the checked order status</returns>
        public static bool CheckDependencies(int orderStatusId)
        {
            // Create the parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = orderStatusId;

            GeneralConnection cn = ConnectionHelper.GetConnection();
            DataSet ds = cn.ExecuteQuery("ecommerce.orderstatus.CheckDependencies", parameters);

            // Any returned row counts as a dependency; the query's row contents are not inspected.
            return !DataHelper.DataSourceIsEmpty(ds);
        }


        /// <summary>
        /// Removes the object from the cache by name.
        /// </summary>
        /// <param name="dataText">Object name</param>
        public static void RemoveFromHash(string dataText)
        {
            // Either table may still be null if nothing has loaded yet, so each is checked before
            // removal.
            if (orderStatusById != null)
            {
                // The same text is used as both key forms: if it parses as an integer the ID entry
                // goes, otherwise it falls back to 0, which holds no status because IDs of zero or
                // below are never cached.
                orderStatusById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }

            if (orderStatusByName != null)
            {
                orderStatusByName.Remove(dataText);
            }
        }


        /// <summary>
        /// Clears the hashtables.
        /// </summary>
        /// <param name="logTasks">Indicates if the tasks should be logged</param>
        public static void Clear(bool logTasks)
        {
            // Clearing goes through the same lock used by loading, so it cannot interleave with a
            // table build.
            SettingsHelper.ClearTables(tableLock, logTasks, orderStatusById, orderStatusByName);
        }

        #endregion
    }
}
