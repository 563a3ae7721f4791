/*
 * Exposes the static CustomerInfoProvider through ICustomerInfoProvider by forwarding every call.
 * Lookups by id, user id or Guid return the customer as a plain object, and SetCustomerInfo casts
 * its argument back to CMS.Ecommerce.CustomerInfo before saving.
 */
using System;
using System.Data;

using CMS.IECommerce;
using CMS.CMSEcommerce;

namespace CMS.CustomECommerceProvider
{
    public class CustomCustomerInfoProvider : ICustomerInfoProvider
    {
        public object GetCustomerInfo(int customerId)
        {
            return CustomerInfoProvider.GetCustomerInfo(customerId);
        }

        /// <summary>
        /// Looks the customer up by the id of the linked user rather than by the customer's own id.
        /// </summary>
        public object GetCustomerInfoByUserId(int userId)
        {
            return CustomerInfoProvider.GetCustomerInfoByUserId(userId);
        }

        public object GetCustomerInfo(Guid customerGuid)
        {
            return CustomerInfoProvider.GetCustomerInfo(customerGuid);
        }

        public void SetCustomerInfo(object customer)
        {
            CustomerInfoProvider.SetCustomerInfo((CMS.Ecommerce.CustomerInfo)customer);
        }

        public void DeleteCustomerInfo(int customerId)
        {
            CustomerInfoProvider.DeleteCustomerInfo(customerId);
        }

        public bool CheckDependencies(int customerId)
        {
            return CustomerInfoProvider.CheckDependencies(customerId);
        }

        public DataSet GetCustomers()
        {
            return CustomerInfoProvider.GetCustomers();
        }

        /// <summary>
        /// The where and orderBy strings go to CustomerInfoProvider as given; this class adds no
        /// filtering or sorting of its own.
        /// </summary>
        public DataSet GetCustomers(string where, string orderBy)
        {
            return CustomerInfoProvider.GetCustomers(where, orderBy);
        }

        public DataSet GetCustomersList()
        {
            return CustomerInfoProvider.GetCustomersList();
        }

        public DataSet GetCustomersList(string where, string orderBy)
        {
            return CustomerInfoProvider.GetCustomersList(where, orderBy);
        }
    }
}
