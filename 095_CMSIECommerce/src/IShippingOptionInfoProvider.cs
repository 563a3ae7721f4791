using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// ShippingOption provider: the members that its implementers (CustomShippingOptionInfoProvider and SampleShippingOptionInfoProvider) all have.
    /// </summary>
    public interface IShippingOptionInfoProvider
    {
        /// <summary>
        /// Returns Shipping option info data.
        /// </summary>
        object GetShippingOptionInfo(int shippingOptionId);

        /// <summary>
        /// The name lookup also needs the site name, so one option name may exist on more than one
        /// site.
        /// </summary>
        object GetShippingOptionInfo(string shippingOptionName, string siteName);

        /// <summary>
        /// Updates record in database.
        /// </summary>
        void SetShippingOptionInfo(object shippingOption);

        /// <summary>
        /// Deletes object using appropriate provider.
        /// </summary>
        void DeleteShippingOptionInfo(int shippingOptionId);

        /// <summary>
        /// Checks if there are any dependencies on current shipping option.
        /// If there are some, returns true.
        /// </summary>
        bool CheckDependencies(int shippingOptionID);

        /// <summary>
        /// Returns shipping options query
        /// </summary>
        DataSet GetShippingOptions();

        /// <summary>
        /// Returns shipping options query
        /// </summary>
        DataSet GetShippingOptions(string where, string orderBy);

        /// <summary>
        /// Returns all shipping options of the specified site, filtered by the specified status.
        /// </summary>
        DataSet GetAllShippingsForSite(int siteId, object status);

        /// <summary>
        /// Calculates shipping coses of the specified shopping cart object.
        /// </summary>
        double CalculateShipping(object cartObj, string siteName);
    }
}
