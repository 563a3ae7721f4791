/*
 * Declares the operations a supplier provider offers, with suppliers passed and returned as
 * untyped objects and supplier lists returned as DataSets.
 */
using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// Supplier provider: the members of CustomSupplierInfoProvider.
    /// </summary>
    public interface ISupplierInfoProvider
    {
        object GetSupplierInfo(int supplierId);

        object GetSupplierInfo(string supplierName);

        void SetSupplierInfo(object supplier);

        void DeleteSupplierInfo(int supplierId);

        /// <summary>
        /// The status filter is untyped, so the values it accepts are set by the implementing
        /// provider.
        /// </summary>
        DataSet GetAllSuppliers(object status);

        bool CheckDependencies(int supplierId);
    }
}
