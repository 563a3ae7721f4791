using System;
using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// SKU provider: the members that its implementers (CustomSKUInfoProvider and SampleSKUInfoProvider) all have.
    /// </summary>
    public interface ISKUInfoProvider
    {
        /// <summary>
        /// Returns SKU info data
        /// </summary>
        object GetSKUInfo(int sKUId);

        /// <summary>
        /// Returns SKU info data
        /// </summary>
        object GetSKUInfo(Guid sKUGuid);

        /// <summary>
        /// Updates record in database
        /// </summary>
        void SetSKUInfo(object sKU);

        /// <summary>
        /// Deletes specified SKU.
        /// </summary>
        void DeleteSKUInfo(int sKUId);

        /// <summary>
        /// Checks if there are any dependencies on current SKU.
        /// If there are some, returns true.
        /// </summary>
        bool CheckDependencies(int sKUId);

        /// <summary>
        /// Returns SKUs query
        /// </summary>
        DataSet GetSKUs();

        /// <summary>
        /// Returns SKUs query
        /// </summary>
        DataSet GetSKUs(string where, string orderBy);

        /// <summary>
        /// Returns SKUs with all neccessary settings
        /// </summary>
        DataSet GetSKUList(string where, string orderBy);
    }
}
