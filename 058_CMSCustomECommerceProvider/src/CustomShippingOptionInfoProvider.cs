/*
 * Delegates IShippingOptionInfoProvider calls to the static ShippingOptionInfoProvider. Options
 * are read by id or by name within a site, and listed for a site filtered by a StatusEnum passed
 * as object. CalculateShipping prices a shopping cart.
 */
using System.Data;

using CMS.IECommerce;
using CMS.CMSEcommerce;

namespace CMS.CustomECommerceProvider
{
    public class CustomShippingOptionInfoProvider : IShippingOptionInfoProvider
    {
        public object GetShippingOptionInfo(int shippingOptionId)
        {
            return ShippingOptionInfoProvider.GetShippingOptionInfo(shippingOptionId);
        }

        /// <summary>
        /// Both the option name and the site name are passed on; this lookup takes the name
        /// together with the site.
        /// </summary>
        public object GetShippingOptionInfo(string shippingOptionName, string siteName)
        {
            return ShippingOptionInfoProvider.GetShippingOptionInfo(shippingOptionName, siteName);
        }

        public void SetShippingOptionInfo(object shippingOption)
        {
            ShippingOptionInfoProvider.SetShippingOptionInfo((CMS.Ecommerce.ShippingOptionInfo)shippingOption);
        }

        public void DeleteShippingOptionInfo(int shippingOptionId)
        {
            ShippingOptionInfoProvider.DeleteShippingOptionInfo(shippingOptionId);
        }

        public bool CheckDependencies(int shippingOptionID)
        {
            return ShippingOptionInfoProvider.CheckDependencies(shippingOptionID);
        }

        public DataSet GetShippingOptions()
        {
            return ShippingOptionInfoProvider.GetShippingOptions();
        }

        public DataSet GetShippingOptions(string where, string orderBy)
        {
            return ShippingOptionInfoProvider.GetShippingOptions(where, orderBy);
        }

        public DataSet GetAllShippingsForSite(int siteId, object status)
        {
            return ShippingOptionInfoProvider.GetAllShippingsForSite(siteId, (CMS.Ecommerce.StatusEnum)status);
        }

        /// <summary>
        /// Casts the cart to CMS.Ecommerce.ShoppingCartInfo and returns the double that
        /// ShippingOptionInfoProvider.CalculateShipping computes for it and the given site name.
        /// </summary>
        public double CalculateShipping(object cartObj, string siteName)
        {
            return ShippingOptionInfoProvider.CalculateShipping((CMS.Ecommerce.ShoppingCartInfo)cartObj, siteName);
        }
    }
}
