using System;
using System.Data;
using System.Runtime.Serialization;

using CMS.CMSEcommerce;
using CMS.Ecommerce;
using CMS.GlobalHelper;
using CMS.IECommerce;
using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;

namespace CMS.SampleECommerceProvider
{
    /// <summary>
    /// Sample implementation of the IShoppingCartInfoProvider interface.
    /// </summary>
    public class SampleShoppingCartInfoProvider : IShoppingCartInfoProvider
    {
        /// <summary>
        /// Evaluates content of shopping cart.
        /// </summary>
        /// <param name="shoppingCart">Shopping cart</param>
        public void EvaluateShoppingCartContent(object shoppingCart)
        {
            // Every member casts its object argument to ShoppingCartInfo and passes it to
            // ShoppingCartInfoProvider, so an argument of any other type throws
            // InvalidCastException.
            ShoppingCartInfoProvider.EvaluateShoppingCartContent((ShoppingCartInfo)shoppingCart);
        }


        /// <summary>
        /// Evaluates content of shopping cart.
        /// </summary>
        /// <param name="shoppingCart">Shopping cart</param>
        /// <param name="evaluateForInvoice">True if the shopping cart evaluation is performed by the save of an Invoice</param>
        public void EvaluateShoppingCartContent(object shoppingCart, bool evaluateForInvoice)
        {
            // The flag is passed through unchanged, so evaluation for an invoice follows the
            // standard provider.
            ShoppingCartInfoProvider.EvaluateShoppingCartContent((ShoppingCartInfo)shoppingCart, evaluateForInvoice);
        }

        public object GetShoppingCartInfo(int shoppingCartId)
        {
            return ShoppingCartInfoProvider.GetShoppingCartInfo(shoppingCartId);
        }

        public object GetShoppingCartInfo(Guid shoppingCartGUID)
        {
            return ShoppingCartInfoProvider.GetShoppingCartInfo(shoppingCartGUID);
        }

        public object GetShoppingCartInfoFromOrder(int orderId)
        {
            return ShoppingCartInfoProvider.GetShoppingCartInfoFromOrder(orderId);
        }

        public object GetShoppingCartInfo(int userId, string siteName)
        {
            return ShoppingCartInfoProvider.GetShoppingCartInfo(userId, siteName);
        }

        /// <summary>
        /// Saving is left entirely to the standard provider; no SQL is run from this class.
        /// </summary>
        public void SetShoppingCartInfo(object shoppingCart)
        {
            ShoppingCartInfoProvider.SetShoppingCartInfo((ShoppingCartInfo)shoppingCart);
        }


        /// <summary>
        /// Deletes shopping cart from the database.
        /// </summary>
        /// <param name="shoppingCart">Shopping cart to delete</param>
        public void DeleteShoppingCartInfo(object shoppingCart)
        {
            ShoppingCartInfoProvider.DeleteShoppingCartInfo((ShoppingCartInfo)shoppingCart);
        }


        /// <summary>
        /// Deletes shopping cart item from the database with specified ID.
        /// </summary>
        /// <param name="shoppingCartId">ShoppingCartID to delete</param>
        public void DeleteShoppingCartInfo(int shoppingCartId)
        {
            ShoppingCartInfoProvider.DeleteShoppingCartInfo(shoppingCartId);
        }


        /// <summary>
        /// Deletes shopping cart item from the database with specified GUID.
        /// </summary>
        /// <param name="shoppingCartGuid">ShoppingCarGUID to delete</param>
        public void DeleteShoppingCartInfo(Guid shoppingCartGuid)
        {
            ShoppingCartInfoProvider.DeleteShoppingCartInfo(shoppingCartGuid);
        }


        /// <summary>
        /// Deletes shopping cart items by mean of shopping cart ID.
        /// </summary>
        /// <param name="cartId">Cart ID</param>
        public void DeleteShoppingCartItems(int cartId)
        {
            ShoppingCartInfoProvider.DeleteShoppingCartItems(cartId);
        }


        /// <summary>
        /// Deletes all shopping cart items from the database with specified User ID and Site Name.
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="siteName">Site name</param>
        public void DeleteShoppingCartInfo(int userId, string siteName)
        {
            ShoppingCartInfoProvider.DeleteShoppingCartInfo(userId, siteName);
        }


        /// <summary>
        /// Removes all items from shoppping cart.
        /// </summary>
        /// <param name="shoppingCart">Shopping cart</param>
        public void EmptyShoppingCart(object shoppingCart)
        {
            ShoppingCartInfoProvider.EmptyShoppingCart((ShoppingCartInfo)shoppingCart);
        }


        /// <summary>
        /// Returns expired shopping carts.
        /// </summary>
        public DataSet GetExpiredShoppingCarts()
        {
            return ShoppingCartInfoProvider.GetExpiredShoppingCarts();
        }


        /// <summary>
        /// Returns an object implementing the IShoppingCartInfo interface with default values
        /// </summary>
        /// <param name="siteId">Active site ID</param>
        public object CreateShoppingCartInfo(int siteId)
        {
            return ShoppingCartInfoProvider.CreateShoppingCartInfo(siteId);
        }

        /// <summary>
        /// The DataRow and serialization overloads build carts through ShoppingCartInfo factories,
        /// so carts read from the database and carts restored from serialized state are created the
        /// same way as new ones.
        /// </summary>
        public object CreateShoppingCartInfo(DataRow dr)
        {
            return ShoppingCartInfoProvider.CreateShoppingCartInfo(dr);
        }

        public object CreateShoppingCartInfo(SerializationInfo info, StreamingContext context)
        {
            return ShoppingCartInfoProvider.CreateShoppingCartInfo(info, context);
        }

        /// <summary>
        /// Which fields count as private data is decided by the standard provider.
        /// </summary>
        public void ClearShoppingCartPrivateData(object shoppingCart)
        {
            ShoppingCartInfoProvider.ClearShoppingCartPrivateData((ShoppingCartInfo)shoppingCart);
        }

        public void ActualizeSKUAvailableItems(object shoppingCart)
        {
            ShoppingCartInfoProvider.ActualizeSKUAvailableItems((ShoppingCartInfo)shoppingCart);
        }

        /// <summary>
        /// The cart is passed through unchanged and no SQL is run here, so creating the order from
        /// it is left to the standard provider.
        /// </summary>
        public void SetOrder(object shoppingCart)
        {
            ShoppingCartInfoProvider.SetOrder((ShoppingCartInfo)shoppingCart);
        }

    }
}
