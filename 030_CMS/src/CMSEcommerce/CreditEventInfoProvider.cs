using System;
using System.Data;

using CMS.DataEngine;
using CMS.Ecommerce;
using CMS.GlobalHelper;
using CMS.SettingsProvider;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Provides the credit events of customers (COM_CustomerCreditHistory).
    /// </summary>
    public static class CreditEventInfoProvider
    {
        /// <summary>
        /// Gets all the credit events.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by expression</param>
        public static DataSet GetAllCreditEvents(string where, string orderBy)
        {
            return GetAllCreditEvents(where, orderBy, 0, null);
        }


        /// <summary>
        /// Gets the credit events: the top N rows (0 for all) with the columns (null for all).
        /// </summary>
        public static DataSet GetAllCreditEvents(string where, string orderBy, int topN, string columns)
        {
            return ConnectionHelper.GetConnection().ExecuteQuery("ecommerce.customercredithistory.selectall", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns the credit event with the ID, null when there is none.
        /// </summary>
        /// <param name="creditEventId">Credit event ID</param>
        public static CreditEventInfo GetCreditEventInfo(int creditEventId)
        {
            DataSet ds = GetAllCreditEvents("EventID = " + creditEventId, null);
            return DataHelper.DataSourceIsEmpty(ds) ? null : new CreditEventInfo(ds.Tables[0].Rows[0]);
        }


        /// <summary>
        /// Updates or inserts the credit event.
        /// </summary>
        /// <param name="creditEvent">Credit event</param>
        public static void SetCreditEventInfo(CreditEventInfo creditEvent)
        {
            if (creditEvent == null)
            {
                throw new Exception("[CreditEventInfoProvider.SetCreditEventInfo]: No CreditEventInfo object set.");
            }

            if (creditEvent.EventID > 0)
            {
                creditEvent.Update();
            }
            else
            {
                creditEvent.Insert();
            }
        }


        /// <summary>
        /// Deletes the credit event.
        /// </summary>
        /// <param name="creditEvent">Credit event</param>
        public static void DeleteCreditEventInfo(CreditEventInfo creditEvent)
        {
            if (creditEvent != null)
            {
                creditEvent.Delete();
            }
        }


        /// <summary>
        /// Deletes the credit event with the ID.
        /// </summary>
        /// <param name="creditEventId">Credit event ID</param>
        public static void DeleteCreditEventInfo(int creditEventId)
        {
            DeleteCreditEventInfo(GetCreditEventInfo(creditEventId));
        }


        /// <summary>
        /// Gets the credit events of the customer that match the where condition, newest first.
        /// </summary>
        /// <param name="customerId">Customer ID</param>
        /// <param name="where">Where condition</param>
        public static DataSet GetCustomerCreditEvents(int customerId, string where)
        {
            return GetAllCreditEvents(SqlHelperClass.AddWhereCondition("EventCustomerID = " + customerId, where), "EventDate DESC");
        }


        /// <summary>
        /// Gets the credit events of the customer, newest first.
        /// </summary>
        /// <param name="customerId">Customer ID</param>
        public static DataSet GetCustomerCreditEvents(int customerId)
        {
            return GetCustomerCreditEvents(customerId, null);
        }


        /// <summary>
        /// Total credit of the customer: the sum of the credit changes of its events that match the where condition.
        /// </summary>
        /// <param name="customerId">Customer ID</param>
        /// <param name="where">Where condition</param>
        public static double GetCustomerTotalCredit(int customerId, string where)
        {
            double total = 0;
            DataSet ds = GetCustomerCreditEvents(customerId, where);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    total += ValidationHelper.GetDouble(row["EventCreditChange"], 0);
                }
            }
            return total;
        }


        /// <summary>
        /// Total credit of the customer: the sum of the credit changes of all its events.
        /// </summary>
        /// <param name="customerId">Customer ID</param>
        public static double GetCustomerTotalCredit(int customerId)
        {
            return GetCustomerTotalCredit(customerId, null);
        }


        /// <summary>
        /// Deletes all the credit events of the customer.
        /// </summary>
        /// <param name="customerId">Customer ID</param>
        public static void DeleteCustomerCreditEvents(int customerId)
        {
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@CustomerID";
            parameters[0, 1] = customerId;
            SqlHelperClass.ExecuteQuery("DELETE FROM COM_CustomerCreditHistory WHERE EventCustomerID = @CustomerID", parameters, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Name of the credit event of the order: "Order" with its invoice number.
        /// </summary>
        /// <param name="order">Order</param>
        public static string GetCreditEventName(OrderInfo order)
        {
            return String.Format(ResHelper.GetString("CreditEvent.OrderName"), order.OrderInvoiceNumber);
        }


        /// <summary>
        /// Description of the credit event of the order: its invoice number and date.
        /// </summary>
        /// <param name="order">Order</param>
        public static string GetCreditEventDescription(OrderInfo order)
        {
            return String.Format(ResHelper.GetString("CreditEvent.OrderDescription"), order.OrderInvoiceNumber, order.OrderDate);
        }
    }
}
