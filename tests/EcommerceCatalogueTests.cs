/*
 * Exercises the catalogue side of the e-commerce providers, with each test creating its own site
 * host. Inside host.Eval a lambda stores departments, products, customers, currencies, taxes or
 * discounts through the providers and reads them back. The readings are flattened into one
 * space-separated string that a single Assert.Equal checks, so one mismatch shows every value at
 * once. Rows, NewSKU and NewTaxClass are the helpers those lambdas use to build records and turn
 * query results into comma lists. No test reads data it did not create, and the last test also
 * requests a page served by the host.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;

using CMS.CMSEcommerce;
using CMS.Ecommerce;
using CMS.LicenseProvider;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using Xunit;

using CouponProvider = CMS.Ecommerce.DiscountCouponInfoProvider;
using LevelProvider = CMS.Ecommerce.DiscountLevelInfoProvider;
using OldCouponProvider = CMS.CMSEcommerce.DiscountCouponInfoProvider;
using OldLevelProvider = CMS.CMSEcommerce.DiscountLevelInfoProvider;

namespace CMS.Tests
{
    /// <summary>
    /// 030 e-commerce catalogue over a fresh database in the site: products, departments and their
    /// tax classes, customers, addresses and statuses, currencies, exchange rates, taxes
    /// and shipping, discount levels, coupons and volume discounts.
    /// </summary>
    public class EcommerceCatalogueTests
    {
        /// <summary>
        /// Joins one column of the first table in the order the query returned the rows, with
        /// commas and no spaces. An empty table gives an empty string, which shows in the expected
        /// strings as nothing between two separators. Convert.ToString turns a DBNull cell into an
        /// empty string instead of throwing.
        /// </summary>
        private static string Rows(DataSet ds, string column)
        {
            return string.Join(",", ds.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToString(r[column])));
        }


        /// <summary>
        /// Saves an enabled product and returns the same object that was passed to SetSKUInfo, so
        /// the SKUID and SKUGUID the provider fills in are the keys later calls use.
        /// </summary>
        private static SKUInfo NewSKU(string name, double price, int departmentId = 0, int optionCategoryId = 0)
        {
            var sku = new SKUInfo { SKUName = name, SKUPrice = price, SKUEnabled = true, SKUDepartmentID = departmentId, SKUOptionCategoryID = optionCategoryId };
            SKUInfoProvider.SetSKUInfo(sku);
            return sku;
        }


        /// <summary>
        /// Uses the one name as both code name and display name, so lookups and result columns read
        /// "TaxClassName" with the same text.
        /// </summary>
        private static TaxClassInfo NewTaxClass(string name)
        {
            var taxClass = new TaxClassInfo { TaxClassName = name, TaxClassDisplayName = name };
            TaxClassInfoProvider.SetTaxClassInfo(taxClass);
            return taxClass;
        }


        [Fact]
        public void NewProductsGetTheirDepartmentsTaxClassesAndWishlistsKeepThem()
        {
            // A new host per test keeps each test's store data apart, so IDs and sort orders start
            // from the same state every run.
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                var department = new DepartmentInfo { DepartmentName = "Books", DepartmentDisplayName = "Books" };
                DepartmentInfoProvider.SetDepartmentInfo(department);
                // The tax class goes only to the department, yet GetSKUTaxClasses for the book
                // returns "VAT", so a product saved into a department picks up that department's
                // tax classes.
                DepartmentTaxClassInfoProvider.AddTaxClassToDepartment(NewTaxClass("VAT").TaxClassID, department.DepartmentID);
                SKUInfo book = NewSKU("Novel", 10, department.DepartmentID);

                // The three options are saved in the order Red, Green, Blue in option category 7;
                // moving Red down swaps it with Green, so ordering by SKUOrder yields
                // "Green,Red,Blue".
                SKUInfo red = NewSKU("Red", 1, 0, 7), green = NewSKU("Green", 1, 0, 7), blue = NewSKU("Blue", 1, 0, 7);
                SKUInfoProvider.MoveSKUOptionDown(red.SKUID);
                string options = Rows(SKUInfoProvider.GetSKUs("SKUOptionCategoryID = 7", "SKUOrder"), "SKUName");

                // Wishlist of user 1: the check right after adding gives True, and the check after
                // removal, made in the return expression, gives False.
                SKUInfoProvider.AddSKUToWishlist(1, book.SKUID);
                bool inWishlist = SKUInfoProvider.IsSKUInWishlist(1, book.SKUID);
                SKUInfoProvider.RemoveSKUFromWishlist(1, book.SKUID);

                // The GUID lookup is compared by SKUID so that finding the book by SKUGUID shows
                // up as True in the string.
                return Rows(TaxClassInfoProvider.GetSKUTaxClasses(book.SKUID), "TaxClassName") + " " + SKUInfoProvider.GetSKUInfo(book.SKUID).SKUName + " "
                    + SKUInfoProvider.GetSKUInfo(book.SKUGUID).SKUID.Equals(book.SKUID) + " " + options + " " + inWishlist + " " + SKUInfoProvider.IsSKUInWishlist(1, book.SKUID);
            });

            Assert.Equal("VAT Novel True Green,Red,Blue True False", result);
        }


        [Fact]
        public void CustomersTheirAddressesDepartmentUsersAndStatusesAreFound()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                var customer = new CustomerInfo { CustomerFirstName = "Ann", CustomerLastName = "Lee", CustomerUserID = 2, CustomerEnabled = true };
                CustomerInfoProvider.SetCustomerInfo(customer);
                // One billing address, one disabled shipping address and one enabled shipping
                // address; with the flags false, true, true only "Depot" comes back, so both the
                // billing-only and the disabled address are left out.
                foreach (var address in new[] { new AddressInfo { AddressName = "Home", AddressIsBilling = true, AddressEnabled = true }, new AddressInfo { AddressName = "Old", AddressIsShipping = true, AddressEnabled = false }, new AddressInfo { AddressName = "Depot", AddressIsShipping = true, AddressEnabled = true } })
                {
                    address.AddressCustomerID = customer.CustomerID;
                    AddressInfoProvider.SetAddressInfo(address);
                }

                var department = new DepartmentInfo { DepartmentName = "Toys", DepartmentDisplayName = "Toys" };
                DepartmentInfoProvider.SetDepartmentInfo(department);
                // Only user 2 is added, so the two IsUserInDepartment calls give "TrueFalse" with
                // no space between them.
                DepartmentInfoProvider.AddUserToDepartment(department.DepartmentID, 2);

                InternalStatusInfoProvider.SetInternalStatusInfo(new InternalStatusInfo { InternalStatusName = "new", InternalStatusDisplayName = "New", InternalStatusEnabled = true });
                // The disabled status is stored too, so that GetStatuses(StatusEnum.Enabled)
                // returning just "new" shows the filter at work.
                InternalStatusInfoProvider.SetInternalStatusInfo(new InternalStatusInfo { InternalStatusName = "old", InternalStatusDisplayName = "Old", InternalStatusEnabled = false });

                return Rows(AddressInfoProvider.GetAddressesForCustomer(customer.CustomerID, false, true, true), "AddressName") + " "
                    + CustomerInfoProvider.GetCustomerInfoByUserId(2).CustomerLastName + " "
                    + DepartmentInfoProvider.IsUserInDepartment(department.DepartmentID, 2) + DepartmentInfoProvider.IsUserInDepartment(department.DepartmentID, 1) + " "
                    + Rows(InternalStatusInfoProvider.GetStatuses(StatusEnum.Enabled), "InternalStatusName");
            });

            Assert.Equal("Depot Lee TrueFalse new", result);
        }


        [Fact]
        public void CurrencyRatesTaxesShippingAndRecalculationFollowTheStoreData()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                // With the web farm setting on, RecalculateValues leaves a task in
                // CMS_WebFarmTask, which the test reads back directly.
                SettingsKeyProvider.SetValue("CMSWebFarmEnabled", true);
                // Only the franc has CurrencyRoundTo, so RoundTo on it gives 3.14 from 3.14159.
                CurrencyInfo franc = new CurrencyInfo { CurrencyName = "CHF", CurrencyDisplayName = "Franc", CurrencyCode = "CHF", CurrencyRoundTo = 2, CurrencyEnabled = true }, euro = new CurrencyInfo { CurrencyName = "EUR", CurrencyDisplayName = "Euro", CurrencyCode = "EUR", CurrencyEnabled = true };
                CurrencyInfoProvider.SetCurrencyInfo(franc);
                CurrencyInfoProvider.SetCurrencyInfo(euro);
                // Valid from yesterday to tomorrow, so the table counts as current when
                // GetCurrentValidExchangeRate asks for the franc's rate of 0.8.
                var table = new ExchangeTableInfo { ExchangeTableDisplayName = "Now", ExchangeTableValidFrom = DateTime.Now.AddDays(-1), ExchangeTableValidTo = DateTime.Now.AddDays(1) };
                ExchangeTableInfoProvider.SetExchangeTableInfo(table);
                ExchangeRateInfoProvider.SetExchangeRateInfo(new ExchangeRateInfo { ExchangeTableID = table.ExchangeTableID, ExchangeRateToCurrencyID = franc.CurrencyID, ExchangeRateValue = 0.8 });

                SKUInfo lamp = NewSKU("Lamp", 12.5);
                TaxClassInfo vat = NewTaxClass("VAT"), local = NewTaxClass("Local");
                TaxClassInfoProvider.AddTaxClassToSKU(vat.TaxClassID, lamp.SKUID);
                TaxClassInfoProvider.AddTaxClassToSKU(local.TaxClassID, lamp.SKUID);
                TaxClassInfoProvider.SetTaxClassCountryInfo(new TaxClassCountryInfo { TaxClassID = vat.TaxClassID, CountryID = 1, TaxValue = 20 });
                // Local is a flat 3 for state 5, and VAT is 20 percent for country 1, on the same
                // lamp.
                TaxClassInfoProvider.SetTaxClassStateInfo(new TaxClassStateInfo { TaxClassID = local.TaxClassID, StateID = 5, TaxValue = 3, IsFlatValue = true });
                // With 5 and 1, matching the state and country rows above, both taxes come back as
                // "20,3"; with 0 and 2 neither row matches, so the part after the slash is empty.
                string taxes = Rows(TaxClassInfoProvider.GetSKUTaxClasses(lamp.SKUID, 5, 1), "TaxValue") + "/" + Rows(TaxClassInfoProvider.GetSKUTaxClasses(lamp.SKUID, 0, 2), "TaxValue");

                string rounded = CurrencyInfoProvider.RoundTo(3.14159, franc.CurrencyID) + " " + CurrencyInfoProvider.GetCurrentValidExchangeRate(franc.CurrencyID);
                // Both calls use charge 5 and 80; the first returns 0 and the second the full 5,
                // so the charge is dropped only for the larger amount, 100, and kept for 50.
                string shipping = ShippingOptionInfoProvider.ApplyShippingFreeLimit(5, 100, 80) + "," + ShippingOptionInfoProvider.ApplyShippingFreeLimit(5, 50, 80);

                // A cart in CHF with shipping 5 on a site without a free-shipping limit
                var post = new ShippingOptionInfo { ShippingOptionName = "Post", ShippingOptionDisplayName = "Post", ShippingOptionCharge = 5, ShippingOptionEnabled = true };
                ShippingOptionInfoProvider.SetShippingOptionInfo(post);
                ShoppingCartInfo cart = ShoppingCartInfoProvider.CreateShoppingCartInfo(SiteInfoProvider.GetSiteInfo("Default").SiteID);
                cart.ShoppingCartCurrencyID = franc.CurrencyID;
                cart.ShoppingCartShippingOptionID = post.ShippingOptionID;
                ShoppingCartInfoProvider.SetShoppingCartInfo(cart);
                ShoppingCartItemInfoProvider.SetShoppingCartItemInfo(new ShoppingCartItemInfo { ShoppingCartID = cart.ShoppingCartID, SKUID = lamp.SKUID, CartItemUnits = 1, CartItemGUID = Guid.NewGuid() });
                // Reloads and re-evaluates the stored cart on each call, so a second call sees
                // prices and rates as they are then. Before recalculation the lamp is 12.5 / 0.8 =
                // 15.625 and shipping 5 / 0.8 = 6.25, giving the total 21.875.
                Func<string> total = () => { ShoppingCartInfo c = ShoppingCartInfoProvider.GetShoppingCartInfo(cart.ShoppingCartID); ShoppingCartInfoProvider.EvaluateShoppingCartContent(c); return c.TotalShipping + ":" + c.TotalPrice; };
                // The franc is used by the saved cart and the euro by nothing, so the dependency
                // checks read "TrueFalse".
                string cartTotal = total() + " " + CurrencyInfoProvider.CheckDependencies(franc.CurrencyID) + CurrencyInfoProvider.CheckDependencies(euro.CurrencyID);

                // Multiplies stored values by 2: the lamp's price becomes 25 and the franc rate
                // 1.6. Because the web farm is on, one Reload task targeting
                // RecalculateValuesCleanup is written, with the flags in its text data. The cart
                // total read afterwards is unchanged at 25 / 1.6 = 15.625 plus 6.25, since amounts
                // and rate were scaled by the same factor.
                CurrencyInfoProvider.RecalculateValues(2, 2, true, true, true, false, false, false, true, false, true);
                DataSet tasks = SqlHelperClass.ExecuteQuery("SELECT TaskType, TaskTarget, TaskTextData FROM CMS_WebFarmTask", null, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery);

                return taxes + " " + rounded + " " + shipping + " " + SKUInfoProvider.GetSKUInfo(lamp.SKUID).SKUPrice + " " + CurrencyInfoProvider.GetCurrentValidExchangeRate(franc.CurrencyID) + " "
                    + Rows(tasks, "TaskType") + ":" + Rows(tasks, "TaskTarget") + ":" + Rows(tasks, "TaskTextData") + " | " + cartTotal + " " + total();
            });

            Assert.Equal("20,3/ 3.14 0.8 0,5 25 1.6 Reload:RecalculateValuesCleanup:T;T;T;F;F;T;T | 6.25:21.875 TrueFalse 6.25:21.875", result);
        }


        [Fact]
        public void DiscountLevelsCouponsAndVolumeDiscountsApplyToTheirProducts()
        {
            var host = SiteHost.Create();

            string result = host.Eval(() =>
            {
                var department = new DepartmentInfo { DepartmentName = "Garden", DepartmentDisplayName = "Garden" };
                DepartmentInfoProvider.SetDepartmentInfo(department);
                var level = new DiscountLevelInfo { DiscountLevelName = "Gold", DiscountLevelDisplayName = "Gold", DiscountLevelValue = 10, DiscountLevelEnabled = true, DiscountLevelValidTo = DateTime.Now.AddDays(1) };
                LevelProvider.SetDiscountLevelInfo(level);
                // Assigned through the CMS.CMSEcommerce provider, while the level is saved and
                // reloaded through the CMS.Ecommerce one.
                OldLevelProvider.AddToDepartment(level.DiscountLevelID, department.DepartmentID);
                // Reloaded after the assignment, so IsInDepartment below runs on the stored level
                // rather than the instance built before it.
                level = LevelProvider.GetDiscountLevelInfo(level.DiscountLevelID);
                // Never saved; its ValidTo is yesterday, so IsValid gives False against the Gold
                // level's True.
                var expired = new DiscountLevelInfo { DiscountLevelName = "Old", DiscountLevelDisplayName = "Old", DiscountLevelEnabled = true, DiscountLevelValidTo = DateTime.Now.AddDays(-1) };

                SKUInfo rake = NewSKU("Rake", 20), hose = NewSKU("Hose", 30);
                var coupon = new DiscountCouponInfo { DiscountCouponCode = "SPRING", DiscountCouponDisplayName = "Spring", DiscountCouponValue = 5, DiscountCouponIsFlatValue = true };
                CouponProvider.SetDiscountCouponInfo(coupon);
                // The coupon is tied to the rake only, so the assignment checks read "TrueFalse"
                // for rake and hose.
                OldCouponProvider.AddSKUToDiscountCoupon(rake.SKUID, coupon.DiscountCouponID);
                int couponId = OldCouponProvider.GetDiscountCouponInfo("SPRING").DiscountCouponID;

                // Two tiers whose value equals their minimum count. The lookup returns the highest
                // tier not above the units: 3 finds none, 7 finds 5 and 12 finds 10.
                foreach (int minCount in new[] { 5, 10 })
                {
                    VolumeDiscountInfoProvider.SetVolumeDiscountInfo(new VolumeDiscountInfo { VolumeDiscountSKUID = rake.SKUID, VolumeDiscountMinCount = minCount, VolumeDiscountValue = minCount });
                }
                Func<int, string> volume = units => { VolumeDiscountInfo discount = VolumeDiscountInfoProvider.GetVolumeDiscountInfo(rake.SKUID, units); return (discount != null) ? discount.VolumeDiscountValue.ToString() : "none"; };

                // Under this request context GetDiscountCoupons throws LicenseException, caught as
                // "refused". The finally block clears the context, so the call in the return
                // expression runs without it and counts the one coupon.
                HttpContext.Current = new HttpContext(new HttpRequest("", "http://shop.example.com/", ""), new HttpResponse(TextWriter.Null));
                string licence;
                try
                {
                    licence = CouponProvider.GetDiscountCoupons().Count().ToString();
                }
                catch (LicenseException)
                {
                    licence = "refused";
                }
                finally
                {
                    HttpContext.Current = null;
                }

                // IsInDepartment accepts both the department ID and its name "Garden", while the
                // next ID gives False.
                return level.IsInDepartment(department.DepartmentID) + " " + level.IsInDepartment("Garden") + " " + level.IsInDepartment(department.DepartmentID + 1) + " " + level.IsValid + expired.IsValid + " "
                    + OldCouponProvider.IsSKUAssignedToDiscountCoupon(rake.SKUID, couponId) + OldCouponProvider.IsSKUAssignedToDiscountCoupon(hose.SKUID, couponId) + " "
                    + volume(3) + "," + volume(7) + "," + volume(12) + " " + licence + " " + CouponProvider.GetDiscountCoupons().Count();
            });

            Assert.Equal("True True False TrueFalse TrueFalse none,5,10 refused 1", result);
        }


        [Fact]
        public void SiteDefaultCurrencyOfARequestComesFromTheMainCurrencyThroughTheModule()
        {
            // The host gets an extra page that writes the current site's SiteDefaultCurrencyID
            // into the response body.
            var host = SiteHost.Create(new System.Collections.Generic.Dictionary<string, string> { { "currency.aspx", "<%@ Page Language=\"C#\" %><%= CMS.CMSHelper.CMSContext.CurrentSite.SiteDefaultCurrencyID %>" } });

            string result = host.Eval(() =>
            {
                // USD is marked as the main currency; its ID is the only value the lambda returns.
                var dollar = new CurrencyInfo { CurrencyName = "USD", CurrencyDisplayName = "Dollar", CurrencyCode = "USD", CurrencyIsMain = true, CurrencyEnabled = true };
                CurrencyInfoProvider.SetCurrencyInfo(dollar);
                return dollar.CurrencyID.ToString();
            });

            // The page's body must equal the new currency's ID, so the site default read during a
            // request is the main currency just saved.
            Assert.Equal(result, host.Request("GET", "/currency.aspx").Body);
        }
    }
}
