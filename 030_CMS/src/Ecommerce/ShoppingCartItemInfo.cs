using System;
using System.Collections.Generic;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.CMSEcommerce;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(ShoppingCartItemInfo), ShoppingCartItemInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Item of a shopping cart: units of a product, or of a product option of another item (table COM_ShoppingCartSKU).
    /// </summary>
    [Serializable]
    public class ShoppingCartItemInfo : AbstractInfo<ShoppingCartItemInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.shoppingcartitem";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(null, OBJECT_TYPE, "ecommerce.shoppingcartitem", "CartItemID", null, "CartItemGUID", null, null, null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public ShoppingCartItemInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public ShoppingCartItemInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// CartItemID.
        /// </summary>
        public virtual int CartItemID
        {
            get { return GetIntegerValue("CartItemID", 0); }
            set { SetValue("CartItemID", value); }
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
        /// SKUID.
        /// </summary>
        public virtual int SKUID
        {
            get { return GetIntegerValue("SKUID", 0); }
            set { SetValue("SKUID", value); }
        }


        /// <summary>
        /// CartItemUnits.
        /// </summary>
        public virtual int CartItemUnits
        {
            get { return GetIntegerValue("CartItemUnits", 0); }
            set { SetValue("CartItemUnits", value); }
        }


        /// <summary>
        /// Custom data of the object, kept in the column CartItemCustomData.
        /// </summary>
        public virtual ContainerCustomData CartItemCustomData
        {
            get
            {
                if (mCartItemCustomData == null)
                {
                    mCartItemCustomData = new ContainerCustomData();
                    mCartItemCustomData.LoadData(GetStringValue("CartItemCustomData", ""));
                }
                return mCartItemCustomData;
            }
        }


        [NonSerialized]
        private ContainerCustomData mCartItemCustomData;


        /// <summary>
        /// CartItemGUID.
        /// </summary>
        public virtual Guid CartItemGUID
        {
            get { return GetGuidValue("CartItemGUID", Guid.Empty); }
            set { SetValue("CartItemGUID", value); }
        }


        /// <summary>
        /// CartItemParentGUID.
        /// </summary>
        public virtual Guid CartItemParentGUID
        {
            get { return GetGuidValue("CartItemParentGUID", Guid.Empty); }
            set { SetValue("CartItemParentGUID", value); }
        }

        /// <summary>
        /// Cart of the item.
        /// </summary>
        public virtual ShoppingCartInfo ShoppingCart { get; set; }


        /// <summary>
        /// Product of the item (SKUID), read once.
        /// </summary>
        public virtual SKUInfo SKUObj
        {
            get
            {
                if ((mSKUObj == null) || (mSKUObj.SKUID != SKUID))
                {
                    mSKUObj = SKUInfoProvider.GetSKUInfo(SKUID);
                }
                return mSKUObj;
            }
            set
            {
                mSKUObj = value;
            }
        }


        [NonSerialized]
        private SKUInfo mSKUObj;


        /// <summary>
        /// Product of the item: the same object as SKUObj.
        /// </summary>
        public virtual SKUInfo SKU
        {
            get
            {
                return SKUObj;
            }
        }


        /// <summary>
        /// True for a product option of another item (the one of CartItemParentGUID).
        /// </summary>
        public virtual bool IsProductOption
        {
            get
            {
                return (CartItemParentGUID != Guid.Empty);
            }
        }


        /// <summary>
        /// Product options of the item (the items whose parent it is), filled when the items are loaded.
        /// </summary>
        public virtual List<ShoppingCartItemInfo> ProductOptions
        {
            get
            {
                return mProductOptions ?? (mProductOptions = new List<ShoppingCartItemInfo>());
            }
        }


        [NonSerialized]
        private List<ShoppingCartItemInfo> mProductOptions;


        /// <summary>
        /// Unit price in the main currency with the prices of the product options, which discounts are computed from.
        /// </summary>
        public virtual double UnitPriceAfterDiscountInMainCurrency
        {
            get
            {
                double price = (SKUObj != null) ? SKUObj.SKUPrice : 0;
                foreach (ShoppingCartItemInfo option in ProductOptions)
                {
                    price += (option.SKUObj != null) ? option.SKUObj.SKUPrice : 0;
                }
                return price;
            }
        }


        /// <summary>
        /// Unit price of the item in the main currency as its cart's evaluation priced it (with discounts and taxes: the
        /// SubtotalInMainCurrency of its content row per unit); UnitPriceAfterDiscountInMainCurrency before an evaluation.
        /// </summary>
        public virtual double UnitTotalPriceInMainCurrency
        {
            get
            {
                DataTable table = (ShoppingCart != null) ? ShoppingCart.ShoppingCartContentTable : null;
                if ((table != null) && (CartItemUnits > 0))
                {
                    foreach (DataRow row in table.Select("CartItemID = " + CartItemID + " AND SKUID = " + SKUID))
                    {
                        return ValidationHelper.GetDouble(row["SubtotalInMainCurrency"], 0) / CartItemUnits;
                    }
                }
                return UnitPriceAfterDiscountInMainCurrency;
            }
        }


        /// <summary>
        /// Converts the amount in the main currency into the currency of the item's cart.
        /// </summary>
        public virtual double ApplyExchangeRate(double value)
        {
            return ExchangeTableInfoProvider.ApplyExchangeRate(value, (ShoppingCart != null) ? ShoppingCart.ExchangeRate : 1);
        }


        /// <summary>
        /// Converts the amount from the global main currency into the main currency of the item's prices. The
        /// store has one main currency (CurrencyInfoProvider.GetMainCurrency), which is the global one, so the
        /// amount stays.
        /// </summary>
        public virtual double ApplyExchangeRateFromGlobalMainCurrency(double value)
        {
            return value;
        }
    }
}
