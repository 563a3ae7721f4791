/*
 * Forwards IVolumeDiscountInfoProvider calls to the static VolumeDiscountInfoProvider. Because
 * CMS.Ecommerce is imported, the cast on save uses the short VolumeDiscountInfo name.
 */
using CMS.IECommerce;
using CMS.CMSEcommerce;
using CMS.Ecommerce;


namespace CMS.CustomECommerceProvider
{
    /// <summary>
    /// Internal, unlike the other providers.
    /// </summary>
    internal class CustomVolumeDiscountInfoProvider : IVolumeDiscountInfoProvider
    {

        public object GetVolumeDiscountInfo(int volumeDiscountId)
        {
            return VolumeDiscountInfoProvider.GetVolumeDiscountInfo(volumeDiscountId);
        }

        public void SetVolumeDiscountInfo(object volumeDiscount)
        {
            VolumeDiscountInfoProvider.SetVolumeDiscountInfo((VolumeDiscountInfo)volumeDiscount);
        }

        public void DeleteVolumeDiscountInfo(int volumeDiscountId)
        {
            VolumeDiscountInfoProvider.DeleteVolumeDiscountInfo(volumeDiscountId);
        }

        /// <summary>
        /// Returns the discounts for one SKU id as object; DeleteVolumeDiscounts below takes the
        /// same SKU id.
        /// </summary>
        public object GetVolumeDiscounts(int SKUId)
        {
            return VolumeDiscountInfoProvider.GetVolumeDiscounts(SKUId);
        }

        public void DeleteVolumeDiscounts(int SKUId)
        {
            VolumeDiscountInfoProvider.DeleteVolumeDiscounts(SKUId);
        }

        /// <summary>
        /// Unlike the one-int overload, which takes a discount id, this takes a SKU id and a unit
        /// count and returns what VolumeDiscountInfoProvider.GetVolumeDiscountInfo gives for that
        /// pair.
        /// </summary>
        public object GetVolumeDiscountInfo(int SKUId, int units)
        {
            return VolumeDiscountInfoProvider.GetVolumeDiscountInfo(SKUId, units);
        }
    }
}
