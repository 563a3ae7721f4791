using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.CMSEcommerce;
using CMS.Ecommerce;
using CMS.SiteProvider;
using CMS.SettingsProvider;

[assembly: RegisterObjectType(typeof(ShoppingCartInfo), ShoppingCartInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Shopping cart of a visitor or customer (table COM_ShoppingCart) with its items, evaluated into the content and tax tables its totals come from.
    /// </summary>
    [Serializable]
    public class ShoppingCartInfo : AbstractInfo<ShoppingCartInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.shoppingcart";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(null, OBJECT_TYPE, "ecommerce.shoppingcart", "ShoppingCartID", "ShoppingCartLastUpdate", "ShoppingCartGUID", null, null, null, "ShoppingCartSiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public ShoppingCartInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public ShoppingCartInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Creates the object from serialized data.
        /// </summary>
        public ShoppingCartInfo(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context, TYPEINFO)
        {
        }


        /// <summary>
        /// ShoppingCartID.
        /// </summary>
        public virtual int ShoppingCartID
        {
            get { return GetIntegerValue("ShoppingCartID", 0); }
            set { SetValue("ShoppingCartID", value); }
        }


        /// <summary>
        /// ShoppingCartGUID.
        /// </summary>
        public virtual Guid ShoppingCartGUID
        {
            get { return GetGuidValue("ShoppingCartGUID", Guid.Empty); }
            set { SetValue("ShoppingCartGUID", value); }
        }


        /// <summary>
        /// ShoppingCartUserID.
        /// </summary>
        public virtual int ShoppingCartUserID
        {
            get { return GetIntegerValue("ShoppingCartUserID", 0); }
            set { SetValue("ShoppingCartUserID", value); }
        }


        /// <summary>
        /// ShoppingCartSiteID.
        /// </summary>
        public virtual int ShoppingCartSiteID
        {
            get { return GetIntegerValue("ShoppingCartSiteID", 0); }
            set { SetValue("ShoppingCartSiteID", value); }
        }


        /// <summary>
        /// ShoppingCartLastUpdate.
        /// </summary>
        public virtual DateTime ShoppingCartLastUpdate
        {
            get { return GetDateTimeValue("ShoppingCartLastUpdate", DateTimeHelper.ZERO_TIME); }
            set { SetValue("ShoppingCartLastUpdate", value); }
        }


        /// <summary>
        /// ShoppingCartCurrencyID.
        /// </summary>
        public virtual int ShoppingCartCurrencyID
        {
            get { return GetIntegerValue("ShoppingCartCurrencyID", 0); }
            set { SetValue("ShoppingCartCurrencyID", value); }
        }


        /// <summary>
        /// ShoppingCartPaymentOptionID.
        /// </summary>
        public virtual int ShoppingCartPaymentOptionID
        {
            get { return GetIntegerValue("ShoppingCartPaymentOptionID", 0); }
            set { SetValue("ShoppingCartPaymentOptionID", value); }
        }


        /// <summary>
        /// ShoppingCartShippingOptionID.
        /// </summary>
        public virtual int ShoppingCartShippingOptionID
        {
            get { return GetIntegerValue("ShoppingCartShippingOptionID", 0); }
            set { SetValue("ShoppingCartShippingOptionID", value); }
        }


        /// <summary>
        /// ShoppingCartDiscountCouponID.
        /// </summary>
        public virtual int ShoppingCartDiscountCouponID
        {
            get { return GetIntegerValue("ShoppingCartDiscountCouponID", 0); }
            set { SetValue("ShoppingCartDiscountCouponID", value); }
        }


        /// <summary>
        /// ShoppingCartBillingAddressID.
        /// </summary>
        public virtual int ShoppingCartBillingAddressID
        {
            get { return GetIntegerValue("ShoppingCartBillingAddressID", 0); }
            set { SetValue("ShoppingCartBillingAddressID", value); }
        }


        /// <summary>
        /// ShoppingCartShippingAddressID.
        /// </summary>
        public virtual int ShoppingCartShippingAddressID
        {
            get { return GetIntegerValue("ShoppingCartShippingAddressID", 0); }
            set { SetValue("ShoppingCartShippingAddressID", value); }
        }


        /// <summary>
        /// ShoppingCartCustomerID.
        /// </summary>
        public virtual int ShoppingCartCustomerID
        {
            get { return GetIntegerValue("ShoppingCartCustomerID", 0); }
            set { SetValue("ShoppingCartCustomerID", value); }
        }


        /// <summary>
        /// ShoppingCartNote.
        /// </summary>
        public virtual string ShoppingCartNote
        {
            get { return GetStringValue("ShoppingCartNote", ""); }
            set { SetValue("ShoppingCartNote", value); }
        }


        /// <summary>
        /// ShoppingCartCompanyAddressID.
        /// </summary>
        public virtual int ShoppingCartCompanyAddressID
        {
            get { return GetIntegerValue("ShoppingCartCompanyAddressID", 0); }
            set { SetValue("ShoppingCartCompanyAddressID", value); }
        }


        /// <summary>
        /// Custom data of the object, kept in the column ShoppingCartCustomData.
        /// </summary>
        public virtual ContainerCustomData ShoppingCartCustomData
        {
            get
            {
                if (mShoppingCartCustomData == null)
                {
                    mShoppingCartCustomData = new ContainerCustomData();
                    mShoppingCartCustomData.LoadData(GetStringValue("ShoppingCartCustomData", ""));
                }
                return mShoppingCartCustomData;
            }
        }


        [NonSerialized]
        private ContainerCustomData mShoppingCartCustomData;

        /// <summary>
        /// Items of the cart, product options among them.
        /// </summary>
        public virtual ArrayList CartItems
        {
            get
            {
                return mCartItems ?? (mCartItems = new ArrayList());
            }
            set
            {
                mCartItems = value;
                ClearShoppingCartHashtables();
            }
        }


        [NonSerialized]
        private ArrayList mCartItems;


        /// <summary>
        /// Customer of the cart (ShoppingCartCustomerID), null for none.
        /// </summary>
        public virtual CustomerInfo CustomerInfoObj
        {
            get
            {
                return CustomerInfoProvider.GetCustomerInfo(ShoppingCartCustomerID);
            }
        }


        /// <summary>
        /// Country the taxes are computed for: that of the billing address, else the customer's.
        /// </summary>
        public virtual int CountryID
        {
            get
            {
                AddressInfo address = AddressInfoProvider.GetAddressInfo(ShoppingCartBillingAddressID);
                CustomerInfo customer = CustomerInfoObj;
                return (address != null) ? address.AddressCountryID : ((customer != null) ? customer.CustomerCountryID : 0);
            }
        }


        /// <summary>
        /// State the taxes are computed for: that of the billing address, else the customer's.
        /// </summary>
        public virtual int StateID
        {
            get
            {
                AddressInfo address = AddressInfoProvider.GetAddressInfo(ShoppingCartBillingAddressID);
                CustomerInfo customer = CustomerInfoObj;
                return (address != null) ? address.AddressStateID : ((customer != null) ? customer.CustomerStateID : 0);
            }
        }


        /// <summary>
        /// Site name of the cart (ShoppingCartSiteID).
        /// </summary>
        public virtual string SiteName
        {
            get
            {
                SiteInfo site = SiteInfoProvider.GetSiteInfo(ShoppingCartSiteID);
                return (site != null) ? site.SiteName : null;
            }
            set
            {
                SiteInfo site = SiteInfoProvider.GetSiteInfo(value);
                ShoppingCartSiteID = (site != null) ? site.SiteID : 0;
            }
        }


        private double? mExchangeRate;

        /// <summary>
        /// Rate from the main currency to the cart's currency (ShoppingCartCurrencyID): the rate set, else the
        /// current valid rate of that currency, 1 for the main currency or none.
        /// </summary>
        public virtual double ExchangeRate
        {
            set
            {
                mExchangeRate = value;
            }
            get
            {
                if (mExchangeRate.HasValue)
                {
                    return mExchangeRate.Value;
                }
                CurrencyInfo currency = CurrencyInfoProvider.GetCurrencyInfo(ShoppingCartCurrencyID);
                return ((currency == null) || currency.CurrencyIsMain) ? 1 : CurrencyInfoProvider.GetCurrentValidExchangeRate(currency.CurrencyID);
            }
        }


        /// <summary>
        /// Content table of the evaluated cart (CreateContentTable), a row per item.
        /// </summary>
        public virtual DataTable ShoppingCartContentTable { get; set; }


        /// <summary>
        /// Tax table of the evaluated cart (CreateTaxTable), a row per tax class.
        /// </summary>
        public virtual DataTable ShoppingCartTaxTable { get; set; }


        /// <summary>
        /// Total tax of the cart in its currency: the sum of the tax table.
        /// </summary>
        public virtual double TotalTax
        {
            get
            {
                return Sum(ShoppingCartTaxTable, "TaxClassSummary");
            }
        }


        /// <summary>
        /// Total price of the items with their taxes in the cart's currency: the sum of the content table.
        /// </summary>
        public virtual double TotalItemsPrice
        {
            get
            {
                return Sum(ShoppingCartContentTable, "Subtotal");
            }
        }


        /// <summary>
        /// Total price of the items with their taxes in the main currency.
        /// </summary>
        public virtual double TotalItemsPriceDefaultCurrency
        {
            get
            {
                return Sum(ShoppingCartContentTable, "SubtotalInMainCurrency");
            }
        }


        /// <summary>
        /// Shipping of the cart in its currency (ShippingOptionInfoProvider.CalculateShipping, free from the site's limit on).
        /// </summary>
        public virtual double TotalShipping
        {
            get
            {
                SiteInfo site = SiteInfoProvider.GetSiteInfo(ShoppingCartSiteID);
                return ExchangeTableInfoProvider.ApplyExchangeRate(ShippingOptionInfoProvider.CalculateShipping(this, (site != null) ? site.SiteName : null), ExchangeRate);
            }
        }


        /// <summary>
        /// Total price of the cart in its currency: the items with their taxes and the shipping.
        /// </summary>
        public virtual double TotalPrice
        {
            get
            {
                return TotalItemsPrice + TotalShipping;
            }
        }


        /// <summary>
        /// ID of the order the cart was made into or rebuilt from (0 for none).
        /// </summary>
        public virtual int OrderId { get; set; }


        /// <summary>
        /// True for a cart rebuilt from an order (GetShoppingCartInfoFromOrder).
        /// </summary>
        public virtual bool IsCreatedFromOrder { get; set; }


        /// <summary>
        /// True when the last evaluation found an item that is disabled or not available in the wanted units.
        /// </summary>
        public virtual bool ItemsNotAvailable { get; set; }


        /// <summary>
        /// Whether the evaluation checks that the products are enabled and available (true by default).
        /// </summary>
        public virtual bool CheckAvailableItems
        {
            get { return mCheckAvailableItems; }
            set { mCheckAvailableItems = value; }
        }

        private bool mCheckAvailableItems = true;


        /// <summary>
        /// True when the last evaluation applied the discount coupon to an item.
        /// </summary>
        public virtual bool IsDiscountCouponApplied { get; set; }


        /// <summary>
        /// True once the customer's references were cleared (ShoppingCartInfoProvider.ClearShoppingCartPrivateData).
        /// </summary>
        public virtual bool PrivateDataCleared { get; set; }


        /// <summary>
        /// Data of the payment gateway for the cart.
        /// </summary>
        public virtual Hashtable PaymentGatewayCustomData { get; set; }


        /// <summary>
        /// User of the cart, read from ShoppingCartUserID when not set.
        /// </summary>
        public virtual UserInfo UserInfoObj
        {
            get { return mUserInfoObj ?? (mUserInfoObj = UserInfoProvider.GetUserInfo(ShoppingCartUserID)); }
            set { mUserInfoObj = value; }
        }

        [NonSerialized]
        private UserInfo mUserInfoObj;


        /// <summary>
        /// Currency of the cart (ShoppingCartCurrencyID), else the main currency.
        /// </summary>
        public virtual CurrencyInfo CurrencyInfoObj
        {
            get { return CurrencyInfoProvider.GetCurrencyInfo(ShoppingCartCurrencyID) ?? CurrencyInfoProvider.GetMainCurrency(); }
        }


        /// <summary>
        /// Discount coupon of the cart (ShoppingCartDiscountCouponID).
        /// </summary>
        public virtual DiscountCouponInfo DiscountCouponInfoObj
        {
            get { return DiscountCouponInfoProvider.GetDiscountCouponInfo(ShoppingCartDiscountCouponID); }
        }


        /// <summary>
        /// Discount level of the cart: the one of the cart's customer (column CustomerDiscountLevelID).
        /// </summary>
        public virtual DiscountLevelInfo DiscountLevelInfoObj
        {
            get
            {
                CustomerInfo customer = CustomerInfoObj;
                return (customer == null) ? null : DiscountLevelInfoProvider.GetDiscountLevelInfo(customer.GetIntegerValue("CustomerDiscountLevelID", 0));
            }
        }


        /// <summary>
        /// Units of each product in the cart (SKUID: units of all its items).
        /// </summary>
        public virtual Hashtable CartSKUItems
        {
            get { EnsureHashtables(); return mCartSKUItems; }
        }


        /// <summary>
        /// Units of each product left after the cart (SKUID: its available units, plus those of the cart's order,
        /// minus the cart's units); negative when the cart wants more than the stock.
        /// </summary>
        public virtual Hashtable CartAvailableSKUs
        {
            get { EnsureHashtables(); return mCartAvailableSKUs; }
        }


        /// <summary>
        /// Number of items of each product in the cart (SKUID: item count).
        /// </summary>
        public virtual Hashtable CartSKUOccurences
        {
            get { EnsureHashtables(); return mCartSKUOccurences; }
        }


        /// <summary>
        /// Units of each product in the cart's order (SKUID: units), filled by ReloadOrderSKUItems.
        /// </summary>
        public virtual Hashtable OrderSKUItems
        {
            get { return mOrderSKUItems ?? (mOrderSKUItems = new Hashtable()); }
        }

        [NonSerialized]
        private Hashtable mCartSKUItems, mCartAvailableSKUs, mCartSKUOccurences, mOrderSKUItems;


        /// <summary>
        /// Clears the per-product tables, which are filled again from the items when read next.
        /// </summary>
        public virtual void ClearShoppingCartHashtables()
        {
            mCartSKUItems = null;
            mCartAvailableSKUs = null;
            mCartSKUOccurences = null;
        }


        /// <summary>
        /// Fills OrderSKUItems from the items of the cart's order.
        /// </summary>
        public virtual void ReloadOrderSKUItems()
        {
            mOrderSKUItems = new Hashtable();
            DataSet ds = OrderItemInfoProvider.GetOrderItems("OrderItemOrderID = " + OrderId, null);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    int skuId = ValidationHelper.GetInteger(dr["OrderItemSKUID"], 0);
                    mOrderSKUItems[skuId] = ValidationHelper.GetInteger(mOrderSKUItems[skuId], 0) + ValidationHelper.GetInteger(dr["OrderItemUnitCount"], 0);
                }
            }
        }


        private void EnsureHashtables()
        {
            if (mCartSKUItems != null)
            {
                return;
            }
            Hashtable units = new Hashtable(), available = new Hashtable(), occurences = new Hashtable();
            foreach (ShoppingCartItemInfo item in CartItems)
            {
                item.ShoppingCart = this;
                units[item.SKUID] = ValidationHelper.GetInteger(units[item.SKUID], 0) + item.CartItemUnits;
                occurences[item.SKUID] = ValidationHelper.GetInteger(occurences[item.SKUID], 0) + 1;
                int stock = (item.SKUObj != null) ? item.SKUObj.SKUAvailableItems : 0;
                available[item.SKUID] = stock + ValidationHelper.GetInteger(OrderSKUItems[item.SKUID], 0) - (int)units[item.SKUID];
            }
            mCartSKUItems = units;
            mCartAvailableSKUs = available;
            mCartSKUOccurences = occurences;
        }


        /// <summary>
        /// Removes the item of the GUID and its product options from the cart's items.
        /// </summary>
        public virtual void RemoveShoppingCartItem(Guid cartItemGuid)
        {
            for (int i = CartItems.Count - 1; i >= 0; i--)
            {
                ShoppingCartItemInfo item = (ShoppingCartItemInfo)CartItems[i];
                if ((item.CartItemGUID == cartItemGuid) || (item.CartItemParentGUID == cartItemGuid))
                {
                    CartItems.RemoveAt(i);
                }
            }
            ClearShoppingCartHashtables();
        }


        /// <summary>
        /// Writes the custom data into the column ShoppingCartCustomData.
        /// </summary>
        public virtual void UpdateShoppingCartCustomData()
        {
            SetValue("ShoppingCartCustomData", ShoppingCartCustomData.GetData());
        }


        /// <summary>
        /// Total price rounded to the decimal places of the cart's currency.
        /// </summary>
        public virtual double RoundedTotalPrice
        {
            get
            {
                CurrencyInfo currency = CurrencyInfoObj;
                return Math.Round(TotalPrice, (currency != null) ? currency.CurrencyRoundTo : 2);
            }
        }


        /// <summary>
        /// Puts the cart's data into the resolver: the cart (ShoppingCart and its columns), Customer, Currency, the
        /// order (Order) and the invoice parts of OrderInfoProvider (ProductList, TaxRecapitulation, TotalPrice,
        /// TotalShipping, BillingAddress, ShippingAddress, CompanyAddress, PaymentOption, InvoiceNumber, OrderDate).
        /// </summary>
        public virtual void InitResolverData(MacroResolver resolver)
        {
            CurrencyInfo currency = CurrencyInfoObj;
            resolver.SetAnonymousSourceData(this);
            resolver.SetNamedSourceData("ShoppingCart", this);
            resolver.SetNamedSourceData("Customer", CustomerInfoObj);
            resolver.SetNamedSourceData("Currency", currency);
            resolver.SetNamedSourceData("ProductList", OrderInfoProvider.GetProductList(ShoppingCartContentTable, currency, true));
            resolver.SetNamedSourceData("TaxRecapitulation", OrderInfoProvider.GetTaxRecapitulation(ShoppingCartTaxTable, currency));
            resolver.SetNamedSourceData("TotalPrice", OrderInfoProvider.GetTotalPrice(RoundedTotalPrice, currency));
            resolver.SetNamedSourceData("TotalShipping", OrderInfoProvider.GetTotalShipping(TotalShipping, currency));
            resolver.SetNamedSourceData("BillingAddress", OrderInfoProvider.GetAddress(ShoppingCartBillingAddressID));
            resolver.SetNamedSourceData("ShippingAddress", OrderInfoProvider.GetAddress(ShoppingCartShippingAddressID));
            resolver.SetNamedSourceData("CompanyAddress", OrderInfoProvider.GetAddress(ShoppingCartCompanyAddressID));
            resolver.SetNamedSourceData("PaymentOption", OrderInfoProvider.GetPaymentOption(ShoppingCartPaymentOptionID));
            OrderInfo order = OrderInfoProvider.GetOrderInfo(OrderId);
            if (order != null)
            {
                resolver.SetNamedSourceData("Order", order);
                resolver.SetNamedSourceData("InvoiceNumber", OrderInfoProvider.GetInvoiceNumber(order));
                resolver.SetNamedSourceData("OrderDate", OrderInfoProvider.GetOrderDate(order));
            }
        }


        /// <summary>
        /// Invoice of the evaluated cart: the site setting CMSStoreInvoiceTemplate resolved with the cart's data
        /// (InitResolverData).
        /// </summary>
        public virtual string GetInvoice()
        {
            SiteInfo site = SiteInfoProvider.GetSiteInfo(ShoppingCartSiteID);
            string template = SettingsKeyProvider.GetStringValue(((site != null) ? site.SiteName + "." : "") + "CMSStoreInvoiceTemplate");
            MacroResolver resolver = new MacroResolver();
            InitResolverData(resolver);
            return resolver.ResolveMacros(template);
        }


        /// <summary>
        /// Empty content table: a row per item with its product, units, unit price and discount, tax and subtotal
        /// (in the cart's currency; SubtotalInMainCurrency in the main one) and the item's error.
        /// </summary>
        public static DataTable CreateContentTable()
        {
            DataTable table = new DataTable("ShoppingCartContent");
            table.Columns.Add("CartItemID", typeof(int));
            table.Columns.Add("SKUID", typeof(int));
            table.Columns.Add("SKUName", typeof(string));
            table.Columns.Add("SKUUnits", typeof(int));
            table.Columns.Add("SKUPrice", typeof(double));
            table.Columns.Add("UnitDiscount", typeof(double));
            table.Columns.Add("Tax", typeof(double));
            table.Columns.Add("Subtotal", typeof(double));
            table.Columns.Add("SubtotalInMainCurrency", typeof(double));
            table.Columns.Add("Error", typeof(string));
            return table;
        }


        /// <summary>
        /// Empty tax table: a row per tax class with its summary.
        /// </summary>
        public static DataTable CreateTaxTable()
        {
            DataTable table = new DataTable("ShoppingCartTaxes");
            table.Columns.Add("TaxClassID", typeof(int));
            table.Columns.Add("TaxClassDisplayName", typeof(string));
            table.Columns.Add("TaxClassSummary", typeof(double));
            return table;
        }


        /// <summary>
        /// Adds the value to the summary of the tax class of the row (TaxClassID, TaxClassDisplayName), adding its row to the tax table first if missing.
        /// </summary>
        public static void AddTaxSummary(DataTable taxTable, DataRow taxClassRow, double value)
        {
            int taxClassId = ValidationHelper.GetInteger(taxClassRow["TaxClassID"], 0);
            DataRow[] rows = taxTable.Select("TaxClassID = " + taxClassId);
            if (rows.Length > 0)
            {
                rows[0]["TaxClassSummary"] = ValidationHelper.GetDouble(rows[0]["TaxClassSummary"], 0) + value;
            }
            else
            {
                taxTable.Rows.Add(taxClassId, taxClassRow["TaxClassDisplayName"], value);
            }
        }


        /// <summary>
        /// New row of the content table for the item (not added to the table).
        /// </summary>
        public virtual DataRow CreateShoppingCartContentRow(DataTable table, ShoppingCartItemInfo item, double itemPrice, double discount, double tax, double totalPrice, double totalPriceInMainCurrency, string error)
        {
            DataRow row = table.NewRow();
            row["CartItemID"] = item.CartItemID;
            row["SKUID"] = item.SKUID;
            row["SKUName"] = (item.SKUObj != null) ? item.SKUObj.SKUName : "";
            row["SKUUnits"] = item.CartItemUnits;
            row["SKUPrice"] = itemPrice;
            row["UnitDiscount"] = discount;
            row["Tax"] = tax;
            row["Subtotal"] = totalPrice;
            row["SubtotalInMainCurrency"] = totalPriceInMainCurrency;
            row["Error"] = error;
            return row;
        }


        private static double Sum(DataTable table, string column)
        {
            double sum = 0;
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    sum += ValidationHelper.GetDouble(row[column], 0);
                }
            }
            return sum;
        }
    }
}
