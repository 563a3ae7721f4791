using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// Manufacturer provider: the members that its implementers (CustomManufacturerInfoProvider and SampleManufacturerInfoProvider) all have.
    /// </summary>
    public interface IManufacturerInfoProvider
    {
        /// <summary>
        /// Returns manufacturer infos.
        /// </summary>
        object GetManufacturerInfo(int manufacturerId);

        /// <summary>
        /// Returns manufacturer infos.
        /// </summary>
        object GetManufacturerInfo(string manufacturerName);

        /// <summary>
        /// Sets new manufacturer info.
        /// </summary>
        void SetManufacturerInfo(object manufacturer);

        /// <summary>
        /// Deletes manufacturer info.
        /// </summary>
        void DeleteManufacturerInfo(int manufacturerId);

        /// <summary>
        /// Checks dependencies with manufacturer
        /// </summary>
        bool CheckDependencies(int manufacturerId);

        /// <summary>
        /// Returns manufacturers with specified status
        /// </summary>
        DataSet GetAllManufacturers(object status);
    }
}
