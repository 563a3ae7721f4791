/*
 * Stores and removes single records of COM_OrderStatusUser, each holding an order, the status it
 * moved from and to, the user who made the change, a date and a note. Lookup by ID wraps the first
 * row in an OrderStatusUserInfo or returns null. SetOrderStatusUserInfo chooses UPDATE or INSERT
 * from OrderStatusUserID and, after inserting, copies the new identity into the passed object.
 * Object deletion and the per-order status list are delegated to OrderStatusUserInfoProvider.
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
    /// Sample implementation of the IOrderStatusUserInfoProvider interface.
    /// </summary>
    public class SampleOrderStatusUserInfoProvider : IOrderStatusUserInfoProvider
    {
        #region "OrderStatusUser methods"

        /// <summary>
        /// The ID is concatenated into the query. An empty result returns null, and with several
        /// rows only the first is used.
        /// </summary>
        public object GetOrderStatusUserInfo(int orderStatusUserId)
        {
            String query = "SELECT * FROM COM_OrderStatusUser WHERE OrderStatusUserID = " + orderStatusUserId.ToString();
            DataSet ds = SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                return new OrderStatusUserInfo(ds.Tables[0].Rows[0]);
            }
            return null;
        }


        /// <summary>
        /// A null argument is ignored. An OrderStatusUserID greater than zero updates that row by
        /// ID; zero or less inserts a new row.
        /// </summary>
        public void SetOrderStatusUserInfo(object orderStatusUser)
        {
            if (orderStatusUser == null)
            {
                return;
            }

            OrderStatusUserInfo info = (OrderStatusUserInfo)orderStatusUser;

            // Name sits in column 0 and value in column 1 of each row. The insert ignores the
            // seventh parameter, which exists only for the UPDATE's WHERE clause.
            object[,] parameters = new object[7, 3];
            parameters[0, 0] = "@OrderID";
            parameters[0, 1] = info.OrderID;
            parameters[1, 0] = "@FromStatusID";
            // A zero FromStatusID is stored as NULL, as is a zero ChangedByUserID below. OrderID
            // and ToStatusID are always sent as their raw values, including 0.
            if (info.FromStatusID != 0)
            {
                parameters[1, 1] = info.FromStatusID;
            }
            else
            {
                parameters[1, 1] = System.DBNull.Value;
            }

            parameters[2, 0] = "@ToStatusID";
            parameters[2, 1] = info.ToStatusID;
            parameters[3, 0] = "@ChangedByUserID";
            if (info.ChangedByUserID != 0)
            {
                parameters[3, 1] = info.ChangedByUserID;
            }
            else
            {
                parameters[3, 1] = System.DBNull.Value;
            }

            parameters[4, 0] = "@Date";
            parameters[4, 1] = info.Date;
            parameters[5, 0] = "@Note";
            parameters[5, 1] = info.Note;

            parameters[6, 0] = "@OrderStatusUserID";
            parameters[6, 1] = info.OrderStatusUserID;

            if (info.OrderStatusUserID > 0)
            {
                SqlHelperClass.ExecuteQuery("UPDATE COM_OrderStatusUser SET  [OrderID] = @OrderID, [FromStatusID] = @FromStatusID, [ToStatusID] = @ToStatusID, [ChangedByUserID] = @ChangedByUserID, [Date] = @Date, [Note] = @Note WHERE [OrderStatusUserID] = @OrderStatusUserID", parameters, QueryTypeEnum.SQLQuery);
            }
            else
            {
                // SCOPE_IDENTITY() returns the identity created by this INSERT, aliased to the
                // key's column name so it can be read back by that name.
                DataSet ds = SqlHelperClass.ExecuteQuery("INSERT INTO COM_OrderStatusUser ( [OrderID], [FromStatusID], [ToStatusID], [ChangedByUserID], [Date], [Note] ) VALUES (  @OrderID, @FromStatusID, @ToStatusID, @ChangedByUserID, @Date, @Note); SELECT SCOPE_IDENTITY() AS [OrderStatusUserID]", parameters, QueryTypeEnum.SQLQuery);
                // Update ID in original object
                if (!DataHelper.DataSourceIsEmpty(ds))
                {
                    // The new identity is stored on the caller's object, so saving that object
                    // again takes the UPDATE path.
                    int id = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["OrderStatusUserID"], 0);
                    info.OrderStatusUserID = id;
                }
            }
        }

        public void DeleteOrderStatusUserInfo(object orderStatusUser)
        {
            OrderStatusUserInfoProvider.DeleteOrderStatusUserInfo((OrderStatusUserInfo)orderStatusUser);
        }

        /// <summary>
        /// Removes only the single status-change row with this ID.
        /// </summary>
        public void DeleteOrderStatusUserInfo(int orderStatusUserId)
        {
            String query = "DELETE FROM COM_OrderStatusUser WHERE OrderStatusUserID = " + orderStatusUserId.ToString();
            SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);
        }

        public DataSet GetOrderStatusList(int orderId)
        {
            // Returns the status history for the given order as OrderStatusUserInfoProvider builds
            // it.
            return OrderStatusUserInfoProvider.GetOrderStatusList(orderId);
        }

        #endregion
    }
}
