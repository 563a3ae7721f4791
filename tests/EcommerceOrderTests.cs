/*
 * Runs carts through pricing, storage, checkout and order handling on one fixed store that Store
 * builds inside a site host. Each test calls Store in host.Eval, then evaluates, saves, checks out
 * or deletes, and condenses the readings into one string for Assert.Equal. Checkout adds the order
 * statuses and turns an evaluated cart into an order; CheckoutAndMail builds on it for the mail
 * test, and Rows flattens chosen columns of a table. The expected strings are worked out from
 * Store's fixed prices, exchange rate, taxes and discounts, so changing any of them changes
 * several assertions.
 */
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
    /// 030 carts, checkout and orders over a fresh database in the site: cart evaluation, stored carts,
    /// orders, their statuses, invoice and e-mail, sales of products and item discounts.
    /// </summary>
    public class EcommerceOrderTests
    {
        /// <summary>
        /// A store of the site Default: main currency USD, EUR at 2 USD; a customer (user 1) in a state whose tax is 20%
        /// (the country's 10%); Book (100, coupon of 20%), Pen (50, department with the customer's discount level of 10%),
        /// Cup (10, 10% from 3 units), all with that tax; Old (5, disabled); shipping 10 and a payment gateway. Returns
        /// the cart in EUR with 1 Book, 2 Pens, 3 Cups (and 1 Old).
        /// </summary>
        internal static ShoppingCartInfo Store(bool withDisabled)
        {
            SiteInfo site = SiteInfoProvider.GetSiteInfo("Default");
            // The limit is far above the cart's value, so the Post charge of 10 is always billed,
            // as 5 in euros.
            site.SiteStoreShippingFreeLimit = 1000;
            SiteInfoProvider.SetSiteInfo(site);
            int siteId = site.SiteID;
            CurrencyInfoProvider.SetCurrencyInfo(new CurrencyInfo { CurrencyName = "USD", CurrencyDisplayName = "Dollar", CurrencyCode = "USD", CurrencyIsMain = true, CurrencyEnabled = true, CurrencyRoundTo = 2 });
            // The format string "{0:0.00} EUR" is what makes the invoice show "123.20 EUR" in
            // CheckoutAndMail.
            var euro = new CurrencyInfo { CurrencyName = "EUR", CurrencyDisplayName = "Euro", CurrencyCode = "EUR", CurrencyRoundTo = 2, CurrencyEnabled = true, CurrencyFormatString = "{0:0.00} EUR" };
            CurrencyInfoProvider.SetCurrencyInfo(euro);
            var table = new ExchangeTableInfo { ExchangeTableDisplayName = "Now", ExchangeTableValidFrom = DateTime.Now.AddDays(-1), ExchangeTableValidTo = DateTime.Now.AddDays(1) };
            ExchangeTableInfoProvider.SetExchangeTableInfo(table);
            // A rate of 2 halves amounts from dollars into euros: Book 100 is priced at 50 in the
            // cart.
            ExchangeRateInfoProvider.SetExchangeRateInfo(new ExchangeRateInfo { ExchangeTableID = table.ExchangeTableID, ExchangeRateToCurrencyID = euro.CurrencyID, ExchangeRateValue = 2 });

            var country = new CountryInfo { CountryName = "Land", CountryDisplayName = "Land" };
            country.Insert();
            var state = new StateInfo { StateName = "North", StateDisplayName = "North", CountryID = country.CountryID };
            state.Insert();
            var vat = new TaxClassInfo { TaxClassName = "VAT", TaxClassDisplayName = "VAT" };
            TaxClassInfoProvider.SetTaxClassInfo(vat);
            TaxClassInfoProvider.SetTaxClassCountryInfo(new TaxClassCountryInfo { TaxClassID = vat.TaxClassID, CountryID = country.CountryID, TaxValue = 10 });
            // The state's 20 percent wins over the country's 10 percent for an address in that
            // state: the Book line has 40 taxed to 8.
            TaxClassInfoProvider.SetTaxClassStateInfo(new TaxClassStateInfo { TaxClassID = vat.TaxClassID, StateID = state.StateID, TaxValue = 20 });

            var department = new DepartmentInfo { DepartmentName = "Office", DepartmentDisplayName = "Office" };
            DepartmentInfoProvider.SetDepartmentInfo(department);
            var level = new DiscountLevelInfo { DiscountLevelName = "Gold", DiscountLevelDisplayName = "Gold", DiscountLevelValue = 10, DiscountLevelEnabled = true, DiscountLevelValidTo = DateTime.Now.AddDays(1) };
            OldLevelProvider.SetDiscountLevelInfo(level);
            // Gold gives 10 percent and is tied to the Office department, so only Pen gets it: 25
            // in euros less 2.5 per unit.
            OldLevelProvider.AddToDepartment(level.DiscountLevelID, department.DepartmentID);

            // Every product has 10 items available, belongs to the site and carries VAT; after
            // checkout Pen's stock drops to 8.
            Func<string, double, int, bool, SKUInfo> sku = (name, price, departmentId, enabled) =>
            {
                var s = new SKUInfo { SKUName = name, SKUPrice = price, SKUEnabled = enabled, SKUDepartmentID = departmentId, SKUAvailableItems = 10, SKUSiteID = siteId };
                SKUInfoProvider.SetSKUInfo(s);
                TaxClassInfoProvider.AddTaxClassToSKU(vat.TaxClassID, s.SKUID);
                return s;
            };
            SKUInfo book = sku("Book", 100, 0, true), pen = sku("Pen", 50, department.DepartmentID, true), cup = sku("Cup", 10, 0, true), old = sku("Old", 5, 0, false);
            // Not flat, so this coupon is 20 percent: Book's 50 in euros drops by 10.
            var coupon = new DiscountCouponInfo { DiscountCouponCode = "BOOKS", DiscountCouponDisplayName = "Books", DiscountCouponValue = 20 };
            OldCouponProvider.SetDiscountCouponInfo(coupon);
            OldCouponProvider.AddSKUToDiscountCoupon(book.SKUID, coupon.DiscountCouponID);
            // Cup gets 10 percent from 3 units, and the cart holds exactly 3, so each unit drops
            // from 5 to 4.5.
            VolumeDiscountInfoProvider.SetVolumeDiscountInfo(new VolumeDiscountInfo { VolumeDiscountSKUID = cup.SKUID, VolumeDiscountMinCount = 3, VolumeDiscountValue = 10 });

            var customer = new CustomerInfo { CustomerFirstName = "Ann", CustomerLastName = "Lee", CustomerEmail = "ann@localhost", CustomerUserID = 1, CustomerEnabled = true, CustomerCountryID = country.CountryID, CustomerStateID = state.StateID };
            // The discount level is set by column name through SetValue rather than through a
            // typed property.
            customer.SetValue("CustomerDiscountLevelID", level.DiscountLevelID);
            CustomerInfoProvider.SetCustomerInfo(customer);
            var address = new AddressInfo { AddressName = "Home", AddressPersonalName = "Ann Lee", AddressLine1 = "1 Road", AddressCity = "Town", AddressZip = "123", AddressCountryID = country.CountryID, AddressStateID = state.StateID, AddressCustomerID = customer.CustomerID, AddressEnabled = true, AddressIsBilling = true };
            AddressInfoProvider.SetAddressInfo(address);
            var shipping = new ShippingOptionInfo { ShippingOptionName = "Post", ShippingOptionDisplayName = "Post", ShippingOptionCharge = 10, ShippingOptionEnabled = true, ShippingOptionSiteID = siteId };
            ShippingOptionInfoProvider.SetShippingOptionInfo(shipping);
            // GetPaymentURL fills the amount and currency placeholders, giving "sum=123.2&cur=EUR"
            // for the cart without Old.
            var payment = new PaymentOptionInfo { PaymentOptionName = "Card", PaymentOptionDisplayName = "Card", PaymentOptionEnabled = true, PaymentOptionSiteID = siteId, PaymentOptionPaymentGateUrl = "https://pay.example/?sum={%amount%}&cur={%currency%}" };
            PaymentOptionInfoProvider.SetPaymentOptionInfo(payment);

            // The cart is returned unsaved; tests save it themselves or let SetOrder in Checkout
            // do so.
            ShoppingCartInfo cart = ShoppingCartInfoProvider.CreateShoppingCartInfo(siteId);
            cart.ShoppingCartUserID = 1;
            cart.ShoppingCartCustomerID = customer.CustomerID;
            cart.ShoppingCartCurrencyID = euro.CurrencyID;
            cart.ShoppingCartDiscountCouponID = coupon.DiscountCouponID;
            cart.ShoppingCartBillingAddressID = address.AddressID;
            cart.ShoppingCartShippingAddressID = address.AddressID;
            cart.ShoppingCartShippingOptionID = shipping.ShippingOptionID;
            cart.ShoppingCartPaymentOptionID = payment.PaymentOptionID;
            // Zero-unit entries are filtered out, so CartItems is Book, Pen, Cup (then Old), and
            // tests rely on index 1 being Pen and index 2 being Cup.
            foreach (var item in new[] { Tuple.Create(book, 1), Tuple.Create(pen, 2), Tuple.Create(cup, 3), Tuple.Create(old, withDisabled ? 1 : 0) }.Where(t => t.Item2 > 0))
            {
                cart.CartItems.Add(new ShoppingCartItemInfo { SKUID = item.Item1.SKUID, CartItemUnits = item.Item2, CartItemGUID = Guid.NewGuid() });
            }
            return cart;
        }


        /// <summary>
        /// Rows are separated by ";" and the chosen columns within a row by ":".
        /// </summary>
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


        [Fact]
        public void StoredCartsAreFoundEmptiedAndExpired()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                ShoppingCartInfo old = Store(false);
                // Saved first so the UPDATE, which has no WHERE clause, ages only this cart by 40
                // days.
                ShoppingCartInfoProvider.SetShoppingCartInfo(old);
                SqlHelperClass.ExecuteQuery("UPDATE COM_ShoppingCart SET ShoppingCartLastUpdate = @Date", new object[,] { { "@Date", DateTime.Now.AddDays(-40), null } }, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery);
                ShoppingCartInfo cart = ShoppingCartInfoProvider.CreateShoppingCartInfo(old.ShoppingCartSiteID);
                cart.ShoppingCartUserID = 1;
                ShoppingCartInfoProvider.SetShoppingCartInfo(cart);
                foreach (ShoppingCartItemInfo item in old.CartItems)
                {
                    item.ShoppingCartID = cart.ShoppingCartID;
                }
                // The old cart's items are moved under the new cart before saving, so the stored
                // cart for user 1 has 3 items.
                ShoppingCartItemInfoProvider.SetShoppingCartItems(old.CartItems);

                // Only the aged cart is listed as expired; the new one was just saved.
                string expired = Rows(ShoppingCartInfoProvider.GetExpiredShoppingCarts().Tables[0], "ShoppingCartID");
                ShoppingCartInfo found = ShoppingCartInfoProvider.GetShoppingCartInfo(1, "Default");
                // By this point COM_ShoppingCart holds only the new cart's row, and the user and
                // site lookup finds that cart with its 3 moved items.
                string stored = found.ShoppingCartID + ":" + found.CartItems.Count + ":" + Rows(SqlHelperClass.ExecuteQuery("SELECT ShoppingCartID FROM COM_ShoppingCart", null, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery).Tables[0], "ShoppingCartID");
                // Emptying clears both the object's items and the stored ones, so both the object
                // and a fresh reload count 0.
                ShoppingCartInfoProvider.EmptyShoppingCart(found);

                return (expired == old.ShoppingCartID.ToString()) + " " + (stored == cart.ShoppingCartID + ":3:" + cart.ShoppingCartID) + " " + found.CartItems.Count + " " + ShoppingCartInfoProvider.GetShoppingCartInfo(cart.ShoppingCartID).CartItems.Count;
            });

            Assert.Equal("True True 0 0", result);
        }


        /// <summary>
        /// Statuses New (disabled), Accepted and Shipped; the store's cart checked out.
        /// </summary>
        private static OrderInfo Checkout(ShoppingCartInfo cart)
        {
            // StatusOrder advances even when a status already exists, so a second call keeps the
            // orders 1 to 3 and adds nothing twice.
            int order = 1;
            foreach (var status in new[] { Tuple.Create("New", false), Tuple.Create("Accepted", true), Tuple.Create("Shipped", true) })
            {
                if (OrderStatusInfoProvider.GetOrderStatusInfo(status.Item1) == null)
                {
                    OrderStatusInfoProvider.SetOrderStatusInfo(new OrderStatusInfo { StatusName = status.Item1, StatusDisplayName = status.Item1, StatusEnabled = status.Item2, StatusOrder = order });
                }
                order++;
            }
            // The cart is evaluated first so the order is written with computed totals; SetOrder
            // then sets cart.OrderId, which the lookup uses.
            ShoppingCartInfoProvider.EvaluateShoppingCartContent(cart);
            ShoppingCartInfoProvider.SetOrder(cart);
            return OrderInfoProvider.GetOrderInfo(cart.OrderId);
        }


        /// <summary>
        /// Public and parameterless so it can be passed to host.Eval as a method group.
        /// </summary>
        public static string CheckoutAndMail()
        {
            ShoppingCartInfo cart = Store(false);
            OrderInfo order = Checkout(cart);
            DataSet items = OrderItemInfoProvider.GetOrderItems("OrderItemOrderID = " + order.OrderID, "OrderItemID");
            // New is disabled, so the order starts as Accepted. The total is 118.2 in euros
            // without Old, plus shipping 5, giving 123.2. Order items keep dollar unit prices, Pen
            // stock reads 8 after 2 sold, and the invoice has its header and the euro-formatted
            // total.
            string placed = OrderStatusInfoProvider.GetOrderStatusInfo(order.OrderStatusID).StatusName + " " + (order.OrderInvoiceNumber == order.OrderID.ToString()) + " " + order.OrderTotalPrice + " "
                + Rows(items.Tables[0], "OrderItemSKUName", "OrderItemUnitCount", "OrderItemUnitPrice") + " " + SKUInfoProvider.GetSKUInfo(((ShoppingCartItemInfo)cart.CartItems[1]).SKUID).SKUAvailableItems + " "
                + order.OrderInvoice.Contains("<h1>Invoice " + order.OrderID + "</h1>") + order.OrderInvoice.Contains("123.20 EUR");

            // A cart rebuilt from the order is flagged IsCreatedFromOrder, holds the 3 items and
            // keeps the same customer.
            ShoppingCartInfo fromOrder = ShoppingCartInfoProvider.GetShoppingCartInfoFromOrder(order.OrderID);
            // The next enabled status after Accepted is Shipped; the history row records that move
            // by user 1, whose name appears as "public" in the list.
            OrderStatusInfo next = OrderStatusInfoProvider.GetNextEnabledStatus(order.OrderStatusID);
            OrderStatusUserInfoProvider.SetOrderStatusUserInfo(new OrderStatusUserInfo { OrderID = order.OrderID, FromStatusID = order.OrderStatusID, ToStatusID = next.StatusID, ChangedByUserID = 1, Date = DateTime.Now });
            order.OrderStatusID = next.StatusID;
            OrderInfoProvider.SetOrderInfo(order);

            // Two mails go to the customer, which the SMTP receiver in the test collects.
            OrderInfoProvider.SendOrderNotificationToCustomer(cart);
            OrderInfoProvider.SendOrderStatusNotificationToCustomer(cart);
            return placed + " | " + fromOrder.IsCreatedFromOrder + " " + fromOrder.CartItems.Count + " " + fromOrder.ShoppingCartCustomerID.Equals(cart.ShoppingCartCustomerID) + " | "
                + Rows(OrderStatusUserInfoProvider.GetOrderStatusList(order.OrderID).Tables[0], "FromStatusDisplayName", "ToStatusDisplayName", "UserName") + " "
                + OrderStatusInfoProvider.GetOrderStatusInfo(OrderInfoProvider.GetOrderInfo(order.OrderID).OrderStatusID).StatusName + " | " + PaymentOptionInfoProvider.GetPaymentURL(cart);
        }


        [Fact]
        public void CheckoutMakesTheOrderWithItsInvoiceStatusHistoryMailAndPaymentURL()
        {
            using (var smtp = new SmtpReceiver())
            {
                var host = SiteHost.Create();
                // The SMTP server key points at the local receiver's port, so the two
                // notifications reach it.
                Keys.Set(host, "CMSSMTPServer", "127.0.0.1:" + smtp.Port);

                Assert.Equal("Accepted True 123.2 Book:1:100;Pen:2:50;Cup:3:10 8 TrueTrue | True 3 True | Accepted:Shipped:public Shipped | https://pay.example/?sum=123.2&cur=EUR",
                    host.Eval(CheckoutAndMail));
                // The assertions expect the status mail at index 0 and the order mail at index 1.
                string[] mails = smtp.Mails(2);
                Assert.StartsWith("ann@localhost|Status of your order ", mails[0]);
                Assert.StartsWith("ann@localhost|Your order ", mails[1]);
            }
        }


        [Fact]
        public void StatusesMoveInTheirOrderGuestsGetNoOrderAndADeletedOrderTakesItsItemsAndHistory()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                ShoppingCartInfo cart = Store(false);
                OrderInfo order = Checkout(cart);
                OrderStatusInfo accepted = OrderStatusInfoProvider.GetOrderStatusInfo("Accepted"), shipped = OrderStatusInfoProvider.GetOrderStatusInfo("Shipped");
                // A history row referencing the order, so CheckDependencies on Accepted has
                // something to find.
                OrderStatusUserInfoProvider.SetOrderStatusUserInfo(new OrderStatusUserInfo { OrderID = order.OrderID, FromStatusID = accepted.StatusID, ToStatusID = shipped.StatusID, ChangedByUserID = 1 });
                // From New 1, Accepted 2, Shipped 3, two moves up bring Shipped to 1 and New to 2,
                // pushing Accepted to 3. The third move up and the move down of Accepted are at
                // the edges and change nothing, leaving "Shipped:1;New:2;Accepted:3".
                OrderStatusInfoProvider.MoveStatusUp(shipped.StatusID);
                OrderStatusInfoProvider.MoveStatusUp(shipped.StatusID);
                OrderStatusInfoProvider.MoveStatusUp(shipped.StatusID);
                OrderStatusInfoProvider.MoveStatusDown(accepted.StatusID);
                // Shipped is now first and enabled, so it has no previous enabled status.
                string statuses = Rows(OrderStatusInfoProvider.GetStatuses(StatusEnum.Both).Tables[0], "StatusName", "StatusOrder") + " " + OrderStatusInfoProvider.GetLastStatusOrder() + " "
                    + OrderStatusInfoProvider.GetFirstEnabledStatus().StatusName + " " + (OrderStatusInfoProvider.GetPreviousEnabledStatus(shipped.StatusID) == null) + " " + OrderStatusInfoProvider.CheckDependencies(accepted.StatusID);

                ShoppingCartInfo guest = ShoppingCartInfoProvider.CreateShoppingCartInfo(cart.ShoppingCartSiteID);
                // A cart with no customer or items gets no order, so guest.OrderId stays 0.
                ShoppingCartInfoProvider.SetOrder(guest);

                // Deleting the order also removes its items and its status history, so both the
                // order count and the summed count of those two tables are 0.
                OrderInfoProvider.DeleteOrderInfo(order.OrderID);
                return statuses + " " + guest.OrderId + " " + OrderInfoProvider.GetOrders().Tables[0].Rows.Count + " "
                    + SqlHelperClass.ExecuteQuery("SELECT (SELECT COUNT(*) FROM COM_OrderItem) + (SELECT COUNT(*) FROM COM_OrderStatusUser)", null, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery).Tables[0].Rows[0][0];
            });

            Assert.Equal("Shipped:1;New:2;Accepted:3 3 Shipped True True 0 0 0", result);
        }


        [Fact]
        public void TopSellersAndProductsBoughtTogetherComeFromTheOrders()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                ShoppingCartInfo cart = Store(false);
                Checkout(cart);
                ShoppingCartInfo second = ShoppingCartInfoProvider.CreateShoppingCartInfo(cart.ShoppingCartSiteID);
                // The customer and billing address are copied so Checkout can turn this second
                // cart into an order.
                second.ShoppingCartCustomerID = cart.ShoppingCartCustomerID;
                second.ShoppingCartBillingAddressID = cart.ShoppingCartBillingAddressID;
                int cup = ((ShoppingCartItemInfo)cart.CartItems[2]).SKUID, book = ((ShoppingCartItemInfo)cart.CartItems[0]).SKUID;
                second.CartItems.Add(new ShoppingCartItemInfo { SKUID = cup, CartItemUnits = 4, CartItemGUID = Guid.NewGuid() });
                Checkout(second);

                // Cup sold 3 + 4 = 7 and Pen 2, beating Book's 1 for the top two. Pen and Cup were
                // bought with Book, another site ID gives null, and Book has dependencies because
                // it was ordered.
                return Rows(SKUInfoProvider.GetTopNProductsBySales(2, cart.ShoppingCartSiteID, null).Tables[0], "SKUName", "SKUSold") + " "
                    + Rows(SKUInfoProvider.GetRelatedProductsByBuy(book, cart.ShoppingCartSiteID).Tables[0], "SKUName") + " " + (SKUInfoProvider.GetRelatedProductsByBuy(book, cart.ShoppingCartSiteID + 1) == null)
                    + " " + SKUInfoProvider.CheckDependencies(book);
            });

            Assert.Equal("Cup:7;Pen:2 Pen;Cup True True", result);
        }


        /// <summary>
        /// Minimal implementation of IMultiBuyDiscount, used to feed the applicator discounts by
        /// name.
        /// </summary>
        private class Discount : IMultiBuyDiscount
        {
            public string DiscountName { get; set; }
            public double Value { get; set; }
            public bool IsFlat { get; set; }
        }


        /// <summary>
        /// Exposes GetDiscountsSummary as name:value:value-in-main-currency entries joined by ";".
        /// </summary>
        private class Applicator : MultiBuyDiscountsApplicator
        {
            public string Summary()
            {
                return string.Join(";", GetDiscountsSummary().Select(s => s.Name + ":" + s.Value + ":" + s.ValueInMainCurrency));
            }
        }


        [Fact]
        public void MultiBuySavingsArePerDiscountAndFlatItemDiscountsStopAtThePrice()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                ShoppingCartInfo cart = Store(false);
                ShoppingCartInfoProvider.EvaluateShoppingCartContent(cart);
                ShoppingCartItemInfo pen = (ShoppingCartItemInfo)cart.CartItems[1], cup = (ShoppingCartItemInfo)cart.CartItems[2];
                var applicator = new Applicator();
                var half = new Discount { DiscountName = "Half", Value = 50 };
                // Applying the same discount twice adds both savings under one name: half of Cup's
                // taxed unit 4.5 × 1.2 = 5.4 is 2.7, twice gives 5.4 in euros and 10.8 in dollars.
                applicator.ApplyDiscount(half, cup, 1);
                applicator.ApplyDiscount(half, cup, 1);
                // The flat 3 counts in the main currency: 1.5 in euros and 3 in dollars.
                applicator.ApplyDiscount(new Discount { DiscountName = "Three off", Value = 3, IsFlat = true }, pen, 1);

                var flat = new ItemDiscount { ItemDiscountValue = 15, ItemDiscountIsFlat = true };
                // A flat 15 off is cut to the price passed, giving 10 for 10 and the full 15 for
                // 20.
                return applicator.Summary() + " " + ItemDiscountProvider.CalculateUnitDiscount(cup, flat, 10) + " " + ItemDiscountProvider.CalculateUnitDiscount(cup, flat, 20);
            });

            Assert.Equal("Half:5.4:10.8;Three off:1.5:3 10 15", result);
        }
    }
}
