using System;
using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// Customer provider: the members that its implementers (CustomCustomerInfoProvider and SampleCustomerInfoProvider) all have.
    /// </summary>
    public interface ICustomerInfoProvider
    {
        object GetCustomerInfo(int CustomerId);

        /// <summary>
        /// Returns CustomerInfo structure for specified customer.
        /// </summary>
        object GetCustomerInfoByUserId(int userId);

        /// <summary>
        /// A Guid overload sits beside the int one, so the type of the argument picks the lookup.
        /// </summary>
        object GetCustomerInfo(Guid CustomerGuid);

        /// <summary>
        /// A CustomerID above zero updates the existing row; zero or less inserts a new row and
        /// copies the generated ID back into the object.
        /// </summary>
        void SetCustomerInfo(object Customer);

        void DeleteCustomerInfo(int CustomerId);

        /// <summary>
        /// The result comes straight from CustomerInfoProvider.CheckDependencies.
        /// </summary>
        bool CheckDependencies(int CustomerId);

        /// <summary>
        /// Returns dataset with all Customers.
        /// </summary>
        DataSet GetCustomers();

        /// <summary>
        /// Returns dataset with filtered Customers.
        /// </summary>
        DataSet GetCustomers(string where, string orderBy);

        /// <summary>
        /// Returns dataset with all Customers. Joined with Country and State tables.
        /// </summary>
        DataSet GetCustomersList();

        /// <summary>
        /// Returns dataset with filtered Customers. Joined with Country and State tables.
        /// </summary>
        DataSet GetCustomersList(string where, string orderBy);
    }
}
