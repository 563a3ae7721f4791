using System;
using System.Data;
using System.Web;
using System.Collections;

using CMS.CMSHelper;
using CMS.GlobalHelper;
using CMS.SiteProvider;
using CMS.DataEngine;
using CMS.LicenseProvider;
using CMS.ExtendedControls;
using CMS.PortalEngine;
using CMS.TreeEngine;
using CMS.SettingsProvider;
using CMS.IECommerce;
using CMS.SettingsProviderLibrary;
using CMS.IDataConnectionLibrary;
using CMS.Ecommerce;
using CMS.Base;

namespace CMS.CMSEcommerce
{
    /// <summary>    
    /// Shopping cart provider.
    /// </summary>
    public static partial class ShoppingCartInfoProvider
    {
        #region "Variables"

        private static int? mShoppingCartExpiration;
        private static bool? mUseCurrentSKUData;
        private static bool? mEnableOrderItemEditing;

        #endregion


        #region "Properties"

        /// <summary>
        /// Gets or sets the shopping cart expiration (in days, all carts created before will be deleted).
        /// </summary>
        public static int ShoppingCartExpiration
        {
            get
            {
                // The setting is read once and cached; a missing or invalid value gives 30 days.
                if (mShoppingCartExpiration == null)
                {
                    int days = ValidationHelper.GetInteger(SettingsHelper.AppSettings["CMSShoppingCartExpirationPeriod"], 30);
                    mShoppingCartExpiration = days;
                }
                return mShoppingCartExpiration.Value;
            }
            set
            {
                mShoppingCartExpiration = value;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether to use current SKU data (update values to the current state).
        /// </summary>
        public static bool UseCurrentSKUData
        {
            get
            {
                if (mUseCurrentSKUData == null)
                {
                    mUseCurrentSKUData = ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSUseCurrentSKUData"], false);
                }
                return mUseCurrentSKUData.Value;
            }
            set
            {
                mUseCurrentSKUData = value;
            }
        }


        /// <summary>
        /// Gets or sets the enable order item editing.
        /// </summary>
        public static bool EnableOrderItemEditing
        {
            get
            {
                if (mEnableOrderItemEditing == null)
                {
                    // Item editing is always off when current SKU data is used, since edited order
                    // values would be overwritten.
                    mEnableOrderItemEditing = !UseCurrentSKUData && ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSEnableOrderItemEditing"], false);
                }

                return mEnableOrderItemEditing.Value;
            }
            set
            {
                mEnableOrderItemEditing = value;
            }
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Gets the shopping cart info object.
        /// </summary>
        /// <param name="shoppingCartId">shopping cart id</param>
        /// <returns>Returns an instance of the ShoppingCartInfo class that represents a single shopping cart.</returns>
        public static ShoppingCartInfo GetShoppingCartInfo(int shoppingCartId)
        {
            GeneralConnection gc = (GeneralConnection)ConnectionHelper.GetConnection();
            ShoppingCartInfo result = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = shoppingCartId;
            // Execute query
            DataSet ds = gc.ExecuteQuery("ecommerce.shoppingcart.select", parameters);
            // An empty result returns null and no items are loaded.
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = CreateShoppingCartInfo(ds.Tables[0].Rows[0]);
                // Load cart items
                result.CartItems = ShoppingCartItemInfoProvider.GetShoppingCartItemList(shoppingCartId);
            }

            return result;
        }


        /// <summary>
        /// Gets the shopping cart info object.
        /// </summary>
        /// <param name="shoppingCartGUID">Shopping cart GUID</param>
        /// <returns>Returns an instance of the ShoppingCartInfo class that represents a single shopping cart.</returns>
        public static ShoppingCartInfo GetShoppingCartInfo(Guid shoppingCartGUID)
        {
            GeneralConnection gc = (GeneralConnection)ConnectionHelper.GetConnection();

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ShoppingCartGUID";
            parameters[0, 1] = shoppingCartGUID;
            // Execute query
            DataSet ds = gc.ExecuteQuery("ecommerce.shoppingcart.selectbyGUID", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                ShoppingCartInfo result = CreateShoppingCartInfo(ds.Tables[0].Rows[0]);
                // Load cart items
                result.CartItems = ShoppingCartItemInfoProvider.GetShoppingCartItemList(result.ShoppingCartID);
                return result;
            }

            return null;
        }


        /// <summary>
        /// Gets the shopping cart info object.
        /// </summary>
        /// <param name="userId">User which owns the shopping cart</param>
        /// <param name="siteName">Site name</param>
        /// <returns>Returns an instance of the ShoppingCartInfo class that represents a single shopping cart.</returns>
        public static ShoppingCartInfo GetShoppingCartInfo(int userId, string siteName)
        {
            GeneralConnection gc = (GeneralConnection)ConnectionHelper.GetConnection();
            // Prepare parameters
            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@ShoppingCartUserID";
            parameters[0, 1] = userId;
            parameters[1, 0] = "@SiteName";
            parameters[1, 1] = siteName;
            // Execute query
            DataSet ds = gc.ExecuteQuery("ecommerce.shoppingcart.selectbyUserIDAndSiteName", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                //Get the first shopping cart from DataSet
                ShoppingCartInfo result = CreateShoppingCartInfo(ds.Tables[0].Rows[0]);
                //Load cart items
                result.CartItems = ShoppingCartItemInfoProvider.GetShoppingCartItemList(result.ShoppingCartID);
                //If DataSet contains more than one shopping cart, delete it. There should be only one shopping cart for particular UserID and SiteName.
                DeleteOlderShoppingCarts(ds);

                return result;
            }

            return null;
        }


        /// <summary>
        /// Gets the shopping cart info object.
        /// </summary>
        /// <param name="orderId">Order id</param>
        /// <returns>Returns an instance of the ShoppingCartInfo class that represents a single shopping cart.</returns>
        public static ShoppingCartInfo GetShoppingCartInfoFromOrder(int orderId)
        {
            OrderInfo orderInfo = null;
            ShoppingCartInfo result = null;

            // Get order info from database
            orderInfo = OrderInfoProvider.GetOrderInfo(orderId);

            if (orderInfo != null)
            {
                // Create new shopping cart from order
                result = CreateShoppingCartInfo(orderInfo.OrderSiteID);
                // The rebuilt cart is never loaded from a cart row, so its cart id stays unset and
                // evaluation treats it as unsaved.
                result.OrderId = orderInfo.OrderID;
                result.ShoppingCartCustomerID = orderInfo.OrderCustomerID;
                result.ShoppingCartCurrencyID = orderInfo.OrderCurrencyID;
                result.ShoppingCartPaymentOptionID = orderInfo.OrderPaymentOptionID;
                result.ShoppingCartShippingOptionID = orderInfo.OrderShippingOptionID;
                result.ShoppingCartDiscountCouponID = orderInfo.OrderDiscountCouponID;
                result.ShoppingCartBillingAddressID = orderInfo.OrderBillingAddressID;
                result.ShoppingCartShippingAddressID = orderInfo.OrderShippingAddressID;
                result.ShoppingCartCompanyAddressID = orderInfo.OrderCompanyAddressID;
                result.ShoppingCartNote = orderInfo.OrderNote;
                result.ShoppingCartSiteID = orderInfo.OrderSiteID;

                // Load user info
                if (result.CustomerInfoObj != null)
                {
                    result.UserInfoObj = UserInfoProvider.GetUserInfo(result.CustomerInfoObj.CustomerUserID);
                }

                // Load custom data
                result.ShoppingCartCustomData.LoadData(orderInfo.OrderCustomData.GetData());

                // Load cart items
                result.CartItems = ShoppingCartItemInfoProvider.GetShoppingCartItemListFromOrder(orderId);

                // Re-create Order SKU Items list
                result.ReloadOrderSKUItems();

                // This flag makes pricing keep discount levels that are no longer valid and
                // changes the stock messages.
                result.IsCreatedFromOrder = true;
            }

            return result;
        }


        /// <summary>
        /// Sets (updates or inserts) specified shopping cart info.
        /// </summary>
        /// <param name="shoppingCart">Shopping cart to set</param>
        public static void SetShoppingCartInfo(ShoppingCartInfo shoppingCart)
        {
            if (shoppingCart != null)
            {
                // Update serialized custom data
                shoppingCart.UpdateShoppingCartCustomData();

                int shoppingCartId = shoppingCart.ShoppingCartID;
                // A positive id whose cart no longer exists is reset to 0, so the cart is inserted
                // as a new row instead of updating a missing one.
                if (shoppingCartId > 0)
                {
                    // Get existing shopping cart
                    ShoppingCartInfo existingCart = GetShoppingCartInfo(shoppingCartId);
                    if (existingCart == null)
                    {
                        // Object doesn't exist in database
                        shoppingCart.ShoppingCartID = 0;
                    }
                }
                // Update last refresh time
                shoppingCart.ShoppingCartLastUpdate = DateTime.Now;

                // Save to the database
                if (shoppingCart.ShoppingCartID > 0)
                {
                    shoppingCart.Update();
                }
                else
                {
                    shoppingCart.Insert();
                }
            }
            else
            {
                throw new Exception("[ShoppingCartInfoProvider.SetShoppingCartInfo]: No ShoppingCartInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified shopping cart info.
        /// </summary>
        /// <param name="shoppingCartObj">Shopping cart to delete</param>
        public static void DeleteShoppingCartInfo(ShoppingCartInfo shoppingCartObj)
        {
            if (shoppingCartObj != null)
            {
                // Items are deleted before the cart row, so no item is left pointing at a missing
                // cart.
                DeleteShoppingCartItems(shoppingCartObj.ShoppingCartID);
                shoppingCartObj.Delete();
            }
        }


        /// <summary>
        /// Deletes specified shopping cart info.
        /// </summary>
        /// <param name="shoppingCartId">Shopping cart to delete id</param>
        public static void DeleteShoppingCartInfo(int shoppingCartId)
        {
            ShoppingCartInfo obj = GetShoppingCartInfo(shoppingCartId);
            DeleteShoppingCartInfo(obj);
        }


        /// <summary>
        /// Deletes specified shopping cart info.
        /// </summary>
        /// <param name="shoppingCartGuid">Shopping cart to delete GUID</param>
        public static void DeleteShoppingCartInfo(Guid shoppingCartGuid)
        {
            ShoppingCartInfo obj = GetShoppingCartInfo(shoppingCartGuid);
            DeleteShoppingCartInfo(obj);
        }


        /// <summary>
        /// Deletes shopping cart for specific user at specific site.
        /// </summary>
        /// <param name="userId">User which owns the shopping cart</param>
        /// <param name="siteName">Site name</param>
        public static void DeleteShoppingCartInfo(int userId, string siteName)
        {
            ShoppingCartInfo obj = GetShoppingCartInfo(userId, siteName);
            DeleteShoppingCartInfo(obj);
        }


        /// <summary>
        /// Deletes all cart items of the specified cart.
        /// </summary>
        /// <param name="cartId">Cart ID</param>
        public static void DeleteShoppingCartItems(int cartId)
        {
            DataSet cartItems = ShoppingCartItemInfoProvider.GetShoppingCartItems(cartId);

            if (!DataHelper.DataSourceIsEmpty(cartItems))
            {
                // Delete all cart items
                int itemId;
                foreach (DataRow itemRow in cartItems.Tables[0].Rows)
                {
                    itemId = ValidationHelper.GetInteger(itemRow["CartItemID"], 0);
                    ShoppingCartItemInfoProvider.DeleteShoppingCartItem(itemId);
                }
            }
        }


        /// <summary>
        /// Gets shopping carts DataSet which are expired (by a specific period of inactivity).
        /// </summary>
        /// <returns> Returns DataSet with expired shopping carts.</returns>
        public static DataSet GetExpiredShoppingCarts()
        {
            GeneralConnection gc = (GeneralConnection)ConnectionHelper.GetConnection();
            // Prepare parameters
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ShoppingCartLastUpdate";
            // Carts last updated before now minus the expiration period in days count as expired.
            // Example: with 30 days, anything untouched for over a month.
            parameters[0, 1] = DateTime.Now.AddDays(-ShoppingCartExpiration);

            // Execute query
            return gc.ExecuteQuery("ecommerce.shoppingcart.selectexpired", parameters);
        }


        /// <summary>
        /// Clears references to the user-related objects such as VAT or shipping option.
        /// </summary>
        /// <param name="shoppingCart">Shopping cart to be cleared</param>
        public static void ClearShoppingCartPrivateData(ShoppingCartInfo shoppingCart)
        {
            if (shoppingCart != null)
            {
                shoppingCart.ShoppingCartCustomerID = 0;
                shoppingCart.ShoppingCartShippingOptionID = 0;
                shoppingCart.ShoppingCartPaymentOptionID = 0;
                shoppingCart.PaymentGatewayCustomData = null;
                shoppingCart.ShoppingCartBillingAddressID = 0;
                shoppingCart.ShoppingCartCompanyAddressID = 0;
                shoppingCart.ShoppingCartShippingAddressID = 0;
                shoppingCart.ShoppingCartDiscountCouponID = 0;
                shoppingCart.ShoppingCartNote = "";
                // Only the references are cleared; the items stay in the cart and the flag records
                // that this happened.
                shoppingCart.PrivateDataCleared = true;
            }
        }


        /// <summary>
        /// Removes all items from the shopping cart.
        /// </summary>
        /// <param name="shoppingCart">Shopping cart to be emptied</param>
        public static void EmptyShoppingCart(ShoppingCartInfo shoppingCart)
        {
            if ((shoppingCart != null) && (shoppingCart.CartItems != null))
            {
                // The first item is removed from the list on every pass, so the loop ends once the
                // list is empty.
                while (shoppingCart.CartItems.Count != 0)
                {
                    // Delete item info
                    ShoppingCartItemInfo item = (ShoppingCartItemInfo)(shoppingCart.CartItems[0]);
                    shoppingCart.RemoveShoppingCartItem(item.CartItemGUID);

                    ShoppingCartItemInfoProvider.DeleteShoppingCartItem(item);
                }
            }
        }


        /// <summary>
        /// Actualizes SKU available items.
        /// </summary>
        /// <param name="shoppingCart">Shopping cart object</param>
        public static void ActualizeSKUAvailableItems(ShoppingCartInfo shoppingCart)
        {
            if (shoppingCart != null)
            {
                SKUInfo skuObj;

                foreach (ShoppingCartItemInfo ci in shoppingCart.CartItems)
                {
                    skuObj = SKUInfoProvider.GetSKUInfo(ci.SKUID);

                    if (skuObj != null)
                    {
                        // Stock may go negative here; the units are subtracted with no lower
                        // bound.
                        skuObj.SKUAvailableItems = skuObj.SKUAvailableItems - ci.CartItemUnits;
                        SKUInfoProvider.SetSKUInfo(skuObj);
                    }
                }
            }
        }


        /// <summary>
        /// Adds or updates order info based on shopping cart info data.
        /// </summary>
        /// <param name="shoppingCart">Shopping cart info</param>
        public static void SetOrder(ShoppingCartInfo shoppingCart)
        {
            // Do not allow creation of order for guest
            if (shoppingCart.ShoppingCartCustomerID == 0)
            {
                return;
            }

            OrderInfo orderInfo = null;
            if (shoppingCart.OrderId > 0)
            {
                // Get existing order
                orderInfo = OrderInfoProvider.GetOrderInfo(shoppingCart.OrderId);
            }
            // An order id that no longer loads starts a new order, so the new id replaces the
            // cart's stale one below.
            if (orderInfo == null)
            {
                // Create new order
                orderInfo = new OrderInfo();
            }

            // Set info object properties
            orderInfo.OrderCustomerID = shoppingCart.ShoppingCartCustomerID;
            orderInfo.OrderCurrencyID = shoppingCart.ShoppingCartCurrencyID;
            orderInfo.OrderBillingAddressID = shoppingCart.ShoppingCartBillingAddressID;
            orderInfo.OrderPaymentOptionID = shoppingCart.ShoppingCartPaymentOptionID;
            orderInfo.OrderShippingAddressID = shoppingCart.ShoppingCartShippingAddressID;
            orderInfo.OrderShippingOptionID = shoppingCart.ShoppingCartShippingOptionID;
            orderInfo.OrderSiteID = shoppingCart.ShoppingCartSiteID;
            orderInfo.OrderNote = shoppingCart.ShoppingCartNote;
            orderInfo.OrderDiscountCouponID = shoppingCart.ShoppingCartDiscountCouponID;
            orderInfo.OrderCompanyAddressID = shoppingCart.ShoppingCartCompanyAddressID;
            // Most recent order items data
            orderInfo.OrderCustomData.LoadData(shoppingCart.ShoppingCartCustomData.GetData());
            // The order total is the rounded cart total, while shipping and tax are stored
            // unrounded.
            orderInfo.OrderTotalPrice = shoppingCart.RoundedTotalPrice;
            orderInfo.OrderTotalShipping = shoppingCart.TotalShipping;
            orderInfo.OrderTotalTax = shoppingCart.TotalTax;

            // Date, creator and first status are set only for a new order, so editing an order
            // keeps its original values.
            if (orderInfo.OrderID == 0)
            {
                // Set data only for new order
                orderInfo.OrderDate = DateTime.Now;
                orderInfo.OrderCompletedByUserID = shoppingCart.ShoppingCartUserID;
                OrderStatusInfo defaultOrderStatus = OrderStatusInfoProvider.GetFirstEnabledStatus();
                orderInfo.OrderStatusID = (defaultOrderStatus != null) ? defaultOrderStatus.StatusID : 0;
            }

            // Save order to database
            OrderInfoProvider.SetOrderInfo(orderInfo);
            // Set invoice number to ID
            orderInfo.OrderInvoiceNumber = orderInfo.OrderID.ToString();
            OrderInfoProvider.SetOrderInfo(orderInfo);

            // Order items are replaced wholesale: all old ones are deleted, then every cart item
            // with a SKU is inserted again.
            if (shoppingCart.OrderId > 0)
            {
                // Delete all order items
                OrderItemInfoProvider.DeleteAllOrderItems(shoppingCart.OrderId);
            }

            // Save all items
            OrderItemInfo orderItemInfo;
            foreach (ShoppingCartItemInfo item in shoppingCart.CartItems)
            {
                if (item.SKUObj != null)
                {
                    // Set info object properties
                    orderItemInfo = new OrderItemInfo();
                    orderItemInfo.OrderItemSKUID = item.SKUID;
                    orderItemInfo.OrderItemOrderID = orderInfo.OrderID;
                    orderItemInfo.OrderItemSKUName = item.SKUObj.SKUName;
                    // Set product count
                    orderItemInfo.OrderItemUnitCount = item.CartItemUnits;
                    // Set product unit price (item price without tax)
                    orderItemInfo.OrderItemUnitPrice = item.SKUObj.SKUPrice;
                    // Store product custom data
                    orderItemInfo.OrderItemCustomData.LoadData(item.CartItemCustomData.GetData());
                    // Set GUID 
                    orderItemInfo.OrderItemGUID = item.CartItemGUID;
                    orderItemInfo.OrderItemParentGUID = item.CartItemParentGUID;
                    // Copy all catalog fields
                    foreach (string column in item.ColumnNames)
                    {
                        orderItemInfo.SetValue(column, item.GetValue(column));
                    }

                    // Save order item to database
                    try
                    {
                        OrderItemInfoProvider.SetOrderItemInfo(orderItemInfo);
                    }
                    catch (Exception ex)
                    {
                        // Deletes order from database if saving of the items se not successful
                        OrderInfoProvider.DeleteOrderInfo(orderInfo.OrderID);

                        // Re-throw the exception and pass it to the calling code
                        throw ex;
                    }
                }
            }

            #region "Addresses"

            bool isShippingAddress = (shoppingCart.ShoppingCartBillingAddressID == shoppingCart.ShoppingCartShippingAddressID);
            bool isCompanyAddress = (shoppingCart.ShoppingCartBillingAddressID == shoppingCart.ShoppingCartCompanyAddressID);

            // Billing address flags are updated only when billing is also the shipping or company
            // address; the company flag is written only when a company address is set.
            if (isShippingAddress || isCompanyAddress)
            {
                // Update billing address if it's also shipping address or company address
                AddressInfo ai = AddressInfoProvider.GetAddressInfo(shoppingCart.ShoppingCartBillingAddressID);
                ai.AddressIsShipping = isShippingAddress;

                if (shoppingCart.ShoppingCartCompanyAddressID > 0)
                {
                    ai.AddressIsCompany = isCompanyAddress;
                }

                // Update info object
                AddressInfoProvider.SetAddressInfo(ai);
            }

            // Generate invoice
            orderInfo.OrderInvoice = OrderInfoProvider.GetInvoice(orderInfo.OrderID, orderInfo.OrderSiteID);

            // Set final updates
            OrderInfoProvider.SetOrderInfo(orderInfo);
            // Stock is reduced by every cart line each time an order is saved; deleting the earlier
            // order items above returned their units.
            shoppingCart.OrderId = orderInfo.OrderID;

            // Update SKU available items count
            ActualizeSKUAvailableItems(shoppingCart);

            #endregion
        }


        /// <summary>
        /// Evaluates the shopping cart content.
        /// </summary>
        /// <param name="shoppingCart">Shopping cart for evaluation</param>
        public static void EvaluateShoppingCartContent(ShoppingCartInfo shoppingCart)
        {
            EvaluateShoppingCartContent(shoppingCart, false);
        }


        /// <summary>
        /// Evaluates the shopping cart content.
        /// </summary>
        /// <param name="shoppingCart">Shopping cart for evaluation</param>
        /// <param name="evaluateForInvoice">Indicates whether the logic should be evaluated for the invoice instead of order</param>
        public static void EvaluateShoppingCartContent(ShoppingCartInfo shoppingCart, bool evaluateForInvoice)
        {
            if (shoppingCart == null)
            {
                throw new Exception("[ShoppingCartInfoProvider.EvaluateShoppingCartContent]: No shopping cart given.");
            }

            DebugHelper.SetContext("ShoppingCart");

            // Create a new content table and set the appropriate columns
            DataTable table = ShoppingCartInfo.CreateContentTable();
            // Create a new tax table and set the appropriate columns
            DataTable taxTable = ShoppingCartInfo.CreateTaxTable();

            // Check if order has been already saved (not just to shopping cart)
            bool orderExists = (ShoppingCartInfoProvider.GetShoppingCartInfo(shoppingCart.ShoppingCartID) != null);

            // The cached per-SKU tables are cleared before the items are reloaded and checked, so
            // the availability checks below read fresh values.
            shoppingCart.ClearShoppingCartHashtables();

            if ((shoppingCart.CartItems != null) && (shoppingCart.CartItems.Count > 0))
            {
                // Get the cart's tax classes
                DataSet taxClasses = TaxClassInfoProvider.GetTaxClassesForCart(shoppingCart);
                DataView taxClassesView = null;

                if (!DataHelper.DataSourceIsEmpty(taxClasses))
                {
                    taxClassesView = taxClasses.Tables[0].DefaultView;
                }

                // Get the selected state's tax classes
                DataSet stateTaxClasses = TaxClassInfoProvider.GetStateTaxClassesForCart(shoppingCart);
                DataView stateTaxClassesView = null;

                if (!DataHelper.DataSourceIsEmpty(stateTaxClasses))
                {
                    stateTaxClassesView = stateTaxClasses.Tables[0].DefaultView;
                }

                // Flags
                bool zeroTaxIfIDSupplied = (shoppingCart.CustomerInfoObj != null) && (shoppingCart.CustomerInfoObj.CustomerTaxRegistrationID != "");

                // Reset items not available flag
                shoppingCart.ItemsNotAvailable = false;

                // Get new shopping cart item SKU data
                ReloadShoppingCartItemSKUData(shoppingCart, evaluateForInvoice);

                // check that cart items are available
                foreach (ShoppingCartItemInfo ci in shoppingCart.CartItems)
                {
                    string itemError = "";
                    if (shoppingCart.CheckAvailableItems && (ci.SKUObj != null))
                    {
                        if (!ci.SKUObj.SKUEnabled)
                        {
                            itemError = ResHelper.GetString("Ecommerce.UpdateShoppingCart.ProductDisabled");
                            shoppingCart.ItemsNotAvailable = true;
                        }
                        else if (ci.SKUObj.SKUSellOnlyAvailable)
                        {
                            // A negative available count means the cart holds more units of this
                            // SKU than stock allows; a missing entry counts as 0.
                            int availableSKUs = ValidationHelper.GetInteger(shoppingCart.CartAvailableSKUs[ci.SKUID], 0);
                            if (availableSKUs < 0)
                            {
                                shoppingCart.ItemsNotAvailable = true;
                                // Display correct message for again added products 
                                if ((ci.IsProductOption) || (ci.ProductOptions.Count > 0) || (ValidationHelper.GetInteger(shoppingCart.CartSKUOccurences[ci.SKUID], 0) > 1))
                                {
                                    // Set message about additional item in shopping cart have been removed
                                    if (shoppingCart.IsCreatedFromOrder)
                                    {
                                        itemError += String.Format(ResHelper.GetString("Ecommerce.OrderItems.MaximumAvailableQuantity"), ci.SKUObj.SKUAvailableItems);
                                    }
                                    else
                                    {
                                        itemError += String.Format(ResHelper.GetString("Ecommerce.UpdateShoppingCart.MaximumAvailableQuantity"), ci.SKUObj.SKUAvailableItems);
                                    }

                                }
                                else
                                {
                                    // Set message if item wasn't available at all at time of first adding
                                    if (shoppingCart.IsCreatedFromOrder)
                                    {
                                        itemError += String.Format(ResHelper.GetString("Ecommerce.OrderItems.ItemsNotAvailable"), ci.SKUObj.SKUAvailableItems);
                                    }
                                    else
                                    {
                                        itemError += String.Format(ResHelper.GetString("Ecommerce.UpdateShoppingCart.ItemsNotAvailable"), ci.SKUObj.SKUAvailableItems);
                                    }

                                    // Update units in shopping cart only for originaly added items 
                                    ci.CartItemUnits = ci.SKUObj.SKUAvailableItems + ValidationHelper.GetInteger(shoppingCart.OrderSKUItems[ci.SKUID], 0);
                                    if (orderExists)
                                    {
                                        ShoppingCartItemInfoProvider.SetShoppingCartItemInfo(ci);
                                    }
                                }
                            }
                            else if (ci.CartItemUnits == 0)
                            {
                                shoppingCart.ItemsNotAvailable = true;
                                // Item available after update
                                if (availableSKUs > 0)
                                {
                                    itemError += String.Format(ResHelper.GetString("Ecommerce.UpdateShoppingCart.IncreaseProductNumber"), ci.SKUObj.SKUAvailableItems);
                                }
                                // Item no more available
                                else
                                {
                                    itemError += ResHelper.GetString("Ecommerce.UpdateShoppingCart.ProductDisabled");
                                }
                            }
                        }
                    }

                    // Evaluate cart content
                    double itemPrice = (ci.SKUObj != null) ? ci.SKUObj.SKUPrice : 0;
                    double itemPriceAfterDiscount = GetSKUPriceAfterDiscount(shoppingCart, ci, shoppingCart.DiscountCouponInfoObj, shoppingCart.DiscountLevelInfoObj);
                    // The discount is per unit, in the main currency, before tax. Example: price
                    // 100, reduced price 72, discount 28.
                    double discount = itemPrice - itemPriceAfterDiscount;

                    // Initial price for tax summary computation
                    double taxSummaryPrice = itemPriceAfterDiscount;

                    // Handle taxes for each item
                    double itemTaxValue = 0;
                    double taxValue = 0;
                    bool isFlatValue = false;
                    // This list holds the tax class ids already charged as state taxes, so the
                    // regular taxes below skip those classes and never charge one twice.
                    ArrayList classes = new ArrayList();

                    // Add state taxes if available
                    if (stateTaxClassesView != null)
                    {
                        // The row filter is set on the shared view for each item, so the loop
                        // below sees only this SKU's rows for the selected state.
                        stateTaxClassesView.RowFilter = "SKUID = " + ci.SKUID + " AND StateID = " + shoppingCart.StateID;

                        foreach (DataRowView row in stateTaxClassesView)
                        {
                            // Handle tax ID exemptions
                            if ((zeroTaxIfIDSupplied) && (ValidationHelper.GetBoolean(row["TaxClassZeroIfIDSupplied"], false)))
                            {
                                // An exempt class still adds a zero amount to the tax summary, so
                                // the class appears there.
                                itemTaxValue = 0;
                            }
                            else
                            {
                                taxValue = ValidationHelper.GetDouble(row["TaxValue"], 0);
                                isFlatValue = ValidationHelper.GetBoolean(row["IsFlatValue"], false);

                                itemTaxValue = TaxClassInfoProvider.GetTaxValue(itemPriceAfterDiscount, taxValue, isFlatValue);
                                // Each tax is computed on the discounted price and not on the
                                // running total, so taxes never compound. Example: 100 with 10%
                                // and 5% gives 115, not 115.5.
                                taxSummaryPrice += itemTaxValue;
                            }

                            // Update total tax summary
                            ShoppingCartInfo.AddTaxSummary(taxTable, row.Row, ExchangeTableInfoProvider.ApplyExchangeRate(itemTaxValue * ci.CartItemUnits, shoppingCart.ExchangeRate));

                            classes.Add(ValidationHelper.GetDouble(row["TaxClassID"], 0));
                        }
                    }

                    // Add regular VAT taxes if available
                    if (taxClassesView != null)
                    {
                        taxClassesView.RowFilter = "SKUID = " + ci.SKUID;

                        foreach (DataRowView row in taxClassesView)
                        {
                            // Add, if not in state taxes
                            if (!classes.Contains(ValidationHelper.GetDouble(row["TaxClassID"], 0)))
                            {
                                // Handle tax ID exemptions
                                if ((zeroTaxIfIDSupplied) && (ValidationHelper.GetBoolean(row["TaxClassZeroIfIDSupplied"], false)))
                                {
                                    itemTaxValue = 0;
                                }
                                else
                                {
                                    taxValue = ValidationHelper.GetDouble(row["TaxValue"], 0);
                                    isFlatValue = ValidationHelper.GetBoolean(row["IsFlatValue"], false);

                                    itemTaxValue = TaxClassInfoProvider.GetTaxValue(itemPriceAfterDiscount, taxValue, isFlatValue);
                                    taxSummaryPrice += itemTaxValue;
                                }

                                // Update total tax summary
                                ShoppingCartInfo.AddTaxSummary(taxTable, row.Row, ExchangeTableInfoProvider.ApplyExchangeRate(itemTaxValue * ci.CartItemUnits, shoppingCart.ExchangeRate));
                            }
                        }
                    }

                    // Add number of items to the total tax summary
                    double cartItemTotalPrice = taxSummaryPrice * ci.CartItemUnits;
                    // The original total keeps the main-currency value before the exchange rate is
                    // applied.
                    double cartItemTotalPriceOriginal = cartItemTotalPrice;
                    // This is the tax part of the line total. Example: a reduced price of 72 with
                    // 10% tax and 3 units gives (79.2 - 72) * 3 = 21.6.
                    double cartItemTotalTaxIncludedDiscounts = (taxSummaryPrice - itemPriceAfterDiscount) * ci.CartItemUnits;


                    // Convert number of items and tax included discounts to currency
                    cartItemTotalPrice = ExchangeTableInfoProvider.ApplyExchangeRate(cartItemTotalPrice, shoppingCart.ExchangeRate);
                    cartItemTotalTaxIncludedDiscounts = ExchangeTableInfoProvider.ApplyExchangeRate(cartItemTotalTaxIncludedDiscounts, shoppingCart.ExchangeRate);

                    // Set item price & discount values
                    discount = ExchangeTableInfoProvider.ApplyExchangeRate(discount, shoppingCart.ExchangeRate);
                    itemPrice = ExchangeTableInfoProvider.ApplyExchangeRate(itemPrice, shoppingCart.ExchangeRate);

                    // Add row to cart content table
                    DataRow contentRow = shoppingCart.CreateShoppingCartContentRow(table, ci, itemPrice, discount, cartItemTotalTaxIncludedDiscounts, cartItemTotalPrice,
                                                                                   cartItemTotalPriceOriginal, itemError);
                    table.Rows.Add(contentRow);
                }
            }

            // Store the content table in the cart info object
            shoppingCart.ShoppingCartContentTable = table;

            // Store the tax summary                
            shoppingCart.ShoppingCartTaxTable = taxTable;

            // This runs only when evaluation finishes normally, because nothing wraps the work in
            // a try/finally.
            DebugHelper.ReleaseContext();
        }
    
        #endregion


        #region "Private methods"

        /// <summary>
        /// Gets the sku price after discount.
        /// </summary>
        /// <param name="cart">Shopping cart instance</param>
        /// <param name="cartItem">Shopping cart item</param>
        /// <param name="dci">Discount coupon info</param>
        /// <param name="dli">Discount level info</param>
        private static double GetSKUPriceAfterDiscount(ShoppingCartInfo cart, ShoppingCartItemInfo cartItem, DiscountCouponInfo dci, DiscountLevelInfo dli)
        {
            if ((cart != null) && (cartItem != null) && (cartItem.SKUObj != null))
            {
                double result = 0;

                // Evaluate discount coupon
                double priceAfterDiscountCoupon = cartItem.SKUObj.SKUPrice;


                // Coupons skip product options and need a positive value and the SKU assigned to
                // that coupon; only then is the cart marked as having a coupon applied.
                if (!cartItem.IsProductOption && (dci != null) && (dci.DiscountCouponValue > 0) && (DiscountCouponInfoProvider.IsSKUAssignedToDiscountCoupon(cartItem.SKUObj.SKUID, dci.DiscountCouponID)))
                {
                    cart.IsDiscountCouponApplied = true;

                    // Calculate new price
                    if (dci.DiscountCouponIsFlatValue)
                    {
                        // A flat coupon subtracts its value from the unit price. Example: price
                        // 15, flat coupon 20 gives -5, which the check below raises to 0.
                        priceAfterDiscountCoupon = cartItem.SKUObj.SKUPrice - dci.DiscountCouponValue;
                    }
                    else
                    {
                        // A percentage coupon scales the price. Example: price 200, coupon 25
                        // gives 200 * (1 - 0.25) = 150.
                        priceAfterDiscountCoupon = cartItem.SKUObj.SKUPrice * (1 - dci.DiscountCouponValue / 100);
                    }

                    // Do not allow negative values
                    if ((cartItem.SKUObj.SKUPrice > 0) && (priceAfterDiscountCoupon < 0))
                    {
                        priceAfterDiscountCoupon = 0;
                    }
                }

                // Evaluate discount level
                double priceAfterDiscountLevel = cartItem.SKUObj.SKUPrice;
                if ((dli != null) && (dli.IsInDepartment(cartItem.SKUObj.SKUDepartmentID)))
                {
                    // Use discount level when re-counting order or when it is valid
                    if (cart.IsCreatedFromOrder || dli.IsValid)
                    {
                        // Evaluate applicable discount if it's associated with current user
                        if (dli.DiscountLevelValue > 0)
                        {
                            priceAfterDiscountLevel = cartItem.SKUObj.SKUPrice * (1 - dli.DiscountLevelValue / 100);

                            // Do not allow negative values
                            if ((cartItem.SKUObj.SKUPrice > 0) && (priceAfterDiscountLevel < 0))
                            {
                                priceAfterDiscountLevel = 0;
                            }
                        }
                    }
                }

                // Use lower price to compute the total                
                if ((priceAfterDiscountCoupon < priceAfterDiscountLevel) && (priceAfterDiscountCoupon != cartItem.SKUObj.SKUPrice))
                {
                    result = priceAfterDiscountCoupon;
                }
                else
                {
                    result = priceAfterDiscountLevel;
                }

                // Volume discounts cannot be applied to product options
                if (!cartItem.IsProductOption)
                {
                    // Evaluate volume discount
                    int skuUnits = ValidationHelper.GetInteger(cart.CartSKUItems[cartItem.SKUID], 0);
                    VolumeDiscountInfo vdi = VolumeDiscountInfoProvider.GetVolumeDiscountInfo(cartItem.SKUID, skuUnits);

                    if ((vdi != null) && (vdi.VolumeDiscountValue > 0))
                    {
                        double skuPriceBeforeVolumeDiscount = result;

                        //Evaluate price according to discount type.
                        if (vdi.VolumeDiscountIsFlatValue)
                        {
                            result -= vdi.VolumeDiscountValue;
                        }
                        else
                        {
                            // Example: a reduced price of 80 with a 10% volume discount gives 80 *
                            // 0.9 = 72; a flat discount of 5 would give 75.
                            result = result * (1 - vdi.VolumeDiscountValue / 100);
                        }

                        // Do not allow negative values
                        if ((skuPriceBeforeVolumeDiscount > 0) && (result < 0))
                        {
                            result = 0;
                        }
                    }
                }

                return result;
            }

            // A missing cart, item or SKU gives a price of 0, so that line is priced as free and
            // its discount equals the full item price.
            return 0;
        }


        /// <summary>
        /// Gets new shopping cart item SKU data.
        /// </summary>
        /// <param name="cart">Shopping cart with items</param>
        /// <param name="reloadForInvoice">Indicates whether the logic should be loaded for the invoice instead of order</param>
        private static void ReloadShoppingCartItemSKUData(ShoppingCartInfo cart, bool reloadForInvoice)
        {
            // The SKU ids are joined into one OR filter so that every SKU in the cart is fetched
            // with a single query. Example: ids 4 and 9 give "SKUID = 4 OR SKUID = 9".
            string skuIds = "";
            int skuCount = 0;
            foreach (ShoppingCartItemInfo cartItem in cart.CartItems)
            {
                // Add seperator
                if (skuCount > 0)
                {
                    skuIds += " OR ";
                }

                // Add SKUid
                skuIds += "SKUID = " + cartItem.SKUID;
                skuCount++;
            }

            DataSet ds = SKUInfoProvider.GetSKUs(skuIds, null);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                DataSet orderItems = null;
                bool anyOrderItemFound = false;

                // Get the latest data only if set to
                bool latestData = UseCurrentSKUData;
                bool orderOnlyAvailability = false;

                // Do not use latest data when creating invoice
                if (reloadForInvoice)
                {
                    latestData = false;
                }
                else
                {
                    // Use only the latest data for availability when using in order editing
                    if (cart.IsCreatedFromOrder && !latestData)
                    {
                        orderOnlyAvailability = true;
                    }
                }

                // Get order items, only if existing order and not only availability of SKUs is requested
                if (!orderOnlyAvailability && cart.IsCreatedFromOrder && !latestData)
                {
                    orderItems = ShoppingCartItemInfoProvider.GetShoppingCartItemsFromOrder(cart.OrderId);
                    anyOrderItemFound = !DataHelper.DataSourceIsEmpty(orderItems);
                }

                foreach (ShoppingCartItemInfo cartItem in cart.CartItems)
                {
                    // Get sku info
                    DataRow[] rows = ds.Tables[0].Select("SKUID=" + cartItem.SKUID);

                    if (rows.Length > 0)
                    {
                        // Update only SKUAvailableItems
                        if (orderOnlyAvailability)
                        {
                            if (cartItem.SKUObj != null)
                            {
                                cartItem.SKUObj.SKUAvailableItems = ValidationHelper.GetInteger(rows[0]["SKUAvailableItems"], 0);
                            }
                        }
                        else
                        {
                            // Create new SKU info
                            cartItem.SKUObj = new SKUInfo(rows[0]);

                            // Load data from order items
                            if (anyOrderItemFound)
                            {
                                // When a SKU appears in several order items, only the first
                                // matching row supplies the stored name and unit price.
                                DataRow[] orderRows = orderItems.Tables[0].Select("OrderItemSKUID =" + cartItem.SKUID);
                                if (orderRows.Length > 0)
                                {
                                    OrderItemInfo orderItem = new OrderItemInfo(orderRows[0]);

                                    // Use previous item name and price
                                    cartItem.SKUObj.SKUName = orderItem.OrderItemSKUName;
                                    // The stored unit price replaces the catalog price, so
                                    // discounts and taxes below are computed from what the order
                                    // recorded.
                                    cartItem.SKUObj.SKUPrice = orderItem.OrderItemUnitPrice;
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Deletes shopping carts which are stored in dataset.
        /// Doesn't delete the first shopping cart which is on the top of the dataset.
        /// </summary>
        /// <param name="ds">DataSet with shopping carts</param>
        private static void DeleteOlderShoppingCarts(DataSet ds)
        {
            // Only rows after the first are deleted, so the first row is the cart already returned
            // to the caller; with one row or none this does nothing.
            if ((ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 1))
            {
                for (int i = 1; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Delete shopping cart
                    int Id = ValidationHelper.GetInteger(ds.Tables[0].Rows[i]["ShoppingCartID"], 0);
                    // Each delete reloads the cart by id and removes its items before the cart row
                    // itself, so a row whose id reads as 0 finds no cart and is skipped.
                    ShoppingCartInfoProvider.DeleteShoppingCartInfo(Id);
                }
            }
        }
      
        #endregion
    }
}
