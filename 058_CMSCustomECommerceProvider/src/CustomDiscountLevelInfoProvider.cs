/*
 * Passes IDiscountLevelInfoProvider calls to the static DiscountLevelInfoProvider, returning
 * levels as object and casting to CMS.Ecommerce.DiscountLevelInfo when saving.
 */
using CMS.IECommerce;
using CMS.CMSEcommerce;

namespace CMS.CustomECommerceProvider
{
    public class CustomDiscountLevelInfoProvider : IDiscountLevelInfoProvider
    {
        public object GetDiscountLevelInfo(int discountLevelId)
        {
            return DiscountLevelInfoProvider.GetDiscountLevelInfo(discountLevelId);
        }

        /// <summary>
        /// Lookup is by code name rather than id.
        /// </summary>
        public object GetDiscountLevelInfo(string discountLevelCodeName)
        {
            return DiscountLevelInfoProvider.GetDiscountLevelInfo(discountLevelCodeName);
        }

        /// <summary>
        /// Takes no key and returns the result of DiscountLevelInfoProvider.GetAllDiscountLevelInfo
        /// typed as object, so callers must cast it themselves.
        /// </summary>
        public object GetAllDiscountLevelInfo()
        {
            return DiscountLevelInfoProvider.GetAllDiscountLevelInfo();
        }

        public void SetDiscountLevelInfo(object discountLevel)
        {
            DiscountLevelInfoProvider.SetDiscountLevelInfo((CMS.Ecommerce.DiscountLevelInfo)discountLevel);
        }

        public void DeleteDiscountLevelInfo(int discountLevelId)
        {
            DiscountLevelInfoProvider.DeleteDiscountLevelInfo(discountLevelId);
        }
    }
}
