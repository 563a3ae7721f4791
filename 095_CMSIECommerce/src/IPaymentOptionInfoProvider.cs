using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// PaymentOption provider: the members that its implementers (CustomPaymentOptionInfoProvider and SamplePaymentOptionInfoProvider) all have.
    /// </summary>
    public interface IPaymentOptionInfoProvider
    {
        /// <summary>
        /// Returns the PaymentOptionInfo structure for specified payment.
        /// </summary>
        object GetPaymentOptionInfo(int paymentOptionId);

        /// <summary>
        /// Returns the PaymentOptionInfo structure for specified payment.
        /// </summary>
        object GetPaymentOptionInfo(string paymentOptionName, string siteName);

        /// <summary>
        /// Sets (updates or inserts) specified paymentOption.
        /// </summary>
        void SetPaymentOptionInfo(object paymentOption);

        /// <summary>
        /// Deletes specified paymentOption.
        /// </summary>
        void DeletePaymentOptionInfo(int paymentOptionId);

        /// <summary>
        /// Gets the all paymentOptions.
        /// </summary>
        DataSet GetPaymentOptions();

        /// <summary>
        /// Get a Dataset of PaymentOptions according to condition specified in where, orderby
        /// </summary>
        DataSet GetPaymentOptions(string where, string orderBy);

        /// <summary>
        /// Returns the dataset of all paymentoptions for specified siteId.
        /// </summary>
        DataSet GetAllPaymentsForSite(int siteId, object status);

        /// <summary>
        /// Returns true if object has dependencies and cannot be deleted. Use this method before object deleting to check, if there are any dependencies
        /// </summary>
        bool CheckDependencies(int paymentOptionId);

        /// <summary>
        /// Returns URL of bank's payment gateway
        /// </summary>
        string GetPaymentURL(object cartObj);

        /// <summary>
        /// Add a paymentType to paymentOption
        /// </summary>
        void AddPaymentToShipping(int paymentId, int shippingId);

        /// <summary>
        /// Removes the PaymentType from paymentOption
        /// </summary>
        void RemovePaymentFromShipping(int paymentId, int shippingId);

        /// <summary>
        /// Returns a DataSet with the Payment matching the supplied shipping ID
        /// </summary>
        DataSet GetShippingPaymentList(int shippingID);

        /// <summary>
        /// Gets the payments associated with the supplied shipping option
        /// </summary>
        DataSet GetShippingPayments(int shippingOptionId, bool enabled, bool disabled);
    }
}
