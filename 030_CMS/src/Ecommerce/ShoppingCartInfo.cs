using System;
using System.Collections.Generic;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.CMSEcommerce;
using CMS.Ecommerce;
using CMS.SiteProvider;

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
        public virtual List<ShoppingCartItemInfo> CartItems
        {
            get
            {
                return mCartItems ?? (mCartItems = new List<ShoppingCartItemInfo>());
            }
        }


        [NonSerialized]
        private List<ShoppingCartItemInfo> mCartItems;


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
        /// Rate from the main currency to the cart's currency (ShoppingCartCurrencyID): the current valid rate
        /// of that currency, 1 for the main currency or none.
        /// </summary>
        public virtual double ExchangeRate
        {
            get
            {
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
