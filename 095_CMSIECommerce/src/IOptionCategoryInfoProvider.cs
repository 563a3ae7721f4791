/*
 * Declares the operations an option category provider supplies: lookup by ID or name, listing
 * overloads, insert or update, delete by object or by ID, and linking categories to SKUs. Two
 * listing overloads return object, while the topN overload, the SKU listing and the parameterless
 * overload return a DataSet.
 */
using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// OptionCategory provider: the members of SampleOptionCategoryInfoProvider.
    /// </summary>
    public interface IOptionCategoryInfoProvider
    {
        object GetOptionCategoryInfo(int optionCategoryId);

        object GetOptionCategoryInfo(string categoryName);

        object GetOptionCategories(string where, string orderBy);

        object GetOptionCategories(string where, string orderBy, string columns);

        DataSet GetOptionCategories(string where, string orderBy, int topN, string columns);

        void SetOptionCategoryInfo(object optionCategory);

        void DeleteOptionCategoryInfo(object optionCategory);

        void DeleteOptionCategoryInfo(int optionCategoryId);

        DataSet GetSKUOptionCategories(int skuId, string where);

        /// <summary>
        /// AddOptionCategoryToSKU and RemoveOptionCategoryFromSKU take the category ID first and
        /// the SKU ID second.
        /// </summary>
        void AddOptionCategoryToSKU(int categoryId, int skuId);

        void RemoveOptionCategoryFromSKU(int categoryId, int skuId);

        DataSet GetOptionCategories();

        int GetSKUOptionsCount(int skuId);

        bool CheckDependencies(int categoryId);

        void SortProductOptionsAlphabetically(int categoryId);
    }
}
