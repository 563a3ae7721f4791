using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// Address provider: the members that its implementers (CustomAddressInfoProvider and SampleAddressInfoProvider) all have.
    /// </summary>
    public interface IAddressInfoProvider
    {
        /// <summary>
        /// Returns Address info data
        /// </summary>
        object GetAddressInfo(int addressId);

        object GetAddressInfo(string addressName);

        /// <summary>
        /// Updates record in database
        /// </summary>
        void SetAddressInfo(object address);

        /// <summary>
        /// Deletes object using appropriate provider.
        /// </summary>
        void DeleteAddressInfo(int addressId);

        /// <summary>
        /// Returns address of specified customer
        /// </summary>
        DataSet GetAddressesForCustomer(int CustomerId, bool showBilling, bool showShipping, bool onlyEnabled);

        /// <summary>
        /// Returns address name which consists of:
        /// personalname, line1, line2, city
        /// </summary>
        string GetAddressName(object addressInfoObj);
    }
}
