using System;
using System.Data;

using CMS.Ecommerce;
using CMS.CMSEcommerce;
using CMS.IECommerce;

namespace CMS.CustomECommerceProvider
{
	/// <summary>
	/// Provides methods for working with manufacturer objects.
	/// </summary>
	public class CustomManufacturerInfoProvider : IManufacturerInfoProvider	
	{
		#region "IManufacturerInfoProvider Members"

        /// <summary>
        /// Returns the ManufacturerInfo structure for specified manufacturer.
        /// </summary>
        /// <param name="manufacturerId">Manufacturer ID</param>        
        public object GetManufacturerInfo(int manufacturerId)
        {
            // Passes the call straight to ManufacturerInfoProvider; this class keeps no state and
            // adds no logic of its own.
            return ManufacturerInfoProvider.GetManufacturerInfo(manufacturerId);
        }


        /// <summary>
        /// Returns the ManufacturerInfo structure for specified manufacturer.
        /// </summary>
        /// <param name="manufacturerName">Manufacturer name</param>
        public object GetManufacturerInfo(string manufacturerName)
        {
            return ManufacturerInfoProvider.GetManufacturerInfo(manufacturerName);
        }


        /// <summary>
        /// Sets (updates or inserts) specified manufacturer.
        /// </summary>
        /// <param name="manufacturer">Manufacturer to set</param>
        public void SetManufacturerInfo(object manufacturer)
        {
            // The argument is typed as object by the interface, so anything but a ManufacturerInfo
            // fails here with an InvalidCastException; a null passes the cast unchanged.
            ManufacturerInfoProvider.SetManufacturerInfo((ManufacturerInfo)manufacturer);
        }



        /// <summary>
        /// Deletes specified manufacturer.
        /// </summary>
        /// <param name="manufacturerId">Manufacturer id</param>
        public void DeleteManufacturerInfo(int manufacturerId)
        {
            // No dependency check is made here; callers are expected to call CheckDependencies
            // first.
            ManufacturerInfoProvider.DeleteManufacturerInfo(manufacturerId);
        }


        /// <summary>
        /// Returns true if object has dependencies and cannot be deleted. Use this method before object deleting to check, if there are any dependencies
        /// </summary>
        /// <param name="manufacturerId">Object ID</param>
        public bool CheckDependencies(int manufacturerId)
        {
            return ManufacturerInfoProvider.CheckDependencies(manufacturerId);
        }


        /// <summary>
        /// Returns all manufacturers with the specified status.
        /// </summary>
        public DataSet GetAllManufacturers(object status)
        {
            // The status must be a boxed StatusEnum; an int or other enum type fails the unboxing
            // cast, even if its number matches.
            return ManufacturerInfoProvider.GetAllManufacturers((StatusEnum)status);
        }

		#endregion
	}
}
