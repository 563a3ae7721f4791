using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// CreditEvent provider: the members of SampleCreditEventInfoProvider.
    /// </summary>
    public interface ICreditEventInfoProvider
    {
        /// <summary>
        /// Gets all the credit events.
        /// </summary>
        object GetAllCreditEvents(string where, string orderBy);

        /// <summary>
        /// Gets all the credit events. Return number of returned columns and select only required columns.
        /// </summary>
        DataSet GetAllCreditEvents(string where, string orderBy, int topN, string columns);

        /// <summary>
        /// Returns credit event with specified ID.
        /// </summary>
        object GetCreditEventInfo(int creditEventId);

        /// <summary>
        /// Updates or inserts credit event to database.
        /// </summary>
        void SetCreditEventInfo(object creditEvent);

        /// <summary>
        /// Deletes given credit event.
        /// </summary>
        void DeleteCreditEventInfo(object creditEvent);

        /// <summary>
        /// Deletes credit event with given ID
        /// </summary>
        void DeleteCreditEventInfo(int creditEventId);

        /// <summary>
        /// Gets total credit of the current customer.
        /// </summary>
        double GetCustomerTotalCredit(int customerId, string where);

        /// <summary>
        /// Gets total credit of the current customer.
        /// </summary>
        double GetCustomerTotalCredit(int customerId);

        /// <summary>
        /// Gets all the credit events for given customer.
        /// </summary>
        DataSet GetCustomerCreditEvents(int customerId, string where);

        /// <summary>
        /// Gets all the credit events for given customer.
        /// </summary>
        DataSet GetCustomerCreditEvents(int customerId);

        /// <summary>
        /// Gets name of the given credit event.
        /// </summary>
        string GetCreditEventName(object orderObj);

        /// <summary>
        /// Gets description of the given credit event.
        /// </summary>
        string GetCreditEventDescription(object orderObj);

        /// <summary>
        /// Deletes all the credit events for given customer.
        /// </summary>
        void DeleteCustomerCreditEvents(int customerId);
    }
}
