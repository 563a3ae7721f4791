using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// TaxClass provider: the members that its implementers (CustomTaxClassInfoProvider and SampleTaxClassInfoProvider) all have.
    /// </summary>
    public interface ITaxClassInfoProvider
    {
        object GetTaxClassInfo(int taxClassId);

        object GetTaxClassInfo(string taxClassName);

        /// <summary>
        /// A TaxClassID above zero means an existing row and is updated; zero or less inserts a new
        /// row and copies the new identity back into the object.
        /// </summary>
        void SetTaxClassInfo(object taxClass);

        void DeleteTaxClassInfo(int taxClassId);

        DataSet GetTaxClassCountries(int taxClassId);

        /// <summary>
        /// The first argument is matched against CountryID, not against a separate key.
        /// </summary>
        object GetTaxClassCountryInfo(int taxClassCountryId, int taxClassId);

        void SetTaxClassCountryInfo(object taxClassCountry);

        /// <summary>
        /// Argument order is the country id first and the tax class id second, the same as in
        /// GetTaxClassCountryInfo.
        /// </summary>
        void DeleteTaxClassCountryInfo(int taxClassCountryId, int taxClassId);

        /// <summary>
        /// Adds tax class to SKU.
        /// </summary>
        void AddTaxClassToSKU(int taxClassId, int skuId);

        /// <summary>
        /// Removes tax class from SKU.
        /// </summary>
        void RemoveTaxClassFromSKU(int taxClassId, int skuId);

        /// <summary>
        /// Determines if tax class is assigned to SKU.
        /// </summary>
        bool IsTaxClassAssignedToSKU(int taxClassId, int skuId);

        /// <summary>
        /// The cart object must be a CMS.Ecommerce.ShoppingCartInfo or the cast throws.
        /// </summary>
        DataSet GetTaxClassesForCart(object cartInfo);

        DataSet GetStateTaxClassesForCart(object cartInfo);

        /// <summary>
        /// Returns dataset with all TaxClasses.
        /// </summary>
        DataSet GetTaxClasses();

        /// <summary>
        /// Returns dataset with TaxClasses filtered by specified where condition.
        /// </summary>
        DataSet GetTaxClasses(string where, string orderBy);

        /// <summary>
        /// Returns SKU tax classes.
        /// </summary>
        DataSet GetSKUTaxClasses(int skuId);

        DataSet GetAllCountriesWithStates();

        DataSet GetTaxClassStates(int taxClassId, int countryId);

        /// <summary>
        /// The state id comes before the tax class id in this call.
        /// </summary>
        void DeleteTaxClassStateInfo(int stateId, int taxClassId);

        void SetTaxClassStateInfo(object taxClassState);
    }
}
