using System;
using System.Data;

using CMS.Ecommerce;
using CMS.CMSEcommerce;
using CMS.IECommerce;

namespace CMS.CustomECommerceProvider
{
	/// <summary>
	/// Provides methods for working with PaymentOption.
	/// </summary>
	public class CustomPaymentOptionInfoProvider : IPaymentOptionInfoProvider
	{
		#region "IPaymentOptionInfoProvider Members"

        /// <summary>
        /// Returns the PaymentOptionInfo structure for specified payment.
        /// </summary>
        /// <param name="paymentOptionId">PaymentOption ID</param>
        public object GetPaymentOptionInfo(int paymentOptionId)
        {
            // Each member of this class hands its arguments to PaymentOptionInfoProvider
            // unchanged.
            return PaymentOptionInfoProvider.GetPaymentOptionInfo(paymentOptionId);
        }


        /// <summary>
        /// Returns the PaymentOptionInfo structure for specified payment.
        /// </summary>
        /// <param name="paymentOptionName">Name of the payment</param>
        /// <param name="siteName">Sitename</param>
        public object GetPaymentOptionInfo(string paymentOptionName, string siteName)
        {
            // Lookup by name also needs the site name, since the same payment name can be looked
            // up per site.
            return PaymentOptionInfoProvider.GetPaymentOptionInfo(paymentOptionName, siteName);
        }
        

        /// <summary>
        /// Sets (updates or inserts) specified paymentOption.
        /// </summary>
        /// <param name="paymentOption">PaymentOption to set</param>
        public void SetPaymentOptionInfo(object paymentOption)
        {
            // The object argument must be a PaymentOptionInfo or null; any other type throws
            // InvalidCastException here.
            PaymentOptionInfoProvider.SetPaymentOptionInfo((PaymentOptionInfo)paymentOption);
        }


        /// <summary>
        /// Deletes specified paymentOption.
        /// </summary>
        /// <param name="paymentOptionId">PaymentOption id</param>
        public void DeletePaymentOptionInfo(int paymentOptionId)
        {
            // Deletion does not check dependencies itself; call CheckDependencies beforehand.
            PaymentOptionInfoProvider.DeletePaymentOptionInfo(paymentOptionId);
        }


        /// <summary>
        /// Gets the all paymentOptions.
        /// </summary>
        /// <returns>Dset of paymentOptions</returns>
        public DataSet GetPaymentOptions()
        {
            return PaymentOptionInfoProvider.GetPaymentOptions();
        }


        /// <summary>
        /// Get a Dataset of PaymentOptions according to condition specified in where, orderby
        /// </summary>
        public DataSet GetPaymentOptions(string where, string orderBy)
        {
            // The where and orderBy strings are passed on as given, so the caller must quote any
            // values built into them.
            return PaymentOptionInfoProvider.GetPaymentOptions(where, orderBy);
        }
        

        /// <summary>
        /// Returns the dataset of all paymentoptions for specified siteId.
        /// </summary>
        /// <param name="siteId">Site Ident</param>
        /// <param name="status">Status of the payment options</param>
        public DataSet GetAllPaymentsForSite(int siteId, object status)
        {
            // Status must be a boxed StatusEnum; a boxed int does not unbox to it and throws.
            return PaymentOptionInfoProvider.GetAllPaymentsForSite(siteId, (StatusEnum)status);
        }


        /// <summary>
        /// Returns true if object has dependencies and cannot be deleted. Use this method before object deleting to check, if there are any dependencies
        /// </summary>
        /// <param name="paymentOptionId">Object ID</param>
        public bool CheckDependencies(int paymentOptionId)
        {
            return PaymentOptionInfoProvider.CheckDependencies(paymentOptionId);
        }

        /// <summary>
        /// Returns URL of bank's payment gateway
        /// </summary>
        /// <param name="cartObj">Cart</param>
        public string GetPaymentURL(object cartObj)
        {
            // The cart must be a ShoppingCartInfo; the cast fails for any other type before the
            // gateway URL is built.
            return PaymentOptionInfoProvider.GetPaymentURL((ShoppingCartInfo)cartObj);
        }
        
        /// <summary>
        /// Add a paymentType to paymentOption
        /// </summary>
        /// <param name="paymentId">Id of the payment</param>
        /// <param name="shippingId">Id of the Option</param>
        public void AddPaymentToShipping(int paymentId, int shippingId)
        {
            // Despite the summary, this links a payment option to a shipping option by their two
            // IDs.
            PaymentOptionInfoProvider.AddPaymentToShipping(paymentId, shippingId);
        }


        /// <summary>
        /// Removes the PaymentType from paymentOption
        /// </summary>
        /// <param name="paymentId">Id of the payment</param>
        /// <param name="shippingId">Id of the option</param>
        public void RemovePaymentFromShipping(int paymentId, int shippingId)
        {
            PaymentOptionInfoProvider.RemovePaymentFromShipping(paymentId, shippingId);
        }


        /// <summary>
        /// Returns a DataSet with the Payment matching the supplied shipping ID
        /// </summary>
        /// <param name="shippingID">The ID of the shipping option to get the payments for</param>
        public DataSet GetShippingPaymentList(int shippingID)
        {
            return PaymentOptionInfoProvider.GetShippingPaymentList(shippingID);
        }


        /// <summary>
        /// Gets the payments associated with the supplied shipping option
        /// </summary>
        /// <param name="shippingOptionId">The Id of the shippingoption to be queried on</param>
        /// <param name="enabled">Show enabled payments</param>
        /// <param name="disabled">Show disabled payments</param>
        public DataSet GetShippingPayments(int shippingOptionId, bool enabled, bool disabled)
        {
            // The two flags choose which payments come back, enabled ones, disabled ones or both.
            return PaymentOptionInfoProvider.GetShippingPayments(shippingOptionId, enabled, disabled);
        }


		#endregion
	}
}
