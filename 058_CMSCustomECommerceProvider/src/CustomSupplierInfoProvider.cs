/*
 * Forwards ISupplierInfoProvider calls to the static SupplierInfoProvider, casting saved suppliers
 * to CMS.Ecommerce.SupplierInfo.
 */
using System.Data;

using CMS.IECommerce;
using CMS.CMSEcommerce;

namespace CMS.CustomECommerceProvider
{
    public class CustomSupplierInfoProvider : ISupplierInfoProvider
    {
        public object GetSupplierInfo(int supplierId)
        {
            return SupplierInfoProvider.GetSupplierInfo(supplierId);
        }

        /// <summary>
        /// Lookup is by supplier name rather than id.
        /// </summary>
        public object GetSupplierInfo(string supplierName)
        {
            return SupplierInfoProvider.GetSupplierInfo(supplierName);
        }

        public void SetSupplierInfo(object supplier)
        {
            SupplierInfoProvider.SetSupplierInfo((CMS.Ecommerce.SupplierInfo)supplier);
        }

        public void DeleteSupplierInfo(int supplierId)
        {
            SupplierInfoProvider.DeleteSupplierInfo(supplierId);
        }

        /// <summary>
        /// Takes a status filter typed object that must hold a CMS.Ecommerce.StatusEnum, or the
        /// cast throws InvalidCastException. The result is the DataSet from SupplierInfoProvider.
        /// </summary>
        public DataSet GetAllSuppliers(object status)
        {
            return SupplierInfoProvider.GetAllSuppliers((CMS.Ecommerce.StatusEnum)status);
        }

        public bool CheckDependencies(int supplierId)
        {
            return SupplierInfoProvider.CheckDependencies(supplierId);
        }
    }
}
