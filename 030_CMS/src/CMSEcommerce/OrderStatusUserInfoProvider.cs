using System;
using System.Data;

using CMS.DataEngine;
using CMS.Ecommerce;
using CMS.GlobalHelper;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing OrderStatusUserInfo management methods.
    /// </summary>
    public static class OrderStatusUserInfoProvider
    {
        /// <summary>
        /// Returns order status user with specified id.
        /// </summary>
        /// <param name="orderStatusUserId">Order status user id</param>
        public static OrderStatusUserInfo GetOrderStatusUserInfo(int orderStatusUserId)
        {
            // Returns null when the query yields no rows; only the first row is used if several
            // come back.
            var connection = ConnectionHelper.GetConnection();
            OrderStatusUserInfo infoObj = null;

            // Get the data
            var parameters = new object[1, 3];
            // Each parameter row holds a name and a value; the third column is left unset.
            parameters[0, 0] = "@Id";
            parameters[0, 1] = orderStatusUserId;
            var ds = connection.ExecuteQuery("ecommerce.OrderStatusUser.select", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                infoObj = new OrderStatusUserInfo(ds.Tables[0].Rows[0]);
            }
            return infoObj;
        }


        /// <summary>
        /// Sets (updates or inserts) specified order status user.
        /// </summary>
        /// <param name="orderStatusUser">Order status user to set</param>
        public static void SetOrderStatusUserInfo(OrderStatusUserInfo orderStatusUser)
        {
            // A null argument is a caller error and throws, unlike the delete methods, which
            // ignore null.
            if (orderStatusUser != null)
            {
                // Update existing order status user
                if (orderStatusUser.OrderStatusUserID > 0)
                {
                    // An ID above zero means the record already exists; zero or a negative ID
                    // means a new record.
                    orderStatusUser.Update();
                }
                else
                {
                    // Create new order status user
                    orderStatusUser.Insert();
                }
            }
            else
            {
                throw new Exception("[OrderStatusUserInfoProvider.SetOrderStatusUserInfo]: No OrderStatusUserInfo object set.");
            }
        }


        /// <summary>
        /// Deletes order status user.
        /// </summary>
        /// <param name="orderStatusUserObj">Order status user to delete</param>
        public static void DeleteOrderStatusUserInfo(OrderStatusUserInfo orderStatusUserObj)
        {
            // Deleting a missing record is a no-op, so a stale or unknown ID never throws.
            if (orderStatusUserObj != null)
            {
                orderStatusUserObj.Delete();
            }
        }


        /// <summary>
        /// Deletes order status user with specified ID.
        /// </summary>
        /// <param name="orderStatusUserId">Order status user id</param>
        public static void DeleteOrderStatusUserInfo(int orderStatusUserId)
        {
            // The lookup goes through the library provider, not this class, so a missing ID yields
            // null and the delete call below does nothing.
            OrderStatusUserInfo orderStatusUserObj = CMS.CMSEcommerce.OrderStatusUserInfoProvider.GetOrderStatusUserInfo(orderStatusUserId);
            DeleteOrderStatusUserInfo(orderStatusUserObj);
        }


        /// <summary>
        /// Returns list of statuses related to specified order.
        /// </summary>
        /// <param name="orderId">ID of order</param>
        public static DataSet GetOrderStatusList(int orderId)
        {
            // The list is not cached; every call queries the database.
            var parameters = new object[1, 3];
            parameters[0, 0] = "@OrderID";
            parameters[0, 1] = orderId;

            var connection = ConnectionHelper.GetConnection();
            return connection.ExecuteQuery("ecommerce.OrderStatusUser.selectlist", parameters);
        }
    }
}
