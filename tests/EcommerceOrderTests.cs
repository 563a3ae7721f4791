using System;
using System.Data;
using System.Linq;

using CMS.CMSEcommerce;
using CMS.Ecommerce;
using CMS.Globalization;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using Xunit;

using OldCouponProvider = CMS.CMSEcommerce.DiscountCouponInfoProvider;
using OldLevelProvider = CMS.CMSEcommerce.DiscountLevelInfoProvider;

namespace CMS.Tests
{
    /// <summary>
    /// 030 carts, checkout and orders over a fresh database in the site: cart evaluation (J49), stored carts (J50),
    /// orders, their statuses, invoice and e-mail (J51), sales of products (J52) and item discounts (J55).
    /// </summary>
    public class EcommerceOrderTests
    {
        /// <summary>
        /// A store of the site Default: main currency USD, EUR at 2 USD; a customer (user 1) in a state whose tax is 20%
        /// (the country's 10%); Book (100, coupon of 20%), Pen (50, department with the customer's discount level of 10%),
        /// Cup (10, 10% from 3 units), all with that tax; Old (5, disabled); shipping 10 and a payment gateway. Returns
        /// the cart in EUR with 1 Book, 2 Pens, 3 Cups (and 1 Old).
        /// </summary>
        private static ShoppingCartInfo Store(bool withDisabled)
        {
            SiteInfo site = SiteInfoProvider.GetSiteInfo("Default");
            site.SiteStoreShippingFreeLimit = 1000;
            SiteInfoProvider.SetSiteInfo(site);
            int siteId = site.SiteID;
            CurrencyInfoProvider.SetCurrencyInfo(new CurrencyInfo { CurrencyName = "USD", CurrencyDisplayName = "Dollar", CurrencyCode = "USD", CurrencyIsMain = true, CurrencyEnabled = true, CurrencyRoundTo = 2 });
            var euro = new CurrencyInfo { CurrencyName = "EUR", CurrencyDisplayName = "Euro", CurrencyCode = "EUR", CurrencyRoundTo = 2, CurrencyEnabled = true, CurrencyFormatString = "{0:0.00} EUR" };
            CurrencyInfoProvider.SetCurrencyInfo(euro);
            var table = new ExchangeTableInfo { ExchangeTableDisplayName = "Now", ExchangeTableValidFrom = DateTime.Now.AddDays(-1), ExchangeTableValidTo = DateTime.Now.AddDays(1) };
            ExchangeTableInfoProvider.SetExchangeTableInfo(table);
            ExchangeRateInfoProvider.SetExchangeRateInfo(new ExchangeRateInfo { ExchangeTableID = table.ExchangeTableID, ExchangeRateToCurrencyID = euro.CurrencyID, ExchangeRateValue = 2 });

            var country = new CountryInfo { CountryName = "Land", CountryDisplayName = "Land" };
            country.Insert();
            var state = new StateInfo { StateName = "North", StateDisplayName = "North", CountryID = country.CountryID };
            state.Insert();
            var vat = new TaxClassInfo { TaxClassName = "VAT", TaxClassDisplayName = "VAT" };
            TaxClassInfoProvider.SetTaxClassInfo(vat);
            TaxClassInfoProvider.SetTaxClassCountryInfo(new TaxClassCountryInfo { TaxClassID = vat.TaxClassID, CountryID = country.CountryID, TaxValue = 10 });
            TaxClassInfoProvider.SetTaxClassStateInfo(new TaxClassStateInfo { TaxClassID = vat.TaxClassID, StateID = state.StateID, TaxValue = 20 });

            var department = new DepartmentInfo { DepartmentName = "Office", DepartmentDisplayName = "Office" };
            DepartmentInfoProvider.SetDepartmentInfo(department);
            var level = new DiscountLevelInfo { DiscountLevelName = "Gold", DiscountLevelDisplayName = "Gold", DiscountLevelValue = 10, DiscountLevelEnabled = true, DiscountLevelValidTo = DateTime.Now.AddDays(1) };
            OldLevelProvider.SetDiscountLevelInfo(level);
            OldLevelProvider.AddToDepartment(level.DiscountLevelID, department.DepartmentID);

            Func<string, double, int, bool, SKUInfo> sku = (name, price, departmentId, enabled) =>
            {
                var s = new SKUInfo { SKUName = name, SKUPrice = price, SKUEnabled = enabled, SKUDepartmentID = departmentId, SKUAvailableItems = 10, SKUSiteID = siteId };
                SKUInfoProvider.SetSKUInfo(s);
                TaxClassInfoProvider.AddTaxClassToSKU(vat.TaxClassID, s.SKUID);
                return s;
            };
            SKUInfo book = sku("Book", 100, 0, true), pen = sku("Pen", 50, department.DepartmentID, true), cup = sku("Cup", 10, 0, true), old = sku("Old", 5, 0, false);
            var coupon = new DiscountCouponInfo { DiscountCouponCode = "BOOKS", DiscountCouponDisplayName = "Books", DiscountCouponValue = 20 };
            OldCouponProvider.SetDiscountCouponInfo(coupon);
            OldCouponProvider.AddSKUToDiscountCoupon(book.SKUID, coupon.DiscountCouponID);
            VolumeDiscountInfoProvider.SetVolumeDiscountInfo(new VolumeDiscountInfo { VolumeDiscountSKUID = cup.SKUID, VolumeDiscountMinCount = 3, VolumeDiscountValue = 10 });

            var customer = new CustomerInfo { CustomerFirstName = "Ann", CustomerLastName = "Lee", CustomerEmail = "ann@localhost", CustomerUserID = 1, CustomerEnabled = true, CustomerCountryID = country.CountryID, CustomerStateID = state.StateID };
            customer.SetValue("CustomerDiscountLevelID", level.DiscountLevelID);
            CustomerInfoProvider.SetCustomerInfo(customer);
            var address = new AddressInfo { AddressName = "Home", AddressPersonalName = "Ann Lee", AddressLine1 = "1 Road", AddressCity = "Town", AddressZip = "123", AddressCountryID = country.CountryID, AddressStateID = state.StateID, AddressCustomerID = customer.CustomerID, AddressEnabled = true, AddressIsBilling = true };
            AddressInfoProvider.SetAddressInfo(address);
            var shipping = new ShippingOptionInfo { ShippingOptionName = "Post", ShippingOptionDisplayName = "Post", ShippingOptionCharge = 10, ShippingOptionEnabled = true, ShippingOptionSiteID = siteId };
            ShippingOptionInfoProvider.SetShippingOptionInfo(shipping);
            var payment = new PaymentOptionInfo { PaymentOptionName = "Card", PaymentOptionDisplayName = "Card", PaymentOptionEnabled = true, PaymentOptionSiteID = siteId, PaymentOptionPaymentGateUrl = "https://pay.example/?sum={%amount%}&cur={%currency%}" };
            PaymentOptionInfoProvider.SetPaymentOptionInfo(payment);

            ShoppingCartInfo cart = ShoppingCartInfoProvider.CreateShoppingCartInfo(siteId);
            cart.ShoppingCartUserID = 1;
            cart.ShoppingCartCustomerID = customer.CustomerID;
            cart.ShoppingCartCurrencyID = euro.CurrencyID;
            cart.ShoppingCartDiscountCouponID = coupon.DiscountCouponID;
            cart.ShoppingCartBillingAddressID = address.AddressID;
            cart.ShoppingCartShippingAddressID = address.AddressID;
            cart.ShoppingCartShippingOptionID = shipping.ShippingOptionID;
            cart.ShoppingCartPaymentOptionID = payment.PaymentOptionID;
            foreach (var item in new[] { Tuple.Create(book, 1), Tuple.Create(pen, 2), Tuple.Create(cup, 3), Tuple.Create(old, withDisabled ? 1 : 0) }.Where(t => t.Item2 > 0))
            {
                cart.CartItems.Add(new ShoppingCartItemInfo { SKUID = item.Item1.SKUID, CartItemUnits = item.Item2, CartItemGUID = Guid.NewGuid() });
            }
            return cart;
        }


        private static string Rows(DataTable table, params string[] columns)
        {
            return string.Join(";", table.Rows.Cast<DataRow>().Select(r => string.Join(":", columns.Select(c => Convert.ToString(r[c])))));
        }


        [Fact]
        public void CartIsPricedAtTheLowerDiscountWithVolumeTierStateTaxAndSecondCurrency()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                ShoppingCartInfo cart = Store(true);
                ShoppingCartInfoProvider.EvaluateShoppingCartContent(cart);
                return Rows(cart.ShoppingCartContentTable, "SKUName", "SKUUnits", "SKUPrice", "UnitDiscount", "Tax", "Subtotal") + " | " + Rows(cart.ShoppingCartTaxTable, "TaxClassDisplayName", "TaxClassSummary")
                    + " | " + cart.TotalPrice + " " + cart.TotalTax + " " + cart.TotalShipping + " | " + cart.ItemsNotAvailable + " " + (cart.ShoppingCartContentTable.Rows[3]["Error"].ToString() != "");
            });

            Assert.Equal("Book:1:50:10:8:48;Pen:2:25:2.5:9:54;Cup:3:5:0.5:2.7:16.2;Old:1:2.5:0:0.5:3 | VAT:20.2 | 126.2 20.2 5 | True True", result);
        }
    }
}
