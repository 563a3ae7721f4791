using CMS.DataEngine;
using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Tax classes of the products (table COM_SKUTaxClasses).
    /// </summary>
    public static class SKUTaxClassInfoProvider
    {
        /// <summary>
        /// Binds the tax class to the product (once).
        /// </summary>
        public static void AddTaxClassToSKU(int taxClassId, int skuId)
        {
            SqlHelperClass.ExecuteQuery("INSERT INTO COM_SKUTaxClasses (TaxClassID, SKUID) SELECT @TaxClassID, @SKUID WHERE NOT EXISTS (SELECT 1 FROM COM_SKUTaxClasses WHERE TaxClassID = @TaxClassID AND SKUID = @SKUID)", Parameters(taxClassId, skuId), QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Removes the binding of the tax class to the product.
        /// </summary>
        public static void RemoveTaxClassFromSKU(int taxClassId, int skuId)
        {
            SqlHelperClass.ExecuteQuery("DELETE FROM COM_SKUTaxClasses WHERE TaxClassID = @TaxClassID AND SKUID = @SKUID", Parameters(taxClassId, skuId), QueryTypeEnum.SQLQuery);
        }


        private static object[,] Parameters(int first, int second)
        {
            return new object[,] { { "@TaxClassID", first, null }, { "@SKUID", second, null } };
        }
    }
}
