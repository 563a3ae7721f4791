/*
 * Implements IOrderInfoProvider over the static OrderInfoProvider. Most members forward directly,
 * casting object arguments to CMS.Ecommerce.OrderInfo, CurrencyInfo or ShoppingCartInfo as the
 * underlying call needs. The string-returning helpers produce text pieces for an order: invoice,
 * address, payment option, date, product list, totals and tax recapitulation. The two Send methods
 * notify the customer and the administrator from a shopping cart. Two members read CustomerInfo
 * properties directly instead of delegating.
 */
using System.Data;

using CMS.IECommerce;
using CMS.CMSEcommerce;

namespace CMS.CustomECommerceProvider
{
    public class CustomOrderInfoProvider : IOrderInfoProvider
    {
        public object GetOrderInfo(int orderId)
        {
            return OrderInfoProvider.GetOrderInfo(orderId);
        }

        public void SetOrderInfo(object order)
        {
            OrderInfoProvider.SetOrderInfo((CMS.Ecommerce.OrderInfo)order);
        }

        public void DeleteOrderInfo(int orderId)
        {
            OrderInfoProvider.DeleteOrderInfo(orderId);
        }



        /// <summary>
        /// Builds the invoice through OrderInfoProvider.GetInvoice from the order id and site id.
        /// </summary>
        public string GetInvoice(int orderId, int siteId, int countryId)
        {
            return OrderInfoProvider.GetInvoice(orderId, siteId);
        }

        public string GetAddress(int addressId)
        {
            return OrderInfoProvider.GetAddress(addressId);
        }

        public string GetPaymentOption(int paymentId)
        {
            return OrderInfoProvider.GetPaymentOption(paymentId);
        }

        public string GetInvoiceNumber(object order)
        {
            return OrderInfoProvider.GetInvoiceNumber((CMS.Ecommerce.OrderInfo)order);
        }

        public string GetOrderDate(object order)
        {
            return OrderInfoProvider.GetOrderDate((CMS.Ecommerce.OrderInfo)order);
        }

        /// <summary>
        /// The DataTable is handed over as it is, together with the currency cast to
        /// CMS.Ecommerce.CurrencyInfo; renderDiscount is passed through unchanged.
        /// </summary>
        public string GetProductList(DataTable dt, object currency, bool renderDiscount)
        {
            return OrderInfoProvider.GetProductList(dt, 
                (CMS.Ecommerce.CurrencyInfo)currency, renderDiscount);
        }
        
        public string GetTotalPrice(double value, object currency)
        {
            return OrderInfoProvider.GetTotalPrice(value, (CMS.Ecommerce.CurrencyInfo)currency);
        }

        public string GetTotalShipping(double value, object currency)
        {
            return OrderInfoProvider.GetTotalShipping(value, (CMS.Ecommerce.CurrencyInfo)currency);
        }

        /// <summary>
        /// Reads CustomerTaxRegistrationID straight off the cast CustomerInfo rather than going
        /// through OrderInfoProvider; an object of another type throws InvalidCastException.
        /// </summary>
        public string GetTaxRegistrationID(object customerObj) {
            return ((CMS.Ecommerce.CustomerInfo)customerObj).CustomerTaxRegistrationID;
        }

        /// <summary>
        /// Same direct property read as GetTaxRegistrationID, here for CustomerOrganizationID.
        /// </summary>
        public string GetOrganizationID(object customerObj) {
            return ((CMS.Ecommerce.CustomerInfo)customerObj).CustomerOrganizationID;
        }


        public string GetTaxRecapitulation(DataTable dt, object currency)
        {
            return OrderInfoProvider.GetTaxRecapitulation(dt,
                (CMS.Ecommerce.CurrencyInfo)currency);
        }

        public DataSet GetOrders()
        {
            return OrderInfoProvider.GetOrders();
        }

        public DataSet GetOrders(string where, string orderBy)
        {
            return OrderInfoProvider.GetOrders(where ,orderBy);
        }

        /// <summary>
        /// Goes through this class's own two-argument overload with null where and orderBy, so a
        /// change there also affects this call. GetOrders above calls OrderInfoProvider directly
        /// instead.
        /// </summary>
        public DataSet GetOrderList()
        {
            return GetOrderList(null, null);
        }

        public DataSet GetOrderList(string where, string orderBy)
        {
            return OrderInfoProvider.GetOrderList(where, orderBy);
        }

        public void SendOrderNotificationToCustomer(object cartObj)
        {
            OrderInfoProvider.SendOrderNotificationToCustomer((CMS.Ecommerce.ShoppingCartInfo)cartObj);
        }

        public void SendOrderNotificationToAdministrator(object cartObj)
        {
            OrderInfoProvider.SendOrderNotificationToAdministrator((CMS.Ecommerce.ShoppingCartInfo)cartObj);
        }
    }
}
