using System;
using System.Collections.Generic;

using CMS.CMSEcommerce;
using CMS.Ecommerce;
using CMS.GlobalHelper;
using CMS.IECommerce;
using CMS.SampleECommerceProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The e-commerce providers of 052 and 058 created by name through CMS.IECommerce (J56), and the e-commerce admin
    /// page bases (J41).
    /// </summary>
    public class EcommerceProviderTests
    {
        // A provider created by its full class name, as the site creates named classes
        private static T Provider<T>(string className) where T : class
        {
            return ClassHelper.GetClass<T>("CMS.CustomECommerceProvider", className);
        }


        [Fact]
        public void J56_ProvidersByNameAnswerAsTheStaticOnesAndSamplesKeepTheirRows()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                ShoppingCartInfo cart = EcommerceOrderTests.Store(false), same = EcommerceOrderTests.Store(false);
                string custom = ((CurrencyInfo)Provider<ICurrencyInfoProvider>("CMS.CustomECommerceProvider.CustomCurrencyInfoProvider").GetMainCurrency()).CurrencyName + " "
                    + Provider<ISKUInfoProvider>("CMS.CustomECommerceProvider.CustomSKUInfoProvider").GetSKUs().Tables[0].Rows.Count;
                Provider<IShoppingCartInfoProvider>("CMS.CustomECommerceProvider.CustomShoppingCartInfoProvider").EvaluateShoppingCartContent(cart);
                ShoppingCartInfoProvider.EvaluateShoppingCartContent(same);
                custom += " " + cart.TotalPrice + " " + same.TotalPrice;

                var skus = Provider<ISKUInfoProvider>("CMS.SampleECommerceProvider.SampleSKUInfoProvider");
                var sku = new SKUInfo { SKUName = "Lamp", SKUPrice = 40, SKUEnabled = true, SKUGUID = Guid.NewGuid() };
                skus.SetSKUInfo(sku);
                var addresses = Provider<IAddressInfoProvider>("CMS.SampleECommerceProvider.SampleAddressInfoProvider");
                var address = new AddressInfo { AddressName = "Work", AddressLine1 = "2 Street", AddressCity = "City", AddressZip = "9", AddressCustomerID = cart.ShoppingCartCustomerID, AddressCountryID = 1, AddressEnabled = true, AddressIsBilling = true };
                addresses.SetAddressInfo(address);
                var orders = Provider<IOrderInfoProvider>("CMS.SampleECommerceProvider.SampleOrderInfoProvider");
                var order = new OrderInfo { OrderSiteID = cart.ShoppingCartSiteID, OrderCustomerID = cart.ShoppingCartCustomerID, OrderCurrencyID = cart.ShoppingCartCurrencyID, OrderBillingAddressID = address.AddressID, OrderTotalPrice = 80, OrderInvoiceNumber = "A7", OrderDate = DateTime.Now };
                orders.SetOrderInfo(order);
                OrderItemInfoProvider.SetOrderItemInfo(new OrderItemInfo { OrderItemOrderID = order.OrderID, OrderItemSKUID = sku.SKUID, OrderItemSKUName = "Lamp", OrderItemUnitCount = 2, OrderItemUnitPrice = 40, OrderItemGUID = Guid.NewGuid() });
                string sample = ((SKUInfo)skus.GetSKUInfo(sku.SKUGUID)).SKUName + " " + ((AddressInfo)addresses.GetAddressInfo(address.AddressID)).AddressCity + " " + ((OrderInfo)orders.GetOrderInfo(order.OrderID)).OrderInvoiceNumber;
                string invoice = new SampleOrderInfoProvider().GetInvoice(order.OrderID, cart.ShoppingCartSiteID);

                var credits = Provider<ICreditEventInfoProvider>("CMS.CustomEcommerceProvider.SampleCreditEventInfoProvider");
                credits.SetCreditEventInfo(new CreditEventInfo { EventCustomerID = cart.ShoppingCartCustomerID, EventCreditChange = 30, EventName = credits.GetCreditEventName(order), EventDate = DateTime.Now });
                credits.SetCreditEventInfo(new CreditEventInfo { EventCustomerID = cart.ShoppingCartCustomerID, EventCreditChange = -10.5, EventDate = DateTime.Now });
                credits.SetCreditEventInfo(new CreditEventInfo { EventCustomerID = cart.ShoppingCartCustomerID + 1, EventCreditChange = 99, EventDate = DateTime.Now });

                return custom + " | " + sample + " | " + invoice.Contains("Lamp") + " " + invoice.Contains("<h1>Invoice A7</h1>") + " | " + credits.GetCustomerTotalCredit(cart.ShoppingCartCustomerID);
            });

            Assert.Equal("USD 8 123.2 123.2 | Lamp City A7 | True True | 19.5", result);
        }
    }
}
