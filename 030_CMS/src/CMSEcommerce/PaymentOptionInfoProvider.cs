using System;
using System.Data;

using CMS.DataEngine;
using CMS.Ecommerce;
using CMS.SettingsProvider;
using CMS.PortalEngine;
using CMS.SiteProvider;
using CMS.GlobalHelper;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing PaymentOptionInfo management.
    /// </summary>
    public static class PaymentOptionInfoProvider
    {
        #region "Variables"

        /// <summary>
        /// Both caches stay null until first use. The second is keyed by "sitename.optionname",
        /// lower-cased.
        /// </summary>
        private static ProviderIntDictionary paymentOptionById = null;
        private static ProviderStringDictionary paymentOptionByIdSiteName = null;
        private static readonly object tableLock = new object();

        #endregion


        #region "Public methods"

        /// <summary>
        /// Builds both caches under the same double-checked LoadTables pattern as the status
        /// provider; the fields are published only after the dictionaries are filled.
        /// </summary>
        private static void LoadPaymentOption()
        {
            if (SettingsHelper.LoadTables(paymentOptionById, paymentOptionByIdSiteName))
            {
                lock (tableLock)
                {
                    if (SettingsHelper.LoadTables(paymentOptionById, paymentOptionByIdSiteName))
                    {
                        ProviderIntDictionary dictById = new ProviderIntDictionary("ecommerce.paymentoption", "PaymentOptionID");
                        // The column list names the site ID and the option name, while the keys
                        // stored below are site name plus option name, as built by
                        // GetPaymentOptionFullCodeName.
                        ProviderStringDictionary dictByTitle = new ProviderStringDictionary("ecommerce.paymentoption", "PaymentOptionSiteID;PaymentOptionName");

                        if (SettingsHelper.LoadHashTables("ecommerce.paymentoption", LoadHashtableEnum.Both) != LoadHashtableEnum.None)
                        {
                            // Get the data
                            DataSet ds = GetPaymentOptions();
                            if (!DataHelper.DataSourceIsEmpty(ds))
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    PaymentOptionInfo paymentOptionObj = new PaymentOptionInfo(dr);
                                    dictById[paymentOptionObj.PaymentOptionID] = paymentOptionObj;
                                    // Resolves the site name for each row. If the site is not
                                    // found, the key becomes ".name", so "Card" becomes ".card".
                                    dictByTitle[GetPaymentOptionFullCodeName(paymentOptionObj.PaymentOptionSiteID, paymentOptionObj.PaymentOptionName)] = paymentOptionObj;
                                }
                            }
                        }

                        // Create table of all payment options
                        paymentOptionById = dictById;
                        paymentOptionByIdSiteName = dictByTitle;
                    }
                }
            }
        }


        /// <summary>
        /// Gets payment option info.
        /// </summary>
        /// <param name="paymentOptionId">Payment option id</param>
        public static PaymentOptionInfo GetPaymentOptionInfo(int paymentOptionId)
        {
            if (paymentOptionId <= 0)
            {
                return null;
            }

            LoadPaymentOption();
            PaymentOptionInfo paymentOptionObj = null;

            // Try to get payment option from the hashtable
            IInfoObject obj = null;
            if (paymentOptionById.Contains(paymentOptionId, out obj))
            {
                paymentOptionObj = (PaymentOptionInfo)obj;
            }
            // Record is not stored already
            else
            {
                // A missing ID is cached as null, so later lookups return null without another
                // query.
                paymentOptionObj = GetPaymentOptionInfoFromDB(paymentOptionId);

                // Add object to the Hashtable
                paymentOptionById[paymentOptionId] = paymentOptionObj;
            }

            return paymentOptionObj;
        }


        /// <summary>
        /// Gets payment option info.
        /// </summary>
        /// <param name="paymentOptionName">Payment option name</param>
        /// <param name="siteName">Name of the site</param>
        public static PaymentOptionInfo GetPaymentOptionInfo(string paymentOptionName, string siteName)
        {
            // Both parts are required because the cache key is built from them; an unknown site
            // name throws later, in the database lookup.
            if (paymentOptionName == null || siteName == null)
            {
                return null;
            }

            LoadPaymentOption();

            // The key is lower-cased, so "Shop"/"Card" and "shop"/"CARD" hit the same cache entry.
            string paymentOptionFullCodeName = GetPaymentOptionFullCodeName(siteName, paymentOptionName);
            PaymentOptionInfo paymentOptionObj = null;

            // Try to get payment option from the hashtable
            IInfoObject obj = null;
            if (paymentOptionByIdSiteName.Contains(paymentOptionFullCodeName, out obj))
            {
                paymentOptionObj = (PaymentOptionInfo)obj;
            }
            // Record is not stored already
            else
            {
                // May throw if siteName does not match an existing site. Only the name cache is
                // filled on a miss; the ID cache is left as it is.
                paymentOptionObj = GetPaymentOptionInfoFromDB(paymentOptionName, siteName);

                // Add object to the Hashtable
                paymentOptionByIdSiteName[paymentOptionFullCodeName] = paymentOptionObj;
            }

            return paymentOptionObj;
        }


        /// <summary>
        /// Returns PaymentOptionInfo structure for specified paymentOption from DB.
        /// </summary>
        /// <param name="paymentOptionId">PaymentOption id</param>
        private static PaymentOptionInfo GetPaymentOptionInfoFromDB(int paymentOptionId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            PaymentOptionInfo result = null;

            object[,] pars = new object[1, 3];
            pars[0, 0] = "@Id";
            pars[0, 1] = paymentOptionId;
            DataSet ds = cn.ExecuteQuery("ecommerce.paymentoption.select", pars);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new PaymentOptionInfo(ds.Tables[0].Rows[0]);
            }
            return result;
        }


        /// <summary>
        /// Returns PaymentOptionInfo structure for specified paymentOption from DB.
        /// </summary>
        /// <param name="paymentOptionName">PaymentOption name</param>
        /// <param name="siteName">Name of the site</param>
        private static PaymentOptionInfo GetPaymentOptionInfoFromDB(string paymentOptionName, string siteName)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            PaymentOptionInfo result = null;

            // Two parameter rows: the option name and the resolved site ID.
            object[,] pars = new object[2, 3];
            pars[0, 0] = "@PaymentOptionName";
            pars[0, 1] = paymentOptionName;

            // Ensure siteid
            SiteInfo si = SiteInfoProvider.GetSiteInfo(siteName);
            // A nonexistent site is an error here, not a null result, unlike an option that is
            // missing on a valid site.
            if (si == null)
            {
                throw new Exception("[PaymentOptionInfoProvider.GetPaymentOptionInfo]: Site with sitename '" + siteName + "' doesn't exist.");
            }

            pars[1, 0] = "@SiteID";
            pars[1, 1] = si.SiteID;
            DataSet ds = cn.ExecuteQuery("ecommerce.paymentoption.SelectByPaymentOptionName", pars);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new PaymentOptionInfo(ds.Tables[0].Rows[0]);
            }
            return result;            
        }


        /// <summary>
        /// Sets (updates or inserts) specified payment option.
        /// </summary>
        /// <param name="paymentOption">Payment option to set</param>
        public static void SetPaymentOptionInfo(PaymentOptionInfo paymentOption)
        {
            if (paymentOption != null)
            {
                // Ensure data
                LoadPaymentOption();

                // An ID greater than 0 updates; otherwise Insert runs and is expected to assign
                // the ID used as the cache key below.
                if (paymentOption.PaymentOptionID > 0)
                {
                    paymentOption.Update();
                }
                else
                {
                    paymentOption.Insert();
                }

                // Update the cached info
                string paymentOptionNameCode = GetPaymentOptionFullCodeName(paymentOption.PaymentOptionSiteID, paymentOption.PaymentOptionName);
                paymentOptionByIdSiteName.Update(paymentOptionNameCode, paymentOption);
                paymentOptionById.Update(paymentOption.PaymentOptionID, paymentOption);
            }
            else
            {
                throw new Exception("[PaymentOptionInfoProvider.SetPaymentOptionInfo]: No PaymentOptionInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified payment option.
        /// </summary>
        /// <param name="paymentOptionObj">PaymentOptionInfo object</param>
        public static void DeletePaymentOptionInfo(PaymentOptionInfo paymentOptionObj)
        {
            if (paymentOptionObj != null)
            {
                // Ensure data
                LoadPaymentOption();

                // Remove the dependencies
                object[,] pars = new object[1, 3];
                pars[0, 0] = "@PaymentOptionId";
                pars[0, 1] = paymentOptionObj.PaymentOptionID;
                GeneralConnection cn = ConnectionHelper.GetConnection();
                cn.ExecuteQuery("ecommerce.paymentoption.removedependencies", pars);

                // Remove the object from DB
                string paymentOptionFullCodeName = GetPaymentOptionFullCodeName(paymentOptionObj.PaymentOptionSiteID, paymentOptionObj.PaymentOptionName);

                paymentOptionObj.Delete();

                // Remove the info from both hashtables
                paymentOptionById.Delete(paymentOptionObj.PaymentOptionID);
                paymentOptionByIdSiteName.Delete(paymentOptionFullCodeName);
            }
        }


        /// <summary>
        /// Deletes specified payment option.
        /// </summary>
        /// <param name="paymentOptionId">Payment Option id</param>
        public static void DeletePaymentOptionInfo(int paymentOptionId)
        {
            // IDs of 0 or below yield null, and the delete then does nothing.
            PaymentOptionInfo paymentOptionObj = PaymentOptionInfoProvider.GetPaymentOptionInfo(paymentOptionId);
            DeletePaymentOptionInfo(paymentOptionObj);
        }


        /// <summary>
        /// Returns all optons.
        /// </summary>
        public static DataSet GetPaymentOptions()
        {
            return GetPaymentOptions(null, null);
        }


        /// <summary>
        /// Returns all options.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order clause. If null, "PaymentOptionOrder ASC" is used</param>
        public static DataSet GetPaymentOptions(string where, string orderBy)
        {
            return GetPaymentOptions(where, orderBy, 0, null);
        }


        /// <summary>
        /// Returns all options.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order clause. If null, "PaymentOptionOrder ASC" is used</param>
        /// <param name="topN">Top N limit</param>
        /// <param name="columns">Columns to get</param>
        public static DataSet GetPaymentOptions(string where, string orderBy, int topN, string columns)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.paymentoption.selectall", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns all options for site based on the specified status.
        /// </summary>
        /// <param name="siteId">ID of the site</param>
        /// <param name="status">A value indicating what payments to get</param>
        public static DataSet GetAllPaymentsForSite(int siteId, StatusEnum status)
        {
            // siteId is an int, so concatenating it into the SQL text can only add digits and a
            // sign.
            string where = "PaymentOptionSiteID = " + siteId;

            switch (status)
            {
                case StatusEnum.Enabled:
                    where += " AND PaymentOptionEnabled = 1";
                    break;

                case StatusEnum.Disabled:
                    where += " AND PaymentOptionEnabled = 0";
                    break;
            }

            // The results are always ordered by display name, not by PaymentOptionOrder.
            return GetPaymentOptions(where, "PaymentOptionDisplayName");
        }


        /// <summary>
        /// Checks if the specified payment option has some dependencies.
        /// </summary>
        /// <param name="paymentOptionId">Payment option id to check</param>
        public static bool CheckDependencies(int paymentOptionId)
        {
            bool result = false;

            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] pars = new object[1, 3];
            pars[0, 0] = "@ID";
            pars[0, 1] = paymentOptionId;            
            DataSet ds = cn.ExecuteQuery("ecommerce.paymentoption.CheckDependencies", pars);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }
            return result;
        }


        #region "Payment methods"

        /// <summary>
        /// Gets the payments gateway URL resolved from macros obtained from cart.
        /// </summary>
        /// <param name="cartObj">Shopping cart</param>
        public static string GetPaymentURL(ShoppingCartInfo cartObj)
        {
            // A null cart, or a cart whose payment option ID is not found, gives an empty string
            // rather than null.
            if (cartObj != null)
            {
                PaymentOptionInfo paymentObj = PaymentOptionInfoProvider.GetPaymentOptionInfo(cartObj.ShoppingCartPaymentOptionID);
                if (paymentObj != null)
                {
                    return ResolveUrlMacros(paymentObj.PaymentOptionPaymentGateUrl, cartObj);
                }
            }

            return "";
        }


        /// <summary>
        /// Resolves the given macros
        /// </summary>
        /// <param name="url">Macro expression to resolve</param>
        /// <param name="cartObj">Shopping cart containing user input data</param>
        public static string ResolveUrlMacros(string url, ShoppingCartInfo cartObj)
        {
            // Null or empty URL templates resolve to "".
            if (ValidationHelper.GetString(url, "") == "" || cartObj == null)
            {
                return "";
            }
            MacroResolver mr = new MacroResolver();
            // Cart data is registered in the resolver first; the two special macros added next
            // supply the gateway-specific amount and currency.
            cartObj.InitResolverData(mr);
            mr.SpecialMacros = new string[,] { 
                                                { "{%amount%}", cartObj.TotalPrice.ToString(System.Globalization.CultureInfo.InvariantCulture) },
                                                { "{%currency%}", cartObj.CurrencyInfoObj.CurrencyCode }
                                             };
            url = mr.ResolveMacros(url);
            
            return url;
        }


        /// <summary>
        /// Gets payment dataset by specified shipping ID.
        /// </summary>
        /// <param name="shippingID">Shipping option ID</param>
        public static DataSet GetShippingPaymentList(int shippingID)
        {
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ShippingOptionID";
            parameters[0, 1] = shippingID;

            // Get DataSet
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.paymentoption.SelectPaymentForShipping", parameters);
        }


        /// <summary>
        /// Adds a payment to the specified shipping option.
        /// </summary>
        /// <param name="paymentId">The payment ID</param>
        /// <param name="shippingId">The shipping option ID</param>
        public static void AddPaymentToShipping(int paymentId, int shippingId)
        {
            // Add payment to shipping
            PaymentShippingInfoProvider.AddPaymentToShipping(paymentId, shippingId);
        }


        /// <summary>
        /// Removes a payment from the specified shipping option.
        /// </summary>
        /// <param name="paymentId">The payment ID</param>
        /// <param name="shippingId">The shipping option ID</param>
        public static void RemovePaymentFromShipping(int paymentId, int shippingId)
        {
            // Remove payment from shipping
            PaymentShippingInfoProvider.RemovePaymentFromShipping(paymentId, shippingId);
        }


        /// <summary>
        /// Returns a dataset with a list of payments for specified shipping and selected or not selected payments.
        /// </summary>
        /// <param name="shippingOptionId">Shipping option ID</param>
        /// <param name="enabled">Displays enabled payments</param>
        /// <param name="disabled">Displays disabled payments</param>
        public static DataSet GetShippingPayments(int shippingOptionId, bool enabled, bool disabled)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            string where = String.Empty;
            object[,] parameters = new object[1, 3];
            // Unlike the other parameter names in this file, this one has no '@' prefix.
            parameters[0, 0] = "ShippingID";
            parameters[0, 1] = shippingOptionId;

            if (enabled)
            {
                if (disabled)
                {
                    // Both enabled and disabled are displayed
                    where = "";
                }
                else
                {
                    // Display enbaled only
                    where = "PaymentOptionEnabled = 1";
                }
            }
            else
            {
                if (disabled)
                {
                    // Display disabled only
                    where = "PaymentOptionEnabled = 0";
                }
                else
                {
                    // Neither enabled nor disabled should be displayed
                    return null;
                }
            }

            DataSet ds = cn.ExecuteQuery("ecommerce.PaymentOption.selectshippingpayments", parameters, where, null);

            return ds;
        }


        #endregion


        #region "Helper methods"

        /// <summary>
        /// Returns payment option full code name from payment option name and site id.
        /// </summary>
        /// <param name="siteID">Site ID</param>
        /// <param name="paymentOptionName">Payment option name</param>
        private static string GetPaymentOptionFullCodeName(int siteID, string paymentOptionName)
        {
            SiteInfo si = SiteInfoProvider.GetSiteInfo(ValidationHelper.GetInteger(siteID, 0));
            if (si != null)
            {
                return GetPaymentOptionFullCodeName(si.SiteName, paymentOptionName);
            }
            // An unknown site gives an empty site part, producing keys like ".card" that still
            // match the keys made while loading.
            return GetPaymentOptionFullCodeName("", paymentOptionName);
        }

        /// <summary>
        /// Returns payment option full code name from payment option name and site name.
        /// </summary>
        /// <param name="siteName">Site code name</param>
        /// <param name="paymentOptionName">Payment option name</param>
        private static string GetPaymentOptionFullCodeName(string siteName, string paymentOptionName)
        {
            // Throws on a null name. Lower-casing makes the keys case-insensitive across both
            // overloads, for example "Shop","Card" gives "shop.card".
            return siteName.ToLower() + "." + paymentOptionName.ToLower();
        }


        /// <summary>
        /// Removes the object from hashtables
        /// </summary>
        /// <param name="dataText">Text containing object ID or code name</param>
        public static void RemoveFromHash(string dataText)
        {
            if (paymentOptionById != null)
            {
                // A non-numeric dataText becomes 0, so only the name cache can match it. Name keys
                // are lower-cased, so dataText must already be in that form.
                paymentOptionById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }
            if (paymentOptionByIdSiteName != null)
            {
                paymentOptionByIdSiteName.Remove(dataText);
            }
        }


        /// <summary>
        /// Clears the items.
        /// </summary>
        /// <param name="logTasks">If true, clear log will be started</param>
        public static void Clear(bool logTasks)
        {
            // Uses the same lock as loading, so a clear never interleaves with a rebuild.
            SettingsHelper.ClearTables(tableLock, logTasks, paymentOptionById, paymentOptionByIdSiteName);
        }

        #endregion

        #endregion
    }
}
