using System;
using System.Data;

using CMS.Ecommerce;
using CMS.CMSEcommerce;
using CMS.IECommerce;

namespace CMS.CustomECommerceProvider
{
	/// <summary>
	/// Provides methods for working with SKU objects.
	/// </summary>
	public class CustomSKUInfoProvider : ISKUInfoProvider
	{
		#region "ISKUInfoProvider Members"

        /// <summary>
        /// Returns the SKUInfo structure for specified SKU.
        /// </summary>
        /// <param name="sKUId">SKU ID</param>
        public object GetSKUInfo(int sKUId)
        {
            // Every member of this class delegates to SKUInfoProvider without changing arguments
            // or results.
            return SKUInfoProvider.GetSKUInfo(sKUId);
        }
        
        /// <summary>
        /// Returns the SKUInfo structure for the SKU with the specified GUID.
        /// </summary>
        /// <param name="sKUGuid">SKU guid</param>
        public object GetSKUInfo(Guid sKUGuid)
        {
            return SKUInfoProvider.GetSKUInfo(sKUGuid);
        }

        /// <summary>
        /// Sets (updates or inserts) specified SKUInfo.
        /// </summary>
        /// <param name="sKU">SKU</param>
        public void SetSKUInfo(object sKU)
        {
            // The interface takes object, so a value that is not a SKUInfo throws
            // InvalidCastException at this cast rather than inside the shop logic.
            SKUInfoProvider.SetSKUInfo((SKUInfo)sKU);
        }

        /// <summary>
        /// Deletes specified SKU.
        /// </summary>
        /// <param name="sKUId">SKU ID</param>
        public void DeleteSKUInfo(int sKUId)
        {
            // Deletion does not consult CheckDependencies; run that first when related records may
            // exist.
            SKUInfoProvider.DeleteSKUInfo(sKUId);
        }

        /// <summary>
        /// Returns true if object has dependencies and cannot be deleted. Use this method before object deleting to check, if there are any dependencies
        /// </summary>
        /// <param name="sKUId">Object ID</param>
        public bool CheckDependencies(int sKUId)
        {
            return SKUInfoProvider.CheckDependencies(sKUId);
        }

        /// <summary>
        /// Returns DataSet of all SKUs.
        /// </summary>
        public DataSet GetSKUs()
        {
            return SKUInfoProvider.GetSKUs();
        }

        /// <summary>
        /// Returns DataSet of all SKUs according to condition defined in 'where'.
        /// </summary>
        /// <param name="where">Where</param>
        /// <param name="orderBy">Order by</param>
        public DataSet GetSKUs(string where, string orderBy)
        {
            // The where and orderBy strings go through unchanged, so any quoting or validation of
            // values put into them is the caller's job.
            return SKUInfoProvider.GetSKUs(where, orderBy);
        }

        /// <summary>
        /// Returns DateSet of all SKUs according to additional conditions.
        /// </summary>
        /// <param name="where">Where</param>
        /// <param name="orderBy">Order by</param>        
        public DataSet GetSKUList(string where, string orderBy)
        {
            // Same arguments as GetSKUs(where, orderBy) but a different underlying query; the two
            // are not interchangeable.
            return SKUInfoProvider.GetSKUList(where, orderBy);
        }
        
        /// <summary>
        /// Adds SKU to user wishlist.
        /// </summary>
        /// <param name="userId">User id</param>
        /// <param name="skuId">SKU id</param>
        public void AddSKUToWishlist(int userId, int skuId)
        {
            // Wishlist entries are keyed by the user and SKU pair; how a repeated add is handled
            // is left to SKUInfoProvider.
            SKUInfoProvider.AddSKUToWishlist(userId, skuId);
        }

        /// <summary>
        /// Removes SKU from Wishlist.
        /// </summary>
        /// <param name="userId">User id</param>
        /// <param name="skuId">SKU id</param>
        public void RemoveSKUFromWishlist(int userId, int skuId)
        {
            SKUInfoProvider.RemoveSKUFromWishlist(userId, skuId);
        }

        /// <summary>
        /// Returns TRUE if SKU is in wishlist.
        /// </summary>
        /// <param name="userId">User id</param>
        /// <param name="skuId">SKU id</param>
        public bool IsSKUInWishlist(int userId, int skuId)
        {
            return SKUInfoProvider.IsSKUInWishlist(userId, skuId);
        }

        /// <summary>
        /// Returns all SKUs in wishlist of given user.
        /// </summary>
        /// <param name="userId">User ID</param>
        public DataSet GetWishlist(int userId)
        {
            return SKUInfoProvider.GetWishlist(userId);
        }

		#endregion
	}
}
