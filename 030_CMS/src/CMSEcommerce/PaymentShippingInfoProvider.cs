using CMS.DataEngine;
using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Bindings of payment options to shipping options (COM_PaymentShipping).
    /// </summary>
    public static class PaymentShippingInfoProvider
    {
        /// <summary>
        /// Allows the payment option for the shipping option (once).
        /// </summary>
        /// <param name="paymentId">Payment option ID</param>
        /// <param name="shippingId">Shipping option ID</param>
        public static void AddPaymentToShipping(int paymentId, int shippingId)
        {
            SqlHelperClass.ExecuteQuery("INSERT INTO COM_PaymentShipping (PaymentOptionID, ShippingOptionID) SELECT @PaymentOptionID, @ShippingOptionID WHERE NOT EXISTS (SELECT 1 FROM COM_PaymentShipping WHERE PaymentOptionID = @PaymentOptionID AND ShippingOptionID = @ShippingOptionID)", Parameters(paymentId, shippingId), QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Removes the payment option from the shipping option.
        /// </summary>
        /// <param name="paymentId">Payment option ID</param>
        /// <param name="shippingId">Shipping option ID</param>
        public static void RemovePaymentFromShipping(int paymentId, int shippingId)
        {
            SqlHelperClass.ExecuteQuery("DELETE FROM COM_PaymentShipping WHERE PaymentOptionID = @PaymentOptionID AND ShippingOptionID = @ShippingOptionID", Parameters(paymentId, shippingId), QueryTypeEnum.SQLQuery);
        }


        private static object[,] Parameters(int paymentId, int shippingId)
        {
            return new object[,] { { "@PaymentOptionID", paymentId, null }, { "@ShippingOptionID", shippingId, null } };
        }
    }
}
