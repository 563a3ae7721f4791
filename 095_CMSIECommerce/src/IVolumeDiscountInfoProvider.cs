namespace CMS.IECommerce
{
    /// <summary>
    /// VolumeDiscount provider: the members that its implementers (CustomVolumeDiscountInfoProvider and SampleVolumeDiscountInfoProvider) all have.
    /// </summary>
    public interface IVolumeDiscountInfoProvider
    {
        /// <summary>
        /// Returns volume discount with specified ID.
        /// </summary>
        object GetVolumeDiscountInfo(int volumeDiscountId);

        /// <summary>
        /// Updates or inserts vountDiscount
        /// </summary>
        void SetVolumeDiscountInfo(object volumeDiscount);

        /// <summary>
        /// Deletes volume discount.
        /// </summary>
        void DeleteVolumeDiscountInfo(int volumeDiscountId);

        /// <summary>
        /// Returns all discount levels for current product.
        /// </summary>
        object GetVolumeDiscounts(int SKUId);

        /// <summary>
        /// Deletes all volume discounts for specified SKU.
        /// </summary>
        void DeleteVolumeDiscounts(int SKUId);

        /// <summary>
        /// Returns matching volume discount info.
        /// </summary>
        object GetVolumeDiscountInfo(int SKUId, int units);
    }
}
