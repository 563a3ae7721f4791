/*
 * Adapts the static AddressInfoProvider to the IAddressInfoProvider interface, whose signatures
 * pass addresses as object. Each method forwards its arguments unchanged. The methods that take an
 * object first cast it to CMS.Ecommerce.AddressInfo, so callers must pass that type.
 */
using System.Data;

using CMS.IECommerce;
using CMS.CMSEcommerce;

namespace CMS.CustomECommerceProvider
{
    public class CustomAddressInfoProvider : IAddressInfoProvider
    {
        public object GetAddressInfo(int addressId)
        {
            return AddressInfoProvider.GetAddressInfo(addressId);
        }

        public object GetAddressInfo(string addressName)
        {
            return AddressInfoProvider.GetAddressInfo(addressName);
        }

        /// <summary>
        /// The cast throws InvalidCastException if the object is not an AddressInfo, so
        /// AddressInfoProvider is never reached and nothing is saved.
        /// </summary>
        public void SetAddressInfo(object address)
        {
            AddressInfoProvider.SetAddressInfo((CMS.Ecommerce.AddressInfo)address);
        }

        public void DeleteAddressInfo(int addressId)
        {
            AddressInfoProvider.DeleteAddressInfo(addressId);
        }

        public DataSet GetAddressesForCustomer(
            int customerId, 
            bool showBilling, bool showShipping,
            bool onlyEnabled)
        {
            return AddressInfoProvider.GetAddressesForCustomer(customerId, showBilling, showShipping, onlyEnabled);
        }

        public string GetAddressName(object addressInfoObj)
        {
            return AddressInfoProvider.GetAddressName((CMS.Ecommerce.AddressInfo)addressInfoObj);
        }
    }
}
