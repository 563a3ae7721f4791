using System;
using System.Data;

using CMS.Ecommerce;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Creation of shopping cart objects.
    /// </summary>
    public static partial class ShoppingCartInfoProvider
    {
        /// <summary>
        /// Creates the cart object of the data row (a COM_ShoppingCart row).
        /// </summary>
        /// <param name="dr">Data row</param>
        public static ShoppingCartInfo CreateShoppingCartInfo(DataRow dr)
        {
            return new ShoppingCartInfo(dr);
        }


        /// <summary>
        /// Creates a new, unsaved cart of the site with a new GUID, in the main currency.
        /// </summary>
        /// <param name="siteId">Site ID</param>
        public static ShoppingCartInfo CreateShoppingCartInfo(int siteId)
        {
            ShoppingCartInfo cart = new ShoppingCartInfo();
            cart.ShoppingCartSiteID = siteId;
            cart.ShoppingCartGUID = Guid.NewGuid();
            CurrencyInfo currency = CurrencyInfoProvider.GetMainCurrency();
            cart.ShoppingCartCurrencyID = (currency != null) ? currency.CurrencyID : 0;
            return cart;
        }


        /// <summary>
        /// Creates the cart object of serialized data.
        /// </summary>
        public static ShoppingCartInfo CreateShoppingCartInfo(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            return new ShoppingCartInfo(info, context);
        }
    }
}
