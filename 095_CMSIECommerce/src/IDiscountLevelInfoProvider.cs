/*
 * Declares the operations a discount level provider supplies: lookup by ID or code name, fetching
 * all levels, insert or update, and delete by ID.
 */
namespace CMS.IECommerce
{
    /// <summary>
    /// DiscountLevel provider: the members of CustomDiscountLevelInfoProvider.
    /// </summary>
    public interface IDiscountLevelInfoProvider
    {
        object GetDiscountLevelInfo(int discountLevelId);

        object GetDiscountLevelInfo(string discountLevelCodeName);

        object GetAllDiscountLevelInfo();

        void SetDiscountLevelInfo(object discountLevel);

        void DeleteDiscountLevelInfo(int discountLevelId);
    }
}
