using System.Data;

using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.Ecommerce;
using CMS.CMSEcommerce;
using CMS.IECommerce;
using CMS.IDataConnectionLibrary;

namespace CMS.SampleECommerceProvider
{
    /// <summary>
    /// Class providing VolumeDiscount management.
    /// </summary>
    public class SampleVolumeDiscountInfoProvider : IVolumeDiscountInfoProvider
    {
        #region "Methods"

        /// <summary>
        /// Returns volume discount with specified ID.
        /// </summary>
        /// <param name="volumeDiscountId">Volume discount id</param>
        public object GetVolumeDiscountInfo(int volumeDiscountId)
        {
            // The row is wrapped in a DiscountLevelInfo, while the set and delete methods take a
            // VolumeDiscountInfo.
            DataSet ds = SqlHelperClass.ExecuteQuery("SELECT * FROM COM_VolumeDiscount WHERE VolumeDiscountID = " + volumeDiscountId.ToString(), null, QueryTypeEnum.SQLQuery);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                return new DiscountLevelInfo(ds.Tables[0].Rows[0]);
            }

            return null;
        }


        /// <summary>
        /// Updates or inserts vountDiscount
        /// </summary>
        /// <param name="volumeDiscount">Volume discount object</param>
        public void SetVolumeDiscountInfo(object volumeDiscount)
        {
            // Saving uses the provider from CMS.CMSEcommerce, and deleting uses the one from
            // CMS.Ecommerce. The names are fully qualified because both namespaces are imported.
            CMS.CMSEcommerce.VolumeDiscountInfoProvider.SetVolumeDiscountInfo((VolumeDiscountInfo)volumeDiscount);
        }


        /// <summary>
        /// Deletes volume discount.
        /// </summary>
        /// <param name="volumeDiscount">Volume discount object</param>
        public void DeleteVolumeDiscountInfo(object volumeDiscount)
        {
            CMS.CMSEcommerce.VolumeDiscountInfoProvider.DeleteVolumeDiscountInfo((VolumeDiscountInfo)volumeDiscount);
        }


        /// <summary>
        /// Deletes volume discount.
        /// </summary>
        /// <param name="volumeDiscountId">Volume discount ID</param>
        public void DeleteVolumeDiscountInfo(int volumeDiscountId)
        {
            // Only that one level is removed. Other levels of the same SKU stay in place.
            SqlHelperClass.ExecuteQuery("DELETE FROM COM_VolumeDiscount WHERE VolumeDiscountID = " + volumeDiscountId, null, QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Returns all discount levels for current product.
        /// </summary>
        /// <param name="SKUId">SKU ID</param>
        public object GetVolumeDiscounts(int SKUId)
        {
            // The result is not sorted, so the levels come back in whatever order the database
            // returns them.
            return SqlHelperClass.ExecuteQuery("SELECT * FROM COM_VolumeDiscount WHERE VolumeDiscountSKUID = " + SKUId, null, QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Returns all discount levels for current product.
        /// </summary>
        public object GetVolumeDiscounts(string where, string orderBy)
        {
            return CMS.CMSEcommerce.VolumeDiscountInfoProvider.GetVolumeDiscounts(where, orderBy);
        }


        /// <summary>
        /// Returns all discount levels for current product. Return number of returned columns and select only required columns.
        /// </summary>
        public DataSet GetVolumeDiscounts(string where, string orderBy, int topN, string columns)
        {
            return CMS.CMSEcommerce.VolumeDiscountInfoProvider.GetVolumeDiscounts(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Deletes all volume discounts for specified SKU.
        /// </summary>
        /// <param name="SKUId">SKU ID</param>
        public void DeleteVolumeDiscounts(int SKUId)
        {
            // This removes every level of the SKU, after which GetVolumeDiscountInfo returns null
            // for that SKU at any quantity.
            SqlHelperClass.ExecuteQuery("DELETE FROM COM_VolumeDiscount WHERE VolumeDiscountSKUID = " + SKUId, null, QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Returns matching volume discount info.
        /// </summary>
        /// <param name="SKUId">ID of current product.</param>
        /// <param name="units">Parameter for getting the discount info by discount level method.</param>
        public object GetVolumeDiscountInfo(int SKUId, int units)
        {
            // The chosen level is the one with the highest minimum count that the units reach.
            // With levels at 10 and 50, 30 units pick the 10 level and 60 units pick the 50 level.
            DataSet ds = SqlHelperClass.ExecuteQuery("SELECT TOP 1 " +
                                                            " * " +
                                                            " FROM COM_VolumeDiscount WHERE VolumeDiscountSKUID = " + SKUId +
                                                            " AND VolumeDiscountMinCount <= " + units +
                                                            " ORDER BY VolumeDiscountMinCount DESC", null, QueryTypeEnum.SQLQuery);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                return new DiscountLevelInfo(ds.Tables[0].Rows[0]);
            }

            // Null means the quantity is below every level, or the SKU has no levels.
            return null;
        }
        #endregion
    }
}
