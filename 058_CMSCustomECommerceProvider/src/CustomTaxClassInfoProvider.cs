/*
 * Implements ITaxClassInfoProvider on top of the static TaxClassInfoProvider. It covers the tax
 * classes themselves, their per-country and per-state entries, their links to SKUs, and the tax
 * classes for a shopping cart. Each object argument is cast to the matching CMS.Ecommerce type
 * (TaxClassInfo, TaxClassCountryInfo, TaxClassStateInfo or ShoppingCartInfo) before forwarding.
 * Lookups return plain objects or DataSets.
 */
using System.Data;

using CMS.IECommerce;
using CMS.CMSEcommerce;

namespace CMS.CustomECommerceProvider
{
    public class CustomTaxClassInfoProvider : ITaxClassInfoProvider
    {
        public object GetTaxClassInfo(int taxClassId)
        {
            return TaxClassInfoProvider.GetTaxClassInfo(taxClassId);
        }

        public object GetTaxClassInfo(string taxClassName)
        {
            return TaxClassInfoProvider.GetTaxClassInfo(taxClassName);
        }

        public void SetTaxClassInfo(object taxClass)
        {
            TaxClassInfoProvider.SetTaxClassInfo((CMS.Ecommerce.TaxClassInfo)taxClass);
        }

        public void DeleteTaxClassInfo(int taxClassId)
        {
            TaxClassInfoProvider.DeleteTaxClassInfo(taxClassId);
        }
        
        public DataSet GetTaxClassCountries(int taxClassId)
        {
            return TaxClassInfoProvider.GetTaxClassCountries(taxClassId);
        }

        /// <summary>
        /// The country entry is identified by taxClassCountryId together with taxClassId, in that
        /// order; DeleteTaxClassCountryInfo uses the same pair.
        /// </summary>
        public object GetTaxClassCountryInfo(int taxClassCountryId, int taxClassId)
        {
            return TaxClassInfoProvider.GetTaxClassCountryInfo(taxClassCountryId, taxClassId);
        }

        public void SetTaxClassCountryInfo(object taxClassCountry)
        {
            TaxClassInfoProvider.SetTaxClassCountryInfo((CMS.Ecommerce.TaxClassCountryInfo)taxClassCountry);
        }

        public void DeleteTaxClassCountryInfo(int taxClassCountryId, int taxClassId)
        {
            TaxClassInfoProvider.DeleteTaxClassCountryInfo(taxClassCountryId, taxClassId);
        }



        /// <summary>
        /// The SKU link methods take taxClassId first and skuId second, the reverse of the coupon
        /// adapter's order, matching the TaxClassInfoProvider calls they forward to.
        /// </summary>
        public void AddTaxClassToSKU(int taxClassId, int skuId)
        {
            TaxClassInfoProvider.AddTaxClassToSKU(taxClassId, skuId);
        }

        public void RemoveTaxClassFromSKU(int taxClassId, int skuId)
        {
            TaxClassInfoProvider.RemoveTaxClassFromSKU(taxClassId, skuId);
        }

        public bool IsTaxClassAssignedToSKU(int taxClassId, int skuId)
        {
            return TaxClassInfoProvider.IsTaxClassAssignedToSKU(taxClassId, skuId);
        }
        
        
        public DataSet GetTaxClassesForCart(object cartInfo)
        {
            return TaxClassInfoProvider.GetTaxClassesForCart((CMS.Ecommerce.ShoppingCartInfo)cartInfo);
        }   

        /// <summary>
        /// Like GetTaxClassesForCart, this casts the cart to ShoppingCartInfo, but it forwards to
        /// the separate state variant on TaxClassInfoProvider.
        /// </summary>
        public DataSet GetStateTaxClassesForCart(object cartInfo)
        {
            return TaxClassInfoProvider.GetStateTaxClassesForCart((CMS.Ecommerce.ShoppingCartInfo)cartInfo);
        }   


        /// <summary>
        /// Calls this class's own overload with null where and orderBy, so any change to that
        /// overload also changes this one.
        /// </summary>
        public DataSet GetTaxClasses() {
            return GetTaxClasses(null, null);
        }

        public DataSet GetTaxClasses(string where, string orderBy)
        {
            return TaxClassInfoProvider.GetTaxClasses(where, orderBy);
        }

        public DataSet GetSKUTaxClasses(int skuId)
        {
            return TaxClassInfoProvider.GetSKUTaxClasses(skuId);
        }


        public DataSet GetAllCountriesWithStates()
        {
            return TaxClassInfoProvider.GetAllCountriesWithStates();
        }
        

        public DataSet GetTaxClassStates(int taxClassId, int countryId)
        {
            return TaxClassInfoProvider.GetTaxClassStates(taxClassId, countryId);
        }

        /// <summary>
        /// Takes stateId before taxClassId and forwards them in that order.
        /// </summary>
        public void DeleteTaxClassStateInfo(int stateId, int taxClassId)
        {
            TaxClassInfoProvider.DeleteTaxClassStateInfo(stateId, taxClassId);
        }

        public void SetTaxClassStateInfo(object taxClassState)
        {
            TaxClassInfoProvider.SetTaxClassStateInfo((CMS.Ecommerce.TaxClassStateInfo)taxClassState);
        }
    }
}
