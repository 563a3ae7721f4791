using System;
using System.Data;

using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.SettingsProvider;
using CMS.PortalEngine;
using CMS.TreeEngine;
using CMS.CMSHelper;
using CMS.Ecommerce;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing OrderItemInfo management.
    /// </summary>
    public static class OrderItemInfoProvider
    {
        #region "Public methods - Basic"

        /// <summary>
        /// Returns a DataSet of selected OrderItems.
        /// </summary>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderby">ORDER BY condition</param>
        public static DataSet GetOrderItems(string where, string orderby)
        {
            // Passes 0 and null as the defaults for top count and column list.
            return GetOrderItems(where, orderby, 0, null);
        }


        /// <summary>
        /// Returns a DataSet of selected OrderItems.
        /// </summary>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY statement</param>
        /// <param name="topN">Total items count</param>
        /// <param name="columns">Selected columns</param>
        public static DataSet GetOrderItems(string where, string orderBy, int topN, string columns)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            // No parameters; filtering and ordering come only from the where and orderBy
            // arguments.
            return cn.ExecuteQuery("ecommerce.orderitem.selectall", (object[,])null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns OrderItemInfo with specified ID.
        /// </summary>
        /// <param name="orderItemId">OrderItemInfo ID</param>
        public static OrderItemInfo GetOrderItemInfo(int orderItemId)
        {
            // Get the data
            GeneralConnection cn = ConnectionHelper.GetConnection();
            OrderItemInfo result = null;

            // Each parameter row holds a name and a value; the third slot is left null.
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = orderItemId;

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.orderitem.select", parameters);
            // An empty result leaves null. Only the first row is used.
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new OrderItemInfo(ds.Tables[0].Rows[0]);
            }
            return result;
        }


        /// <summary>
        /// Sets (updates or inserts) specified OrderItemInfo.
        /// </summary>
        /// <param name="orderItem">OrderItemInfo to set</param>
        public static void SetOrderItemInfo(OrderItemInfo orderItem)
        {
            // Check if info is filled
            if (orderItem != null)
            {
                // Writes the custom data container into its column so Update or Insert stores its
                // current contents.
                orderItem.SetValue("OrderItemCustomData", orderItem.OrderItemCustomData.GetData());
                // Update the data
                if (orderItem.OrderItemID > 0)
                {
                    // An ID above zero means the row exists. Zero or negative falls through to
                    // Insert.
                    orderItem.Update();
                }
                // Insert the new data
                else
                {
                    orderItem.Insert();
                }
            }
            else
            {
                throw new Exception("[OrderItemInfoProvider.SetOrderItemInfo]: No OrderItemInfo object set.");
            }
        }


        /// <summary>
        /// Delete all information about OrderItems belonging to an Order.
        /// </summary>
        /// <param name="orderId">Order's ID</param>
        public static void DeleteAllOrderItems(int orderId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@OrderId";
            parameters[0, 1] = orderId;

            DataSet relatedItems = cn.ExecuteQuery("ecommerce.orderitem.selectallbyorderid", parameters);

            if (relatedItems.Tables.Count > 0)
            {
                foreach (DataRow dr in relatedItems.Tables[0].Rows)
                {
                    int orderItemId = ValidationHelper.GetInteger(dr["OrderItemID"], 0);
                    // Each line goes through the single delete, so every line returns its units to
                    // stock. An order with no lines deletes nothing.
                    DeleteOrderItemInfo(orderItemId);
                }
            }
        }


        /// <summary>
        /// Deletes specified orderItem.
        /// </summary>
        /// <param name="orderItemObj">OrderItemInfo to delete</param>
        public static void DeleteOrderItemInfo(OrderItemInfo orderItemObj)
        {
            // Delete the data
            if (orderItemObj != null)
            {
                // Return the SKU's items
                SKUInfo skuObj = SKUInfoProvider.GetSKUInfo(orderItemObj.OrderItemSKUID);
                if (skuObj != null)
                {
                    // Unit count goes back to stock before the line is deleted. With 5 available
                    // and a line of 3 units, the SKU ends at 8. If the SKU is gone, the line is
                    // still deleted and stock is untouched.
                    skuObj.SKUAvailableItems = skuObj.SKUAvailableItems + orderItemObj.OrderItemUnitCount;
                    SKUInfoProvider.SetSKUInfo(skuObj);
                }

                // Delete the data
                orderItemObj.Delete();
            }
        }


        /// <summary>
        /// Deletes OrderItemInfo with specified ID.
        /// </summary>
        /// <param name="orderItemId">OrderItemInfo ID</param>
        public static void DeleteOrderItemInfo(int orderItemId)
        {
            // An unknown ID gives null, and the delete then does nothing.
            OrderItemInfo orderItemObj = GetOrderItemInfo(orderItemId);
            DeleteOrderItemInfo(orderItemObj);
        }


        #endregion
    }
}
