using System;
using System.Data;

using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.Ecommerce;
using CMS.CMSEcommerce;
using CMS.IECommerce;

namespace CMS.CustomEcommerceProvider
{
    /// <summary>
    /// Class providing CreditEventInfo management.
    /// </summary>
    public class SampleCreditEventInfoProvider : ICreditEventInfoProvider
    {
        #region "Methods"

        /// <summary>
        /// Gets all the credit events.
        /// </summary>
        public object GetAllCreditEvents(String where, String orderBy)
        {
            // Every member hands the work to the built-in CreditEventInfoProvider and adds no
            // logic of its own. This overload is declared as object, even though the four-argument
            // overload returns a DataSet.
            return CreditEventInfoProvider.GetAllCreditEvents(where, orderBy);
        }


        /// <summary>
        /// Gets all the credit events. Return number of returned columns and select only required columns.
        /// </summary>
        public DataSet GetAllCreditEvents(String where, String orderBy, Int32 topN, String columns)
        {
            return CreditEventInfoProvider.GetAllCreditEvents(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns credit event with specified ID.
        /// </summary>
        /// <param name="creditEventId">Credit event id</param>
        public object GetCreditEventInfo(int creditEventId)
        {
            return CreditEventInfoProvider.GetCreditEventInfo(creditEventId);
        }


        /// <summary>
        /// Updates or inserts credit event to database.
        /// </summary>
        /// <param name="creditEvent">Credit event object</param>
        public void SetCreditEventInfo(object creditEvent)
        {
            // Arguments passed as object must be CreditEventInfo, or OrderInfo for the name and
            // description methods, or the cast throws.
            CreditEventInfoProvider.SetCreditEventInfo((CreditEventInfo)creditEvent);
        }


        /// <summary>
        /// Deletes given credit event.
        /// </summary>
        /// <param name="creditEvent">Credit event object</param>
        public void DeleteCreditEventInfo(object creditEvent)
        {
            CreditEventInfoProvider.DeleteCreditEventInfo((CreditEventInfo)creditEvent);
        }


        /// <summary>
        /// Deletes credit event with given ID
        /// </summary>
        /// <param name="creditEventId">Credit event ID</param>
        public void DeleteCreditEventInfo(int creditEventId)
        {
            CreditEventInfoProvider.DeleteCreditEventInfo(creditEventId);
        }


        /// <summary>
        /// Gets total credit of the current customer.
        /// </summary>
        /// <param name="customerId">Customer id</param>
        /// <param name="where">Where condition</param>
        public double GetCustomerTotalCredit(int customerId, string where)
        {
            // The where string is passed through to the built-in provider as it is. The overload
            // without it uses the built-in default.
            return CreditEventInfoProvider.GetCustomerTotalCredit(customerId, where);
        }


        /// <summary>
        /// Gets total credit of the current customer.
        /// </summary>
        /// <param name="customerId">Customer id</param>
        public double GetCustomerTotalCredit(int customerId)
        {
            return CreditEventInfoProvider.GetCustomerTotalCredit(customerId);
        }


        /// <summary>
        /// Gets all the credit events for given customer.
        /// </summary>
        /// <param name="customerId">Customer id</param>
        /// <param name="where">Where condition</param>
        public DataSet GetCustomerCreditEvents(int customerId, string where)
        {
            return CreditEventInfoProvider.GetCustomerCreditEvents(customerId, where);
        }


        /// <summary>
        /// Gets all the credit events for given customer.
        /// </summary>
        /// <param name="customerId">Customer id</param>
        public DataSet GetCustomerCreditEvents(int customerId)
        {
            return CreditEventInfoProvider.GetCustomerCreditEvents(customerId);
        }


        /// <summary>
        /// Gets name of the given credit event.
        /// </summary>
        /// <param name="orderObj">Order object</param>
        public string GetCreditEventName(object orderObj)
        {
            // The credit event name and description are derived from an order, not from a credit
            // event.
            return CreditEventInfoProvider.GetCreditEventName((OrderInfo)orderObj);
        }


        /// <summary>
        /// Gets description of the given credit event.
        /// </summary>
        /// <param name="orderObj">Order object</param>
        public string GetCreditEventDescription(object orderObj)
        {
            return CreditEventInfoProvider.GetCreditEventDescription((OrderInfo)orderObj);
        }


        /// <summary>
        /// Deletes all the credit events for given customer.
        /// </summary>
        /// <param name="customerId">CUstomer ID</param>
        public void DeleteCustomerCreditEvents(int customerId)
        {
            // This removes every credit event of the customer, so the customer's total credit
            // comes from no events afterwards.
            CreditEventInfoProvider.DeleteCustomerCreditEvents(customerId);
        }


        #endregion
    }
}
