using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// Order provider: the members that its implementers (CustomOrderInfoProvider and SampleOrderInfoProvider) all have.
    /// </summary>
    public interface IOrderInfoProvider
    {
        /// <summary>
        /// Returns order with specified ID.
        /// </summary>
        object GetOrderInfo(int orderId);

        /// <summary>
        /// Updates or inserts order
        /// </summary>
        void SetOrderInfo(object order);

        /// <summary>
        /// Deletes order.
        /// </summary>
        void DeleteOrderInfo(int orderId);

        /// <summary>
        /// Gets address details (in HTML format) for the specified ID.
        /// </summary>
        string GetAddress(int addressId);

        /// <summary>
        /// Gets payment name.
        /// </summary>
        string GetPaymentOption(int paymentId);

        /// <summary>
        /// Gets the invoice number.
        /// </summary>
        string GetInvoiceNumber(object order);

        /// <summary>
        /// Gets the order date.
        /// </summary>
        string GetOrderDate(object order);

        /// <summary>
        /// Gets the product list (in the HTML table format).
        /// </summary>
        string GetProductList(DataTable dt, object currency, bool renderDiscount);

        /// <summary>
        /// Gets the order total price (formatted price as string).
        /// </summary>
        string GetTotalPrice(double value, object currency);

        /// <summary>
        /// Gets the total shipping price (formatted price as string).
        /// </summary>
        string GetTotalShipping(double value, object currency);

        /// <summary>
        /// Gets the tax registration ID (VAT number) according to the customer object
        /// </summary>
        string GetTaxRegistrationID(object CustomerObj);

        /// <summary>
        /// Gets the organization ID according to the customer object
        /// </summary>
        string GetOrganizationID(object CustomerObj);

        /// <summary>
        /// Gets the tax recapitulation (summary of order taxes).
        /// </summary>
        string GetTaxRecapitulation(DataTable dt, object currency);

        /// <summary>
        /// Gets the data set with order objects.
        /// </summary>
        DataSet GetOrders();

        /// <summary>
        /// Gets the data set with order objects.
        /// </summary>
        DataSet GetOrders(string where, string orderBy);

        /// <summary>
        /// Returns the list of orders with some additional info (customer, order status)
        /// </summary>
        DataSet GetOrderList();

        /// <summary>
        /// Returns the list of orders with some additional info (customer, order status)
        /// </summary>
        DataSet GetOrderList(string where, string orderBy);

        /// <summary>
        /// Sends the customer notification email, when order is placed.
        /// </summary>
        void SendOrderNotificationToCustomer(object cartObj);

        /// <summary>
        /// Sends the administrator notification email, when order is placed.
        /// </summary>
        void SendOrderNotificationToAdministrator(object cartObj);
    }
}
