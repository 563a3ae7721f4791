using CMS.DataEngine;
using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Option categories of the products (table COM_SKUOptionCategory).
    /// </summary>
    public static class SKUOptionCategoryInfoProvider
    {
        /// <summary>
        /// Binds the option category to the product (once).
        /// </summary>
        public static void AddOptionCategoryToSKU(int categoryId, int skuId)
        {
            SqlHelperClass.ExecuteQuery("INSERT INTO COM_SKUOptionCategory (CategoryID, SKUID) SELECT @CategoryID, @SKUID WHERE NOT EXISTS (SELECT 1 FROM COM_SKUOptionCategory WHERE CategoryID = @CategoryID AND SKUID = @SKUID)", Parameters(categoryId, skuId), QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Removes the binding of the option category to the product.
        /// </summary>
        public static void RemoveOptionCategoryFromSKU(int categoryId, int skuId)
        {
            SqlHelperClass.ExecuteQuery("DELETE FROM COM_SKUOptionCategory WHERE CategoryID = @CategoryID AND SKUID = @SKUID", Parameters(categoryId, skuId), QueryTypeEnum.SQLQuery);
        }


        private static object[,] Parameters(int first, int second)
        {
            return new object[,] { { "@CategoryID", first, null }, { "@SKUID", second, null } };
        }
    }
}
