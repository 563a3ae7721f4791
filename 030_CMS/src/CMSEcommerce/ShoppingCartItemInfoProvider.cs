using System;
using System.Data;
using System.Collections;

using CMS.Ecommerce;
using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.SettingsProvider;

namespace CMS.CMSEcommerce
{
	/// <summary>
	/// Class providing ShoppingCartItemInfo management.
	/// </summary>
	public class ShoppingCartItemInfoProvider
	{
		/// <summary>
		/// Deletes specified shopping cart item.
		/// </summary>
		/// <param name="cartItem">Cart item to delete</param> 
		public static void DeleteShoppingCartItem(ShoppingCartItemInfo cartItem)
		{
			if (cartItem != null)
			{
				// Options are deleted from the parent's in-memory ProductOptions list, so options
				// not loaded onto the parent remain in the database.
				cartItem.Delete();

				foreach (ShoppingCartItemInfo option in cartItem.ProductOptions)
				{
					option.Delete();
				}
			}
		}


		/// <summary>
		/// Deletes shopping cart item with specified guid.
		/// </summary>
		/// <param name="cartItemGuid">cartItemGuid</param>
		public static void DeleteShoppingCartItem(Guid cartItemGuid)
		{
			ShoppingCartItemInfo cart = GetShoppingCartItemInfo(cartItemGuid);
			DeleteShoppingCartItem(cart);
		}


		/// <summary>
		/// Deletes shopping cart item with specified ID.
		/// </summary>
		/// <param name="cartItemId">Shopping cart item id</param>
		public static void DeleteShoppingCartItem(int cartItemId)
		{
			ShoppingCartItemInfo cart = GetShoppingCartItemInfo(cartItemId);
			DeleteShoppingCartItem(cart);
		}


		/// <summary>
		/// Sets (updates or inserts) specified shopping cart item.
		/// </summary>
		/// <param name="cartItem">Cart item to set</param>
		public static void SetShoppingCartItemInfo(ShoppingCartItemInfo cartItem)
		{
			// A cart item must belong to a saved cart (ShoppingCartID above zero); items rebuilt
			// from an order carry ShoppingCartID 0 and are rejected here until a cart ID is
			// assigned.
			if ((cartItem != null) && (cartItem.ShoppingCartID > 0))
			{
				// Create object with current XML data
				cartItem.SetValue("CartItemCustomData", cartItem.CartItemCustomData.GetData());

				// Update existing cart item
				if (cartItem.CartItemID > 0)
				{
					cartItem.Update();
				}
				// Insert new cart item as a child of cart
				else
				{
					cartItem.Insert();
				}
			}
			else
			{
				throw new Exception("[ShoppingCartItemInfoProvider.SetShoppingCartItemInfo]: No ShoppingCartItemInfo object set.");
			}
		}


		/// <summary>
		/// Returns shopping cart item with specified guid.
		/// </summary>
		/// <param name="cartItemGuid">Cart item guid</param>
		public static ShoppingCartItemInfo GetShoppingCartItemInfo(Guid cartItemGuid)
		{
			// Create new connection
			GeneralConnection connection = ConnectionHelper.GetConnection();
			
			object[,] parameters = new object[1, 3];
			parameters[0, 0] = "@CartItemGuid";
			parameters[0, 1] = cartItemGuid;

			DataSet ds = connection.ExecuteQuery("ecommerce.shoppingcartitem.selectbyGUID", parameters);
			if (!DataHelper.DataSourceIsEmpty(ds))
			{
				return new ShoppingCartItemInfo(ds.Tables[0].Rows[0]);
			}

			return null;
		}


		/// <summary>
		/// Returnes shopping cart item with specified id.
		/// </summary>
		/// <param name="cartItemId">Cart item id</param>
		public static ShoppingCartItemInfo GetShoppingCartItemInfo(int cartItemId)
		{
			// Create new connection
			GeneralConnection connection = ConnectionHelper.GetConnection();

			object[,] parameters = new object[1, 3];
			parameters[0, 0] = "@Id";
			parameters[0, 1] = cartItemId;

			DataSet ds = connection.ExecuteQuery("ecommerce.shoppingcartitem.select", parameters);
			if (!DataHelper.DataSourceIsEmpty(ds))
			{
				return new ShoppingCartItemInfo(ds.Tables[0].Rows[0]);
			}

			return null;
		}


		/// <summary>
		/// Sets list of cart items.
		/// </summary>
		/// <param name="cartItems">List of cart items</param>
		public static void SetShoppingCartItems(ArrayList cartItems)
		{
			if (cartItems != null)
			{
				foreach (ShoppingCartItemInfo item in cartItems)
				{
					SetShoppingCartItemInfo(item);
				}
			}
		}


		/// <summary>
		/// Returns all cart items stored in specified shopping cart.
		/// </summary>
		/// <param name="cartId">Id of customer's shopping cart</param>
		public static DataSet GetShoppingCartItems(int cartId)
		{
			// Create new connection
			GeneralConnection connection = ConnectionHelper.GetConnection();
			object[,] parameters = new object[1, 3];
			parameters[0, 0] = "@ShoppingCartID";
			parameters[0, 1] = cartId;
			return connection.ExecuteQuery("ecommerce.shoppingcart.selectItems", parameters);
		}


		/// <summary>
		/// Returns all cart items from specified order.
		/// </summary>
		/// <param name="orderId">Id of order</param>
		public static DataSet GetShoppingCartItemsFromOrder(int orderId)
		{
			// Create new connection
			GeneralConnection connection = ConnectionHelper.GetConnection();
			object[,] parameters = new object[1, 3];
			parameters[0, 0] = "@OrderID";
			parameters[0, 1] = orderId;
			return connection.ExecuteQuery("ecommerce.shoppingcart.selectItemsByOrderID", parameters);
		}


		/// <summary>
		/// Returns ArrayList of cart items of specific shopping cart.
		/// </summary>
		/// <param name="cartId">Shopping cart ID</param>
		public static ArrayList GetShoppingCartItemList(int cartId)
		{
			ArrayList items = new ArrayList();
			DataSet ds = GetShoppingCartItems(cartId);
			if (!DataHelper.DataSourceIsEmpty(ds))
			{
				foreach (DataRow dr in ds.Tables[0].Rows)
				{
					ShoppingCartItemInfo cartItem = new ShoppingCartItemInfo(dr);
					// Rows with zero or negative units are skipped, so they never reach the result
					// or the option nesting.
					if (cartItem.CartItemUnits > 0)
					{
						SKUInfo item = new SKUInfo(dr);
						cartItem.SKUObj = item;
						items.Add(cartItem);
					}
				}

				InitShoppingCartItems(items);
			}

			return items;
		}


		/// <summary>
		/// Returns ArrayList of cart items of specific order.
		/// </summary>
		/// <param name="orderId">Order ID</param>
		public static ArrayList GetShoppingCartItemListFromOrder(int orderId)
		{
			ArrayList items = new ArrayList();
			DataSet ds = GetShoppingCartItemsFromOrder(orderId);
			if (!DataHelper.DataSourceIsEmpty(ds))
			{
				foreach (DataRow dr in ds.Tables[0].Rows)
				{
					OrderItemInfo orderItem = new OrderItemInfo(dr);
					if (orderItem.OrderItemUnitCount > 0)
					{
						ShoppingCartItemInfo cartItem = new ShoppingCartItemInfo();

						// Load info about shoppingcartitem from orderitem
						cartItem.CartItemGUID = orderItem.OrderItemGUID;
						cartItem.CartItemParentGUID = orderItem.OrderItemParentGUID;
						cartItem.CartItemUnits = orderItem.OrderItemUnitCount;
						cartItem.SKUID = orderItem.OrderItemSKUID;
						// The rebuilt item belongs to no saved cart yet, so storing it requires
						// setting a real cart ID first.
						cartItem.ShoppingCartID = 0;
						cartItem.CartItemCustomData.LoadData(orderItem.OrderItemCustomData.GetData());

						// Every order item column is copied onto the cart item after the explicit
						// assignments, so a column sharing a name with one set above overrides it.
						foreach (string colName in orderItem.ColumnNames)
						{
							cartItem.SetValue(colName, orderItem.GetValue(colName));
						}
							
						SKUInfo item = new SKUInfo(dr);

						// Unless the shop is set to use current product data, the name and unit
						// price recorded on the order replace the product's present values.
						if (!ShoppingCartInfoProvider.UseCurrentSKUData)
						{
							item.SKUName = orderItem.OrderItemSKUName;
							item.SKUPrice = orderItem.OrderItemUnitPrice;
						}

						cartItem.SKUObj = item;
						items.Add(cartItem);
					}
				}

				InitShoppingCartItems(items);
			}

			return items;
		}


		/// <summary>
		/// Inits array list of shopping cart items (sets product options)
		/// </summary>
		/// <param name="cartItems">Shopping cart items</param>
		private static void InitShoppingCartItems(ArrayList cartItems)
		{
			if (cartItems != null)
			{
				ArrayList items = new ArrayList();

				int i = 0;
				while (i < cartItems.Count)
				{
					// Items with an empty parent GUID are top-level products; everything left
					// behind in cartItems after this loop is a product option waiting for its
					// parent.
					if (((ShoppingCartItemInfo)cartItems[i]).CartItemParentGUID == Guid.Empty)
					{
						items.Add((ShoppingCartItemInfo)cartItems[i]);
						// Removing shifts later items down one index, so i is advanced only when
						// nothing was removed; otherwise the next element would be skipped.
						cartItems.Remove(cartItems[i]);
					}
					else
					{
						i++;
					}
				}

				for (i = 0; i < items.Count; i++)
				{
					ShoppingCartItemInfo parent = (ShoppingCartItemInfo)items[i];
					foreach (ShoppingCartItemInfo child in cartItems)
					{
						if (child.CartItemParentGUID == parent.CartItemGUID)
						{
							// Each matching option is inserted right after its parent and i is
							// bumped past it, so the outer loop never treats an option as a parent
							// and the result lists each product followed by its options in their
							// original order.
							items.Insert(++i, child);
							// An option whose parent GUID matches no top-level item is never added
							// here and is dropped when cartItems is rebuilt below.
							parent.ProductOptions.Add(child);
						}
					}
				}

				// The same list instance is refilled rather than replaced, because callers hold
				// and return this reference.
				cartItems.Clear();
				foreach (ShoppingCartItemInfo item in items)
				{
					cartItems.Add(item);
				}
			}
		}
	}
}
