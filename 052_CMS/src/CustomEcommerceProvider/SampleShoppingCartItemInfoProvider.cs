using System;
using System.Collections;
using System.Data;

using CMS.Ecommerce;
using CMS.IECommerce;
using CMS.CMSEcommerce;


namespace CMS.CustomEcommerceProvider
{
	/// <summary>
	/// Shopping cart item info data provider class
	/// </summary>
	internal class SampleShoppingCartItemInfoProvider : IShoppingCartItemInfoProvider
	{
		#region "Methods"

		/// <summary>
		/// Deletes shopping cart item info data in provider object
		/// </summary>
		/// <param name="cartItem">cartItem object (ShoppingCartItemInfo)</param>
		public void DeleteShoppingCartItem(object cartItem)
		{
			// Every member here hands the call to the built-in ShoppingCartItemInfoProvider.
			// Object arguments are cast to ShoppingCartItemInfo, so any other type throws on the
			// cast.
			ShoppingCartItemInfoProvider.DeleteShoppingCartItem((ShoppingCartItemInfo)cartItem);
		}


		/// <summary>
		/// Deletes shopping cart item info data in provider object
		/// </summary>
		/// <param name="cartItemGuid">cart item global unique identifier</param>
		public void DeleteShoppingCartItem(Guid cartItemGuid)
		{
			ShoppingCartItemInfoProvider.DeleteShoppingCartItem(cartItemGuid);
		}


		/// <summary>
		/// Deletes shopping cart item info data in provider object
		/// </summary>
		/// <param name="cartItemId">CartItemId object</param>
		public void DeleteShoppingCartItem(int cartItemId)
		{
			ShoppingCartItemInfoProvider.DeleteShoppingCartItem(cartItemId);
		}


		/// <summary>
		/// Sets specified cart item (insert or update - depending on whether object ID is set)
		/// </summary>
		/// <param name="cartItem">cartItem object (ShoppingCartItemInfo)</param>
		public void SetShoppingCartItemInfo(object cartItem)
		{
			// Whether this inserts or updates depends on the built-in provider, as described in
			// the summary above.
			ShoppingCartItemInfoProvider.SetShoppingCartItemInfo((ShoppingCartItemInfo)cartItem);
		}
		
		
		/// <summary>
		/// Gets shopping cart item info data in provider object
		/// </summary>
		/// <param name="cartItemGuid">cart item global unique identifier</param>
		public object GetShoppingCartItemInfo(Guid cartItemGuid)
		{
			return ShoppingCartItemInfoProvider.GetShoppingCartItemInfo(cartItemGuid);
		}


		/// <summary>
		/// Gets shopping cart item info data in provider object
		/// </summary>
		/// <param name="cartItemId">CartItemId object</param>
		public object GetShoppingCartItemInfo(int cartItemId)
		{
			return ShoppingCartItemInfoProvider.GetShoppingCartItemInfo(cartItemId);
		}


		/// <summary>
		/// Inserts or update value of specified cart item (insert or update - depending on whether object ID is set plus it inserts it
		/// plus it inserts options if there are any specified)
		/// </summary>
		/// <param name="cartItems">ArrayList containing shopping cart items (CartItemInfo objects), which are first containing IDs
		/// of result insert/update and second containing IDs of inserted options or NULL if there are no options</param>
		public void SetShoppingCartItems(System.Collections.ArrayList cartItems)
		{
			// The list is passed through unchanged; filling in the IDs of inserted items and
			// options is left to the built-in provider.
			ShoppingCartItemInfoProvider.SetShoppingCartItems(cartItems);
		}


		/// <summary>
		/// Gets shopping cart items of specified cart ID.
		/// </summary>
		/// <param name="cartId">Cart ID</param>
		public System.Data.DataSet GetShoppingCartItems(int cartId)
		{
			// Items are read from a cart here, while the FromOrder variants read the items of a
			// stored order.
			return ShoppingCartItemInfoProvider.GetShoppingCartItems(cartId);
		}


		/// <summary>
		/// Gets shopping cart items of specified order ID.
		/// </summary>
		/// <param name="orderId">Order ID</param>
		public DataSet GetShoppingCartItemsFromOrder(int orderId)
		{
			return ShoppingCartItemInfoProvider.GetShoppingCartItemsFromOrder(orderId);
		}


		/// <summary>
		/// Gets ArrayList of shopping cart items of specified cart ID. 
		/// </summary>
		/// <param name="cartId">Cart ID</param>
		public ArrayList GetShoppingCartItemList(int cartId)
		{
			// The list variants return the same items as the DataSet variants above, but as an
			// ArrayList.
			return ShoppingCartItemInfoProvider.GetShoppingCartItemList(cartId);
		}


		/// <summary>
		/// Gets ArrayList of shopping cart items of specified order ID. 
		/// </summary>
		/// <param name="orderId">Order ID</param>
		public ArrayList GetShoppingCartItemListFromOrder(int orderId)
		{
			return ShoppingCartItemInfoProvider.GetShoppingCartItemListFromOrder(orderId);
		}


		#endregion
	}
}
