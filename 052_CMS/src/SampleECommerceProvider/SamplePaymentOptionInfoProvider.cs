/*
 * Stores and reads payment options in COM_PaymentOption through SqlHelperClass.ExecuteQuery,
 * building a PaymentOptionInfo from the first row found or returning null. Saving chooses UPDATE
 * or INSERT by whether PaymentOptionID is positive, stores a missing site as NULL, and writes a
 * new identity back into the object. Site listings build a WHERE fragment and pass it to
 * GetPaymentOptions. GetPaymentURL finds a cart's chosen option through the id lookup and returns
 * its gateway URL. Deleting by object and paged queries go to the built-in
 * PaymentOptionInfoProvider.
 */
using System;
using System.Data;

using CMS.GlobalHelper;
using CMS.CMSEcommerce;
using CMS.Ecommerce;
using CMS.IECommerce;
using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;


namespace CMS.SampleECommerceProvider
{
    /// <summary>
    /// Sample PaymentOptionInfoProvider class
    /// </summary>
    public class SamplePaymentOptionInfoProvider : IPaymentOptionInfoProvider
    {
        #region "Provider methods"

        public object GetPaymentOptionInfo(int paymentOptionId)
        {
            // The id is joined into the SQL text directly. Only the first row is used.
            string query = "SELECT * FROM COM_PaymentOption WHERE PaymentOptionID = " + paymentOptionId;

            // Get the data
            DataSet ds = SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);

            // Fill initial data to paymentoption
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                PaymentOptionInfo pi = new PaymentOptionInfo(ds.Tables[0].Rows[0]);
                return pi;
            }

            return null;
        }

        /// <summary>
        /// Matches by name, and by site name when one is given, and returns the first row found. A
        /// null name throws at Replace.
        /// </summary>
        public object GetPaymentOptionInfo(string paymentOptionName, string siteName)
        {
            // The option name is written into the text with its quotes doubled, while the site
            // name is sent as @SiteName. Without a site name, the lookup spans all sites and
            // returns whichever matching row comes first.
            string query = "SELECT * FROM COM_PaymentOption WHERE PaymentOptionName = '" + paymentOptionName.Replace("'", "''") + "'";
            object[,] parameters = null;
            if (!String.IsNullOrEmpty(siteName))
            {
                query += " AND PaymentOptionSiteID IN (SELECT SiteID FROM CMS_Site WHERE SiteName = @SiteName)";
                // The row holds name, value and a null third column, the same layout the other
                // methods build with new object[n, 3].
                parameters = new object[,] { { "@SiteName", siteName, null } };
            }

            // Get the data
            DataSet ds = SqlHelperClass.ExecuteQuery(query, parameters, QueryTypeEnum.SQLQuery);

            // Fill initial data to payment option
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                PaymentOptionInfo pi = new PaymentOptionInfo(ds.Tables[0].Rows[0]);
                return pi;
            }

            // Return null when payment not found
            return null;
        }

        public void SetPaymentOptionInfo(object paymentOption)
        {
            if (paymentOption == null)
            {
                return;
            }

            // Get data class from parameter object
            PaymentOptionInfo pi = (PaymentOptionInfo)paymentOption;

            // Prepare parameters
            object[,] parameters = new object[6, 3];
            parameters[0, 0] = "@PaymentOptionName";
            parameters[0, 1] = pi.PaymentOptionName;

            parameters[1, 0] = "@PaymentOptionDisplayName";
            parameters[1, 1] = pi.PaymentOptionDisplayName;

            parameters[2, 0] = "@PaymentOptionEnabled";
            parameters[2, 1] = pi.PaymentOptionEnabled;

            parameters[3, 0] = "@PaymentOptionSiteID";
            // A site id of 0 or less is stored as NULL rather than 0.
            if (pi.PaymentOptionSiteID > 0)
            {
                parameters[3, 1] = pi.PaymentOptionSiteID;
            }
            else
            {
                parameters[3, 1] = DBNull.Value;
            }

            parameters[4, 0] = "@PaymentOptionPaymentGateUrl";
            parameters[4, 1] = pi.PaymentOptionPaymentGateUrl;

            parameters[5, 0] = "@PaymentOptionID";
            // The id is set for both statements, though the INSERT text does not reference it.
            parameters[5, 1] = pi.PaymentOptionID;

            // Save the data
            if (pi.PaymentOptionID > 0)
            {
                // Update payment option table
                string update = "UPDATE COM_PaymentOption SET  [PaymentOptionName] = @PaymentOptionName, [PaymentOptionDisplayName] = @PaymentOptionDisplayName, [PaymentOptionEnabled] = @PaymentOptionEnabled, [PaymentOptionSiteID] = @PaymentOptionSiteID, [PaymentOptionPaymentGateUrl] = @PaymentOptionPaymentGateUrl WHERE [PaymentOptionID] = @PaymentOptionID";
                SqlHelperClass.ExecuteQuery(update, parameters, QueryTypeEnum.SQLQuery);
            }
            else
            {
                // SCOPE_IDENTITY() in the same batch returns the id made by this INSERT, as a
                // one-row result named PaymentOptionID.
                string insert = "INSERT INTO COM_PaymentOption ( [PaymentOptionName], [PaymentOptionDisplayName], [PaymentOptionEnabled], [PaymentOptionSiteID], [PaymentOptionPaymentGateUrl] ) VALUES (  @PaymentOptionName, @PaymentOptionDisplayName, @PaymentOptionEnabled, @PaymentOptionSiteID, @PaymentOptionPaymentGateUrl); SELECT SCOPE_IDENTITY() AS [PaymentOptionID]";

                // Add new item will return new ID
                DataSet ds = SqlHelperClass.ExecuteQuery(insert, parameters, QueryTypeEnum.SQLQuery);

                // Save new ID if possible
                if (!DataHelper.DataSourceIsEmpty(ds))
                {
                    // An id that cannot be read falls back to 0, which leaves the object looking
                    // unsaved.
                    int id = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["PaymentOptionID"], 0);
                    pi.PaymentOptionID = id;
                }
            }
        }

        public void DeletePaymentOptionInfo(object paymentOption)
        {
            PaymentOptionInfoProvider.DeletePaymentOptionInfo((PaymentOptionInfo)paymentOption);
        }

        public void DeletePaymentOptionInfo(int paymentOptionId)
        {
            string query = "DELETE FROM COM_PaymentOption WHERE PaymentOptionID = " + paymentOptionId;

            SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);
        }

        public DataSet GetPaymentOptions()
        {
            // Passing null for both gives SELECT * FROM COM_PaymentOption, with no filter or
            // order.
            return GetPaymentOptions(null, null);
        }

        public DataSet GetPaymentOptions(string where, string orderBy)
        {
            // Prepare queries
            string query = "SELECT * FROM COM_PaymentOption";
            // Both where and orderBy are added to the SQL as written, and a null or empty value
            // drops its clause.
            if ((where != null) && (where != ""))
            {
                query += " WHERE " + where;
            }
            if ((orderBy != null) && (orderBy != ""))
            {
                query += " ORDER BY " + orderBy;
            }

            return SqlHelperClass.ExecuteQuery(query, null, QueryTypeEnum.SQLQuery);
        }

        public DataSet GetPaymentOptions(string where, string orderBy, int topN, string columns)
        {
            return PaymentOptionInfoProvider.GetPaymentOptions(where, orderBy, topN, columns);
        }

        public DataSet GetAllPaymentsForSite(int siteId, object status)
        {
            // For siteId 3 and StatusEnum.Enabled, the filter becomes PaymentOptionSiteID = 3 AND
            // PaymentOptionEnabled = 1, sorted by PaymentOptionDisplayName. Options saved without
            // a site hold NULL, which never passes an equality test, so they do not appear here.
            string where = "PaymentOptionSiteID = " + siteId;
            // A null status throws NullReferenceException at this unboxing cast.
            StatusEnum statusValue = (StatusEnum)status;

            switch (statusValue)
            {
                case StatusEnum.Enabled:
                    where += " AND PaymentOptionEnabled = 1";
                    break;

                case StatusEnum.Disabled:
                    where += " AND PaymentOptionEnabled = 0";
                    break;

                // All, and any value not listed, adds no enabled filter, so both enabled and
                // disabled options are returned.
                case StatusEnum.All:
                default:
                    break;
            }

            return this.GetPaymentOptions(where, "PaymentOptionDisplayName");
        }

        public bool CheckDependencies(int paymentOptionId)
        {
            bool changeAllowed = false;
            
            return changeAllowed;
        }

        public string GetPaymentURL(object cartObj)
        {
            // A null cart gives an empty string rather than null.
            if (cartObj == null)
            {
                return "";
            }

            // Get data class from parameter object
            ShoppingCartInfo sci = (ShoppingCartInfo)cartObj;

            // Get payment option info
            PaymentOptionInfo poi = (PaymentOptionInfo)this.GetPaymentOptionInfo(sci.ShoppingCartPaymentOptionID);
            // A cart whose ShoppingCartPaymentOptionID matches no row also gives an empty string.
            if (poi != null)
            {
                return poi.PaymentOptionPaymentGateUrl;
            }

            return "";
        }

        public void AddPaymentToShipping(int paymentId, int shippingId)
        {
        }

        public void RemovePaymentFromShipping(int paymentId, int shippingId)
        {
        }

        public DataSet GetShippingPaymentList(int shippingID)
        {
            return null;
        }

        public DataSet GetShippingPayments(int shippingOptionId, bool enabled, bool disabled)
        {
            return null;
        }
        #endregion
    }
}
