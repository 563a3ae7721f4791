using System;
using System.Collections;
using System.Data;

namespace CMS.IECommerce
{
    /// <summary>
    /// ShoppingCartItem provider: the members of SampleShoppingCartItemInfoProvider.
    /// </summary>
    public interface IShoppingCartItemInfoProvider
    {
        /// <summary>
        /// Deletes shopping cart item info data in provider object
        /// </summary>
        void DeleteShoppingCartItem(object cartItem);

        /// <summary>
        /// Deletes shopping cart item info data in provider object
        /// </summary>
        void DeleteShoppingCartItem(Guid cartItemGuid);

        /// <summary>
        /// Deletes shopping cart item info data in provider object
        /// </summary>
        void DeleteShoppingCartItem(int cartItemId);

        /// <summary>
        /// Sets specified cart item (insert or update - depending on whether object ID is set)
        /// </summary>
        void SetShoppingCartItemInfo(object cartItem);

        /// <summary>
        /// Gets shopping cart item info data in provider object
        /// </summary>
        object GetShoppingCartItemInfo(Guid cartItemGuid);

        /// <summary>
        /// Gets shopping cart item info data in provider object
        /// </summary>
        object GetShoppingCartItemInfo(int cartItemId);

        /// <summary>
        /// Inserts or update value of specified cart item (insert or update - depending on whether object ID is set plus it inserts it
        /// plus it inserts options if there are any specified)
        /// </summary>
        void SetShoppingCartItems(System.Collections.ArrayList cartItems);

        /// <summary>
        /// Gets shopping cart items of specified cart ID.
        /// </summary>
        System.Data.DataSet GetShoppingCartItems(int cartId);

        /// <summary>
        /// Gets shopping cart items of specified order ID.
        /// </summary>
        DataSet GetShoppingCartItemsFromOrder(int orderId);

        /// <summary>
        /// Gets ArrayList of shopping cart items of specified cart ID.
        /// </summary>
        ArrayList GetShoppingCartItemList(int cartId);

        /// <summary>
        /// Gets ArrayList of shopping cart items of specified order ID.
        /// </summary>
        ArrayList GetShoppingCartItemListFromOrder(int orderId);
    }
}
