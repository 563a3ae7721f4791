/*
 * Implements the option-category provider interface by passing each call to the static methods of
 * the built-in CMS.CMSEcommerce OptionCategoryInfoProvider, and holds no state of its own.
 * Arguments typed as object are cast to OptionCategoryInfo before the call. Each result comes back
 * unchanged, so lookups, saves, deletes, SKU links, counts and sorting all behave as the built-in
 * provider decides.
 */
using System.Data;

using CMS.GlobalHelper;
using CMS.CMSEcommerce;
using CMS.Ecommerce;
using CMS.IECommerce;
using CMS.SiteProvider;

using OptionCategoryInfoProvider = CMS.CMSEcommerce.OptionCategoryInfoProvider;


namespace CMS.CustomEcommerceProvider
{
    /// <summary>
    /// Custom OptionCategoryInfoProvider class
    /// </summary>
    public class SampleOptionCategoryInfoProvider : IOptionCategoryInfoProvider
    {
        #region "Provider methods"

        public object GetOptionCategoryInfo(int optionCategoryId)
        {
            return OptionCategoryInfoProvider.GetOptionCategoryInfo(optionCategoryId);
        }

        public object GetOptionCategoryInfo(string categoryName)
        {
            return OptionCategoryInfoProvider.GetOptionCategoryInfo(categoryName);
        }

        public object GetOptionCategories(string where, string orderBy)
        {
            return OptionCategoryInfoProvider.GetOptionCategories(where, orderBy);
        }

        public object GetOptionCategories(string where, string orderBy, string columns)
        {
            return OptionCategoryInfoProvider.GetOptionCategories(where, orderBy, null); 
        }

        public DataSet GetOptionCategories(string where, string orderBy, int topN, string columns)
        {
            // The fully qualified name points to the same class as the using alias. Unlike the
            // overloads above, this one returns a typed DataSet rather than object.
            return CMS.CMSEcommerce.OptionCategoryInfoProvider.GetOptionCategories(where, orderBy, topN, columns);
        }

        public void SetOptionCategoryInfo(object optionCategory)
        {
            // The cast throws InvalidCastException for any non-null object that is not an
            // OptionCategoryInfo. A null reference passes the cast and reaches the built-in method
            // as null.
            OptionCategoryInfoProvider.SetOptionCategoryInfo((OptionCategoryInfo)optionCategory);
        }

        public void DeleteOptionCategoryInfo(object optionCategory)
        {
            // The same cast rule applies here: a wrong type throws before anything is deleted.
            OptionCategoryInfoProvider.DeleteOptionCategoryInfo((OptionCategoryInfo)optionCategory);
        }

        public void DeleteOptionCategoryInfo(int optionCategoryId)
        {
            OptionCategoryInfoProvider.DeleteOptionCategoryInfo(optionCategoryId);
        }

        public DataSet GetSKUOptionCategories(int skuId, string where)
        {
            return OptionCategoryInfoProvider.GetSKUOptionCategories(skuId, where);
        }

        /// <summary>
        /// The category id comes first and the SKU id second, as in the built-in signature. Both
        /// are int, so swapped arguments compile and quietly link the wrong pair; the same holds
        /// for the remove method below.
        /// </summary>
        public void AddOptionCategoryToSKU(int categoryId, int skuId)
        {
            OptionCategoryInfoProvider.AddOptionCategoryToSKU(categoryId, skuId);
        }

        public void RemoveOptionCategoryFromSKU(int categoryId, int skuId)
        {
           OptionCategoryInfoProvider.RemoveOptionCategoryFromSKU(categoryId, skuId);
        }

        public DataSet GetOptionCategories()
        {
            return OptionCategoryInfoProvider.GetOptionCategories();
        }

        public int GetSKUOptionsCount(int skuId)
        {
            return OptionCategoryInfoProvider.GetSKUOptionsCount(skuId);
        }

        /// <summary>
        /// The answer comes straight from the built-in dependency check for this category id. No
        /// extra query is made here.
        /// </summary>
        public bool CheckDependencies(int categoryId)
        {
            return OptionCategoryInfoProvider.CheckDependencies(categoryId);
        }

        public void SortProductOptionsAlphabetically(int categoryId)
        {
            OptionCategoryInfoProvider.SortProductOptionsAlphabetically(categoryId);
        }

        #endregion
    }
}
