/*
 * Runs the e-commerce providers, resolved by class name, and the e-commerce admin page bases
 * inside a site started by SiteHost. The provider tests do all their work in one host.Eval closure
 * and join every observed value into a single string, so one assertion checks them all. The page
 * tests share the pages and database rows built by OrderPages. They add further rows through Sql,
 * then request a page as a user and read the redirect target. Each Sql call comes before the
 * request that is meant to see its rows.
 */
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
    /// The e-commerce providers of 052 and 058 created by name through CMS.IECommerce, and the e-commerce admin
    /// page bases.
    /// </summary>
    public class EcommerceProviderTests
    {
        // A provider created by its full class name, as the site creates named classes
        private static T Provider<T>(string className) where T : class
        {
            // Every lookup passes the same first argument, so the sample providers in
            // CMS.SampleECommerceProvider are also requested under it. The object GetClass returns
            // is typed as T for the caller.
            return ClassHelper.GetClass<T>("CMS.CustomECommerceProvider", className);
        }


        [Fact]
        public void J56_ProvidersByNameAnswerAsTheStaticOnesAndSamplesKeepTheirRows()
        {
            var host = SiteHost.Create();

            // The closure runs inside the site and builds its string in a fixed order, so the
            // expected text pins both the values and how they print, for example the total 123.2.
            string result = host.Eval(() =>
            {
                // These are two separate carts from the same helper. One is priced by the named
                // provider and the other by the static ShoppingCartInfoProvider, so equal totals
                // show that both paths agree.
                ShoppingCartInfo cart = EcommerceOrderTests.Store(false), same = EcommerceOrderTests.Store(false);
                string custom = ((CurrencyInfo)Provider<ICurrencyInfoProvider>("CMS.CustomECommerceProvider.CustomCurrencyInfoProvider").GetMainCurrency()).CurrencyName + " "
                    + Provider<ISKUInfoProvider>("CMS.CustomECommerceProvider.CustomSKUInfoProvider").GetSKUs().Tables[0].Rows.Count;
                Provider<IShoppingCartInfoProvider>("CMS.CustomECommerceProvider.CustomShoppingCartInfoProvider").EvaluateShoppingCartContent(cart);
                ShoppingCartInfoProvider.EvaluateShoppingCartContent(same);
                custom += " " + cart.TotalPrice + " " + same.TotalPrice;

                // The sample providers store new rows, which are then read back by GUID or ID to
                // give "Lamp City A7".
                var skus = Provider<ISKUInfoProvider>("CMS.SampleECommerceProvider.SampleSKUInfoProvider");
                var sku = new SKUInfo { SKUName = "Lamp", SKUPrice = 40, SKUEnabled = true, SKUGUID = Guid.NewGuid() };
                skus.SetSKUInfo(sku);
                var addresses = Provider<IAddressInfoProvider>("CMS.SampleECommerceProvider.SampleAddressInfoProvider");
                var address = new AddressInfo { AddressName = "Work", AddressLine1 = "2 Street", AddressCity = "City", AddressZip = "9", AddressCustomerID = cart.ShoppingCartCustomerID, AddressCountryID = 1, AddressEnabled = true, AddressIsBilling = true };
                addresses.SetAddressInfo(address);
                var orders = Provider<IOrderInfoProvider>("CMS.SampleECommerceProvider.SampleOrderInfoProvider");
                // AddressID is read after SetAddressInfo has run, so the address must be saved
                // before the order refers to it. OrderTotalPrice 80 equals the two units at 40
                // that are added below.
                var order = new OrderInfo { OrderSiteID = cart.ShoppingCartSiteID, OrderCustomerID = cart.ShoppingCartCustomerID, OrderCurrencyID = cart.ShoppingCartCurrencyID, OrderBillingAddressID = address.AddressID, OrderTotalPrice = 80, OrderInvoiceNumber = "A7", OrderDate = DateTime.Now };
                orders.SetOrderInfo(order);
                // The item is saved through the static provider under the order's new OrderID, so
                // the order has to be saved first.
                OrderItemInfoProvider.SetOrderItemInfo(new OrderItemInfo { OrderItemOrderID = order.OrderID, OrderItemSKUID = sku.SKUID, OrderItemSKUName = "Lamp", OrderItemUnitCount = 2, OrderItemUnitPrice = 40, OrderItemGUID = Guid.NewGuid() });
                string sample = ((SKUInfo)skus.GetSKUInfo(sku.SKUGUID)).SKUName + " " + ((AddressInfo)addresses.GetAddressInfo(address.AddressID)).AddressCity + " " + ((OrderInfo)orders.GetOrderInfo(order.OrderID)).OrderInvoiceNumber;
                // The invoice comes from a directly constructed SampleOrderInfoProvider. The
                // result checks that it names the Lamp item and carries the heading built from the
                // invoice number A7.
                string invoice = new SampleOrderInfoProvider().GetInvoice(order.OrderID, cart.ShoppingCartSiteID);

                // There are three events: +30 and -10.5 for the cart's customer, and 99 for the
                // next customer ID. The customer's total is 30 - 10.5 = 19.5, so the other
                // customer's 99 is not counted.
                var credits = Provider<ICreditEventInfoProvider>("CMS.CustomEcommerceProvider.SampleCreditEventInfoProvider");
                // The first event takes its name from GetCreditEventName for the saved order.
                credits.SetCreditEventInfo(new CreditEventInfo { EventCustomerID = cart.ShoppingCartCustomerID, EventCreditChange = 30, EventName = credits.GetCreditEventName(order), EventDate = DateTime.Now });
                credits.SetCreditEventInfo(new CreditEventInfo { EventCustomerID = cart.ShoppingCartCustomerID, EventCreditChange = -10.5, EventDate = DateTime.Now });
                credits.SetCreditEventInfo(new CreditEventInfo { EventCustomerID = cart.ShoppingCartCustomerID + 1, EventCreditChange = 99, EventDate = DateTime.Now });

                return custom + " | " + sample + " | " + invoice.Contains("Lamp") + " " + invoice.Contains("<h1>Invoice A7</h1>") + " | " + credits.GetCustomerTotalCredit(cart.ShoppingCartCustomerID);
            });

            Assert.Equal("USD 8 123.2 123.2 | Lamp City A7 | True True | 19.5", result);
        }


        [Fact]
        public void CreditFollowsTheWhereConditionAndTheRepricingAndTheRenamedVolumeDiscountProviderIsFoundByName()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                // The two changes are stored as doubles for customer 4 and sum to 19.5.
                foreach (double change in new[] { 30, -10.5 })
                {
                    CreditEventInfoProvider.SetCreditEventInfo(new CreditEventInfo { EventCustomerID = 4, EventCreditChange = change, EventDate = DateTime.Now });
                }
                // The where condition keeps only positive changes, so this total is 30.
                string credit = CreditEventInfoProvider.GetCustomerTotalCredit(4, "EventCreditChange > 0") + " ";
                // Only the eighth flag is true. After this call the unfiltered total reads 39,
                // twice 19.5, so the recalculation changes the stored credit values.
                CurrencyInfoProvider.RecalculateValues(2, 2, false, false, false, false, false, true, false, false, false);
                credit += CreditEventInfoProvider.GetCustomerTotalCredit(4) + " ";
                CreditEventInfoProvider.DeleteCustomerCreditEvents(4);
                // The custom volume discount provider is resolved by its class name, and a
                // non-null result prints True.
                return credit + CreditEventInfoProvider.GetCustomerTotalCredit(4) + " " + (Provider<IVolumeDiscountInfoProvider>("CMS.CustomECommerceProvider.CustomVolumeDiscountInfoProvider") != null);
            });

            Assert.Equal("30 39 0 True", result);
        }


        // CMS.Ecommerce on the site Default with the UI elements OrdersGroup and Orders and the permission EcommerceRead;
        // editor holds OrdersGroup through the role OrderClerks. config.aspx checks the modification of the shared configuration.
        private static SiteHost OrderPages()
        {
            // The three pages are built from UIControlsTests.GatedPage with different base
            // classes. config.aspx also overrides OnInit to set GlobalObjectsKeyName before
            // base.OnInit runs, and calls CheckConfigurationModification after it.
            var host = SiteHost.Create(new Dictionary<string, string>
            {
                { "orders.aspx", UIControlsTests.GatedPage("CMS.Ecommerce.CMSOrdersPage") },
                { "reports.aspx", UIControlsTests.GatedPage("CMSEcommerceReportingPage") },
                { "config.aspx", UIControlsTests.GatedPage("CMS.Ecommerce.CMSEcommerceSharedConfigurationPage").Replace("</script>",
                    "protected override void OnInit(EventArgs e) { GlobalObjectsKeyName = \"CMSStoreUseGlobalCurrencies\"; base.OnInit(e); CheckConfigurationModification(); }</script>") },
            });
            // This is one batch of statements. Each INSERT ... SELECT finds the new resource,
            // element, role or permission by name, so no generated ID is written in. The role gets
            // OrdersGroup but not Orders, which is why the plain setup denies the orders page.
            Sql(host, "INSERT INTO CMS_Resource (ResourceName) VALUES ('CMS.Ecommerce');"
                + "INSERT INTO CMS_ResourceSite (ResourceID, SiteID) SELECT ResourceID, 1 FROM CMS_Resource WHERE ResourceName = 'CMS.Ecommerce';"
                + "INSERT INTO CMS_UIElement (ElementName, ElementResourceID) SELECT 'OrdersGroup', ResourceID FROM CMS_Resource WHERE ResourceName = 'CMS.Ecommerce';"
                + "INSERT INTO CMS_UIElement (ElementName, ElementResourceID) SELECT 'Orders', ResourceID FROM CMS_Resource WHERE ResourceName = 'CMS.Ecommerce';"
                + "INSERT INTO CMS_Permission (PermissionName, ResourceID) SELECT 'EcommerceRead', ResourceID FROM CMS_Resource WHERE ResourceName = 'CMS.Ecommerce';"
                + "INSERT INTO CMS_Role (RoleName, SiteID) VALUES ('OrderClerks', 1);"
                + "INSERT INTO CMS_UserRole (UserID, RoleID) SELECT 3, RoleID FROM CMS_Role WHERE RoleName = 'OrderClerks';"
                + "INSERT INTO CMS_RoleUIElement (RoleID, ElementID) SELECT R.RoleID, E.ElementID FROM CMS_Role R, CMS_UIElement E WHERE R.RoleName = 'OrderClerks' AND E.ElementName = 'OrdersGroup'");
            return host;
        }


        /// <summary>
        /// The class is serializable so that the delegate passed to host.Run can carry its target
        /// into the site's application domain.
        /// </summary>
        [Serializable]
        private class Statement
        {
            public string Text;

            public void Run()
            {
                CMS.SettingsProvider.SqlHelperClass.ExecuteQuery(Text, null, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery);
            }
        }


        private static void Sql(SiteHost host, string sql)
        {
            host.Run(new Statement { Text = sql }.Run);
        }


        [Fact]
        public void J41_OrdersPageDeniesWithoutOrdersElementAndReportingPageMeetsTheLicence()
        {
            var host = OrderPages();

            // The editor reaches the UI element check and fails on Orders, the element the role
            // lacks.
            var denied = host.Request("GET", "/orders.aspx", "as=editor");
            Assert.Equal(302, denied.Status);
            Assert.Contains("/CMSMessages/AccessDenied.aspx?resource=CMS.Ecommerce&uielement=Orders", denied.Headers["Location"]);

            // CheckSecurity checks the licence under the request's domain before anything else: no key is made, it refuses
            var licence = host.Request("GET", "/reports.aspx", "as=administrator");
            Assert.Equal(302, licence.Status);
            Assert.Contains("/CMSMessages/LicenseLimit.aspx?feature=Ecommerce&domain=", licence.Headers["Location"]);
        }


        [Fact]
        public void OrdersPageGrantsReadOrdersByEcommerceReadThenMeetsTheLicenceAtLoad()
        {
            var host = OrderPages();
            // With Orders granted, the editor gets past the UI element check and is stopped at the
            // permission check, which names EcommerceRead or ReadOrders.
            Sql(host, "INSERT INTO CMS_RoleUIElement (RoleID, ElementID) SELECT R.RoleID, E.ElementID FROM CMS_Role R, CMS_UIElement E WHERE R.RoleName = 'OrderClerks' AND E.ElementName = 'Orders'");
            Assert.Contains("resource=CMS.Ecommerce&permission=EcommerceRead+OR+ReadOrders", host.Request("GET", "/orders.aspx", "as=editor").Headers["Location"]);

            // Granting EcommerceRead moves the redirect on to the licence check, which shows the
            // order of checks: UI element, then permission, then licence.
            Sql(host, "INSERT INTO CMS_RolePermission (RoleID, PermissionID) SELECT R.RoleID, P.PermissionID FROM CMS_Role R, CMS_Permission P WHERE R.RoleName = 'OrderClerks' AND P.PermissionName = 'EcommerceRead'");

            Assert.Contains("/CMSMessages/LicenseLimit.aspx?feature=Ecommerce", host.Request("GET", "/orders.aspx", "as=editor").Headers["Location"]);
        }


        [Fact]
        public void GlobalConfigurationModifyLetsItsHolderPastTheSharedConfigurationCheck()
        {
            var host = OrderPages();
            // This turns on the setting that config.aspx names in GlobalObjectsKeyName, so the
            // page works on the global configuration.
            host.Run(new Setting { Name = "CMSStoreUseGlobalCurrencies", Value = "true" }.Set);
            // Adds the Configuration element and the two Configuration permissions, and grants the
            // role both. LIKE 'Configuration%' matches ConfigurationRead and
            // ConfigurationGlobalModify.
            Sql(host, "INSERT INTO CMS_UIElement (ElementName, ElementResourceID) SELECT 'Configuration', ResourceID FROM CMS_Resource WHERE ResourceName = 'CMS.Ecommerce';"
                + "INSERT INTO CMS_RoleUIElement (RoleID, ElementID) SELECT R.RoleID, E.ElementID FROM CMS_Role R, CMS_UIElement E WHERE R.RoleName = 'OrderClerks' AND E.ElementName = 'Configuration';"
                + "INSERT INTO CMS_Permission (PermissionName, ResourceID) SELECT 'ConfigurationRead', ResourceID FROM CMS_Resource WHERE ResourceName = 'CMS.Ecommerce';"
                + "INSERT INTO CMS_Permission (PermissionName, ResourceID) SELECT 'ConfigurationGlobalModify', ResourceID FROM CMS_Resource WHERE ResourceName = 'CMS.Ecommerce';"
                + "INSERT INTO CMS_RolePermission (RoleID, PermissionID) SELECT R.RoleID, P.PermissionID FROM CMS_Role R, CMS_Permission P WHERE R.RoleName = 'OrderClerks' AND P.PermissionName LIKE 'Configuration%'");

            // The global configuration is modified only by holders of ConfigurationGlobalModify; the page goes on to its licence check
            Assert.Contains("/CMSMessages/LicenseLimit.aspx?feature=Ecommerce", host.Request("GET", "/config.aspx", "as=editor").Headers["Location"]);
        }
    }
}
