using System;
using System.Data;

using CMS.Ecommerce;
using CMS.IECommerce;

namespace CMS.SampleECommerceProvider
{
	/// <summary>
	/// Manufacturer info provider.
	/// </summary>
	public class SampleManufacturerInfoProvider : IManufacturerInfoProvider
	{
        /// <summary>
        /// Returns manufacturer infos.
        /// </summary>
        /// <param name="manufacturerId">ID of manufacturer</param>
        public object GetManufacturerInfo(int manufacturerId)
        {
            // Forwards to the built-in manufacturer provider; this class adds no logic of its own
            // and returns whatever that provider gives back.
            return CMSEcommerce.ManufacturerInfoProvider.GetManufacturerInfo(manufacturerId);
        }


        /// <summary>
        /// Returns manufacturer infos.
        /// </summary>
        /// <param name="manufacturerName">Name of manufacturer</param>
        [Obsolete("This method is obsolete. Use GetManufacturerInfo(int manufacturerId) instead.")]
        public object GetManufacturerInfo(string manufacturerName)
        {
            // Lookup by name is kept only for callers of the obsolete overload; new code should
            // pass the numeric ID.
            return CMSEcommerce.ManufacturerInfoProvider.GetManufacturerInfo(manufacturerName);
        }


        /// <summary>
        /// Returns manufacturer infos
        /// </summary>
        /// <param name="where">WHERE clausule</param>
        /// <param name="orderBy">ORDER BY clausule</param>
		public object GetManufacturerInfos(string where, string orderBy)
        {
            // The where and orderBy strings are passed through unchanged, so the caller is
            // responsible for their SQL content.
            return CMSEcommerce.ManufacturerInfoProvider.GetManufacturerInfos(where, orderBy);
        }


        /// <summary>
        /// Sets new manufacturer info.
        /// </summary>
        /// <param name="manufacturer">Manufacturer info</param>
        public void SetManufacturerInfo(object manufacturer)
        {
            // The interface takes object, so anything that is not a ManufacturerInfo fails here
            // with an InvalidCastException before reaching the shop logic.
            CMSEcommerce.ManufacturerInfoProvider.SetManufacturerInfo((ManufacturerInfo)manufacturer);
        }


        /// <summary>
        /// Deletes manufacturer info.
        /// </summary>
        /// <param name="manufacturer">Manufacturer info</param>
		public void DeleteManufacturerInfo(object manufacturer)
        {
            // Same cast rule as in SetManufacturerInfo: the argument must be a ManufacturerInfo
            // instance.
            CMSEcommerce.ManufacturerInfoProvider.DeleteManufacturerInfo((ManufacturerInfo)manufacturer);
        }


        /// <summary>
        /// Deletes manufacturer info.
        /// </summary>
        /// <param name="manufacturerId">Manufacturer info ID</param>
        public void DeleteManufacturerInfo(int manufacturerId)
        {
            CMSEcommerce.ManufacturerInfoProvider.DeleteManufacturerInfo(manufacturerId);
        }


        /// <summary>
        /// Checks dependencies with manufacturer
        /// </summary>
        /// <param name="manufacturerId">ID of manufacturer</param>
        public bool CheckDependencies(int manufacturerId)
        {
            // The result comes straight from the built-in provider's dependency check for this
            // manufacturer ID.
            return CMSEcommerce.ManufacturerInfoProvider.CheckDependencies(manufacturerId);
        }


        /// <summary>
        /// Returns manufacturers with specified status
        /// </summary>
        /// <param name="status">Status</param>
        public DataSet GetAllManufacturers(object status)
        {
            // The status argument must be a boxed StatusEnum value; a plain int or string will not
            // unbox to it and throws.
            return CMSEcommerce.ManufacturerInfoProvider.GetAllManufacturers((StatusEnum)status);
        }


        /// <summary>
        /// Returns manufacturers. The optional parameters are used to filter the results.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by expression</param>
        /// <param name="columns">List of needed columns</param>
        public DataSet GetManufacturers(string where, string orderBy, string columns)
        {
            return CMSEcommerce.ManufacturerInfoProvider.GetManufacturers(where, orderBy, columns);
        }


        /// <summary>
        /// Returns manufacturers. The optional parameters are used to filter the results.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by expression</param>
        /// <param name="columns">List of needed columns</param>
        /// <param name="topN">Number of rows to be selected</param>
        public DataSet GetManufacturers(string where, string orderBy, string columns, int topN)
        {
            // The topN value is passed through as is; its limit on returned rows is applied by the
            // built-in provider.
            return CMSEcommerce.ManufacturerInfoProvider.GetManufacturers(where, orderBy, columns, topN);
        }
	}
}
