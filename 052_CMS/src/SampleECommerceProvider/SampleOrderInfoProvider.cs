/*
 * Stores and reads shop orders in the COM_Order table, and renders parts of an order as HTML for
 * invoices. Reading one order, saving (update or insert), deleting by ID and the list queries
 * build SQL text themselves and run it through SqlHelperClass.ExecuteQuery. Most other operations
 * are passed on to the library's static providers: OrderInfoProvider, ShoppingCartInfoProvider,
 * CurrencyInfoProvider and similar. The HTML helpers (address, product list, tax summary and the
 * small name, number and date getters) each work only on their arguments and the data they look
 * up. The class has no fields, so calls share no state and can be made in any order.
 */
using System;
using System.Data;
using System.Text;

using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.Ecommerce;
using CMS.CMSEcommerce;
using CMS.SiteProvider;
using CMS.Globalization;
using CMS.DataEngine;
using CMS.IECommerce;
using CMS.IDataConnectionLibrary;


namespace CMS.SampleECommerceProvider
{
    /// <summary>
    /// Class providing OrderInfo management.
    /// </summary>
    public class SampleOrderInfoProvider : IOrderInfoProvider
    {
        #region "Methods"

        /// <summary>
        /// Returns order with specified ID.
        /// </summary>
        /// <param name="orderId">Order id</param>
        public object GetOrderInfo(int orderId)
        {
            // The ID is an int, so the concatenated text holds only its digits. For example, 42
            // gives "SELECT * FROM COM_Order WHERE OrderID = 42".
            string orderSelectWhere = "SELECT * FROM COM_Order WHERE OrderID = " + orderId.ToString();

            // Execute query
            DataSet ds = SqlHelperClass.ExecuteQuery(orderSelectWhere, null, QueryTypeEnum.SQLQuery);

            // An OrderInfo is built only when the query returned data. An ID that matches nothing
            // falls through to the null below.
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Only the first row of the first table is wrapped. Any further rows are ignored.
                return new OrderInfo(ds.Tables[0].Rows[0]);
            }

            return null;
        }


        /// <summary>
        /// Updates or inserts order
        /// </summary>
        /// <param name="order">Order object</param>
        public void SetOrderInfo(object order)
        {
            // A null order is ignored: nothing is written and no exception is raised.
            if (order == null)
            {
                return;
            }
            // The cast throws InvalidCastException when the object is not an OrderInfo.
            OrderInfo oi = (OrderInfo)order;

            // There are eighteen name/value rows, one per SQL parameter, and the third column of
            // each row is never set. The UPDATE and the INSERT below both read this one array.
            // Adding a column means raising the size, adding a row here and naming the parameter
            // in both statements.
            Object[,] parameters = new Object[18, 3];

            parameters[0, 0] = "@OrderBillingAddressID";
            parameters[0, 1] = oi.OrderBillingAddressID;


            parameters[1, 0] = "@OrderShippingAddressID";
            parameters[1, 1] = oi.OrderShippingAddressID;


            parameters[2, 0] = "@OrderShippingOptionID";
            parameters[2, 1] = oi.OrderShippingOptionID;


            parameters[3, 0] = "@OrderTotalShipping";
            parameters[3, 1] = oi.OrderTotalShipping;


            parameters[4, 0] = "@OrderTotalPrice";
            parameters[4, 1] = oi.OrderTotalPrice;


            parameters[5, 0] = "@OrderTotalTax";
            parameters[5, 1] = oi.OrderTotalTax;


            parameters[6, 0] = "@OrderDate";
            parameters[6, 1] = oi.OrderDate;


            parameters[7, 0] = "@OrderStatusID";
            parameters[7, 1] = oi.OrderStatusID;


            // Currency, creator and coupon IDs of zero or less are sent as DBNull, so the column
            // gets NULL instead of the number. For example, OrderCurrencyID 0 is stored as NULL,
            // while 3 is stored as 3.
            parameters[8, 0] = "@OrderCurrencyID";
            if (oi.OrderCurrencyID > 0)
            {
                parameters[8, 1] = oi.OrderCurrencyID;
            }
            else
            {
                parameters[8, 1] = System.DBNull.Value;
            }


            parameters[9, 0] = "@OrderCustomerID";
            parameters[9, 1] = oi.OrderCustomerID;


            // This parameter is filled from OrderCompletedByUserID. A value of zero or less is
            // stored as NULL.
            parameters[10, 0] = "@OrderCreatedByUserID";
            if (oi.OrderCompletedByUserID > 0)
            {
                parameters[10, 1] = oi.OrderCompletedByUserID;
            }
            else
            {
                parameters[10, 1] = System.DBNull.Value;
            }


            parameters[11, 0] = "@OrderNote";
            parameters[11, 1] = oi.OrderNote;


            parameters[12, 0] = "@OrderSiteID";
            parameters[12, 1] = oi.OrderSiteID;


            parameters[13, 0] = "@OrderPaymentOptionID";
            parameters[13, 1] = oi.OrderPaymentOptionID;


            parameters[14, 0] = "@OrderInvoice";
            parameters[14, 1] = oi.OrderInvoice;


            parameters[15, 0] = "@OrderInvoiceNumber";
            parameters[15, 1] = oi.OrderInvoiceNumber;


            // A coupon ID of zero or less means no coupon and is stored as NULL.
            parameters[16, 0] = "@OrderDiscountCouponID";
            if (oi.OrderDiscountCouponID > 0)
            {
                parameters[16, 1] = oi.OrderDiscountCouponID;
            }
            else
            {
                parameters[16, 1] = System.DBNull.Value;
            }


            // Only the UPDATE's WHERE clause uses @OrderID. The INSERT does not list it, so the
            // database assigns the new key.
            parameters[17, 0] = "@OrderID";
            parameters[17, 1] = oi.OrderID;



            // A positive OrderID means an existing row, which is updated in place; zero or less
            // means a new row is inserted. For example, an order with OrderID 0 is inserted and
            // then given its new key. A positive ID that matches no row updates nothing and
            // inserts nothing.
            if (oi.OrderID > 0)
            {
                // UPDATE existing item
                SqlHelperClass.ExecuteQuery("UPDATE COM_Order SET " +
                                " [OrderBillingAddressID] = @OrderBillingAddressID" +
                                ", [OrderShippingAddressID] = @OrderShippingAddressID" +
                                ", [OrderShippingOptionID] = @OrderShippingOptionID" +
                                ", [OrderTotalShipping] = @OrderTotalShipping" +
                                ", [OrderTotalPrice] = @OrderTotalPrice" +
                                ", [OrderTotalTax] = @OrderTotalTax" +
                                ", [OrderDate] = @OrderDate" +
                                ", [OrderStatusID] = @OrderStatusID" +
                                ", [OrderCurrencyID] = @OrderCurrencyID" +
                                ", [OrderCustomerID] = @OrderCustomerID" +
                                ", [OrderCreatedByUserID] = @OrderCreatedByUserID" +
                                ", [OrderNote] = @OrderNote" +
                                ", [OrderSiteID] = @OrderSiteID" +
                                ", [OrderPaymentOptionID] = @OrderPaymentOptionID" +
                                ", [OrderInvoice] = @OrderInvoice" +
                                ", [OrderInvoiceNumber] = @OrderInvoiceNumber" +
                                ", [OrderDiscountCouponID] = @OrderDiscountCouponID" +
                                " WHERE [OrderID] = @OrderID", parameters, QueryTypeEnum.SQLQuery);
            }

            else
            {
                // INSERT new item
                DataSet ds = SqlHelperClass.ExecuteQuery("INSERT INTO COM_Order  (" +
                        "[OrderBillingAddressID], " +
                        "[OrderShippingAddressID], " +
                        "[OrderShippingOptionID], " +
                        "[OrderTotalShipping], " +
                        "[OrderTotalPrice], " +
                        "[OrderTotalTax], " +
                        "[OrderDate], " +
                        "[OrderStatusID], " +
                        "[OrderCurrencyID], " +
                        "[OrderCustomerID], " +
                        "[OrderCreatedByUserID], " +
                        "[OrderNote], " +
                        "[OrderSiteID], " +
                        "[OrderPaymentOptionID], " +
                        "[OrderInvoice], " +
                        "[OrderInvoiceNumber], " +
                        "[OrderDiscountCouponID] " +
                        " )  VALUES ( " +
                        " @OrderBillingAddressID, " +
                        " @OrderShippingAddressID, " +
                        " @OrderShippingOptionID, " +
                        " @OrderTotalShipping, " +
                        " @OrderTotalPrice, " +
                        " @OrderTotalTax, " +
                        " @OrderDate, " +
                        " @OrderStatusID, " +
                        " @OrderCurrencyID, " +
                        " @OrderCustomerID, " +
                        " @OrderCreatedByUserID, " +
                        " @OrderNote, " +
                        " @OrderSiteID, " +
                        " @OrderPaymentOptionID, " +
                        " @OrderInvoice, " +
                        " @OrderInvoiceNumber, " +
                        " @OrderDiscountCouponID" +
                        "); SELECT SCOPE_IDENTITY() AS [OrderID]", parameters, QueryTypeEnum.SQLQuery);

                // The batch ends with SELECT SCOPE_IDENTITY() AS [OrderID], SQL Server's identity
                // value from this INSERT. It is written back so the caller's object now refers to
                // the stored row.
                if (!DataHelper.DataSourceIsEmpty(ds))
                {
                    // GetInteger falls back to 0 when the value cannot be read as an integer, in
                    // which case OrderID is set to 0.
                    int newId = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["OrderID"], 0);
                    oi.OrderID = newId;
                }
            }
        }


        /// <summary>
        /// Deletes order.
        /// </summary>
        /// <param name="order">Order object</param>
        public void DeleteOrderInfo(object order)
        {
            // Deleting by object is passed to the library provider. The ID overload below runs its
            // own SQL instead.
            OrderInfoProvider.DeleteOrderInfo((OrderInfo)order);
        }


        /// <summary>
        /// Deletes order.
        /// </summary>
        /// <param name="orderId">Order ID</param>
        public void DeleteOrderInfo(int orderId)
        {
            // Rows are deleted in order: the order's items first, then its order-status/user
            // links, then the order itself. This way the parent row is removed last. Each
            // statement is a separate call, so if a later one fails, the earlier deletes have
            // already taken effect.
            string orderItemDeleteWhere = "DELETE FROM COM_OrderItem WHERE OrderItemOrderID = " + orderId.ToString();
            SqlHelperClass.ExecuteQuery(orderItemDeleteWhere, null, QueryTypeEnum.SQLQuery);

            // Delete order status - user relations
            orderItemDeleteWhere = "DELETE FROM COM_OrderStatusUser WHERE OrderID = " + orderId.ToString();
            SqlHelperClass.ExecuteQuery(orderItemDeleteWhere, null, QueryTypeEnum.SQLQuery);

            // Delete order
            orderItemDeleteWhere = "DELETE FROM COM_Order WHERE OrderID = " + orderId.ToString();
            SqlHelperClass.ExecuteQuery(orderItemDeleteWhere, null, QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Gets the invoice (in HTML) for the order.
        /// </summary>
        /// <param name="orderId">Order ID</param>
        /// <param name="siteId">Site ID</param>
        public string GetInvoice(int orderId, int siteId)
        {
            // The invoice is produced by a shopping cart rebuilt from the order. When no cart
            // comes back for the order ID, the method returns null.
            ShoppingCartInfo sci = ShoppingCartInfoProvider.GetShoppingCartInfoFromOrder(orderId);
            if (sci != null)
            {
                // An unknown site ID throws an exception instead of giving a null result.
                SiteInfo site = SiteInfoProvider.GetSiteInfo(siteId);
                if (site == null)
                {
                    throw new Exception("[SampleOrderInfoProvider.GetInvoice]: Site ID not " + siteId + " found.");
                }

                // The site name and the latest valid exchange rate for the cart's currency are set
                // before the cart is evaluated, so the evaluation works with them. GetInvoice then
                // reads the evaluated cart.
                sci.SiteName = site.SiteName;

                // Get the exchange rate value
                sci.ExchangeRate = CurrencyInfoProvider.GetLastValidExchangeRate(sci.ShoppingCartCurrencyID);

                // Evaluate the shopping cart
                ShoppingCartInfoProvider.EvaluateShoppingCartContent(sci);

                // The invoice text is taken before the cart record is deleted. Deleting it means
                // the cart built for this call does not remain stored afterwards.
                string invoice = sci.GetInvoice();
                ShoppingCartInfoProvider.DeleteShoppingCartInfo(sci.ShoppingCartID);

                return invoice;
            }
            // Null means no shopping cart could be built for the given order ID.
            return null;
        }


        /// <summary>
        /// Gets address details (in HTML format) for the specified ID.
        /// </summary>
        /// <param name="addressId">Address ID</param>
        public string GetAddress(int addressId)
        {
            // An unknown address ID yields an empty string, not null or an empty table.
            StringBuilder sb = new StringBuilder();
            AddressInfo adrObj = AddressInfoProvider.GetAddressInfo(addressId);
            if (adrObj != null)
            {
                // Every stored value passes through HTMLEncode, so characters such as < or & show
                // as text instead of becoming markup.
                sb.Append("<table style=\"text-align: left\">\n");
                sb.Append("<tr><td>");
                sb.Append(HTMLHelper.HTMLEncode(adrObj.AddressPersonalName));
                sb.Append("</td></tr>\n");

                // Address lines equal to "" are skipped so no blank row appears. The name, city
                // and zip rows are always written, even when empty.
                if (adrObj.AddressLine1 != "")
                {
                    sb.Append("<tr><td>");
                    sb.Append(HTMLHelper.HTMLEncode(adrObj.AddressLine1));
                    sb.Append("</td></tr>\n");
                }

                if (adrObj.AddressLine2 != "")
                {
                    sb.Append("<tr><td>");
                    sb.Append(HTMLHelper.HTMLEncode(adrObj.AddressLine2));
                    sb.Append("</td></tr>\n");
                }

                sb.Append("<tr><td>");
                sb.Append(HTMLHelper.HTMLEncode(adrObj.AddressCity));
                sb.Append("</td></tr>\n");

                sb.Append("<tr><td>");
                sb.Append(HTMLHelper.HTMLEncode(adrObj.AddressZip));
                sb.Append("</td></tr>\n");

                // Country and state are selected independently of each other
                CountryInfo country = CountryInfoProvider.GetCountryInfo(adrObj.AddressCountryID);
                // The state only appears inside the country row. With no country, no state is
                // shown even if one is set. With a country but no state, the row holds just the
                // country name. For example, country "X" with state "Y" gives "X, Y".
                if (country != null)
                {
                    sb.Append("<tr><td>");
                    sb.Append(HTMLHelper.HTMLEncode(country.CountryDisplayName));

                    StateInfo state = StateInfoProvider.GetStateInfo(adrObj.AddressStateID);

                    if (state != null)
                    {
                        sb.Append(", ");
                        sb.Append(HTMLHelper.HTMLEncode(state.StateDisplayName));
                    }
                    sb.Append("</td></tr>\n");
                }

                sb.Append("</table>");
            }

            return sb.ToString();
        }


        /// <summary>
        /// Gets payment name.
        /// </summary>
        /// <param name="paymentId">Payment ID</param>
        public string GetPaymentOption(int paymentId)
        {
            // An unknown payment option ID yields an empty string rather than null.
            string paymentName = "";
            PaymentOptionInfo paymentObj = PaymentOptionInfoProvider.GetPaymentOptionInfo(paymentId);
            if (paymentObj != null)
            {
                paymentName = paymentObj.PaymentOptionDisplayName;
            }
            return HTMLHelper.HTMLEncode(paymentName);
        }


        /// <summary>
        /// Gets shipping option name.
        /// </summary>
        /// <param name="shippingId">Shipping option ID</param>
        public string GetShippingOption(int shippingId)
        {
            string shippingName = "";
            ShippingOptionInfo siObj = ShippingOptionInfoProvider.GetShippingOptionInfo(shippingId);
            if (siObj != null)
            {
                // The shipping name goes through LocalizeString before encoding. The payment
                // option name above is used as stored.
                shippingName = ResHelper.LocalizeString(siObj.ShippingOptionDisplayName);
            }
            return HTMLHelper.HTMLEncode(shippingName);
        }


        /// <summary>
        /// Gets the invoice number.
        /// </summary>
        /// <param name="order">Order object</param>
        public string GetInvoiceNumber(object order)
        {
            // A null order casts to a null reference, and reading its property then throws
            // NullReferenceException. The same holds for the two getters below.
            OrderInfo orderObj = (OrderInfo)order;
            return HTMLHelper.HTMLEncode(orderObj.OrderInvoiceNumber);
        }


        /// <summary>
        /// Gets the order date.
        /// </summary>
        /// <param name="order">Order object</param>
        public string GetOrderDate(object order)
        {
            OrderInfo orderObj = (OrderInfo)order;
            // ToShortDateString uses the current thread culture's short date pattern, so the same
            // date can print differently on different cultures.
            return orderObj.OrderDate.ToShortDateString();
        }


        /// <summary>
        /// Gets the order note (in HTML format).
        /// </summary>
        /// <param name="order">Order object</param>
        public string GetOrderNote(object order)
        {
            OrderInfo orderObj = (OrderInfo)order;
            return HTMLHelper.HTMLEncode(orderObj.OrderNote);
        }


        /// <summary>
        /// Gets the product list (in the HTML table format).
        /// </summary>
        /// <param name="dt">Datatable 'cmsOrderItem'</param>
        /// <param name="currency">Currency object</param>
        /// <param name="renderDiscount">Flag indicating if the unit discount column should be rendered</param>
        public string GetProductList(DataTable dt, object currency, bool renderDiscount)
        {
            // A null or empty table returns null, not an empty table. Callers should check for
            // null.
            if ((dt != null) && (dt.Rows.Count > 0))
            {
                StringBuilder sb = new StringBuilder();
                CurrencyInfo currencyObj = (CurrencyInfo)currency;

                // Build products table
                sb.Append(" <table width=\"100%\" style=\"text-align: right\">");
                sb.Append(" <tr>");
                sb.Append("     <th style=\"text-align: left\">");
                sb.Append(ResHelper.GetString("InvoiceTemplate.SKUName"));
                sb.Append("     </th>");
                sb.Append("     <th>");
                sb.Append(ResHelper.GetString("InvoiceTemplate.SKUUnits"));
                sb.Append("     </th>");
                sb.Append("     <th>");
                sb.Append(ResHelper.GetString("InvoiceTemplate.SKUPrice"));
                sb.Append("     </th>");

                // The header cell and each row's discount cell depend on the same flag, so the
                // number of header and row cells stays equal.
                if (renderDiscount)
                {
                    sb.Append(" <th>");
                    sb.Append(ResHelper.GetString("InvoiceTemplate.UnitDiscount"));
                    sb.Append(" </th>");
                }

                sb.Append("     <th>");
                sb.Append(ResHelper.GetString("InvoiceTemplate.Tax"));
                sb.Append("     </th>");
                sb.Append("     <th>");
                sb.Append(ResHelper.GetString("InvoiceTemplate.Subtotal"));
                sb.Append("     </th>");
                sb.Append("</tr>");

                // One variable is reused for each money column. A missing or non-numeric value
                // becomes 0 through GetDouble's default and is shown as a formatted zero.
                double value = 0;
                // Construct inner items list
                foreach (DataRow dr in dt.Rows)
                {
                    sb.Append("<tr>");

                    sb.Append(" <td style=\"text-align: left\">");
                    sb.Append(HTMLHelper.HTMLEncode(Convert.ToString(DataHelper.GetDataRowValue(dr, "SKUName"))));
                    sb.Append(" </td>");

                    sb.Append(" <td>");
                    // Units are written as raw text, with no HTML encoding and no currency
                    // formatting.
                    sb.Append(Convert.ToString(DataHelper.GetDataRowValue(dr, "SKUUnits")));
                    sb.Append(" </td>");

                    sb.Append(" <td>");
                    value = ValidationHelper.GetDouble(DataHelper.GetDataRowValue(dr, "SKUPrice"), 0);
                    sb.Append(CurrencyInfoProvider.GetFormatedValue(value, currencyObj));
                    sb.Append(" </td>");

                    if (renderDiscount)
                    {
                        sb.Append(" <td>");
                        value = ValidationHelper.GetDouble(DataHelper.GetDataRowValue(dr, "UnitDiscount"), 0);
                        sb.Append(CurrencyInfoProvider.GetFormatedValue(value, currencyObj));
                        sb.Append(" </td>");
                    }

                    sb.Append(" <td>");
                    value = ValidationHelper.GetDouble(DataHelper.GetDataRowValue(dr, "Tax"), 0);
                    sb.Append(CurrencyInfoProvider.GetFormatedValue(value, currencyObj));
                    sb.Append(" </td>");

                    sb.Append(" <td>");
                    value = ValidationHelper.GetDouble(DataHelper.GetDataRowValue(dr, "Subtotal"), 0);
                    sb.Append(CurrencyInfoProvider.GetFormatedValue(value, currencyObj));
                    sb.Append(" </td>");

                    sb.Append("</tr>");
                }

                sb.Append("</table> \n");
                return sb.ToString();
            }

            return null;
        }


        /// <summary>
        /// Gets the order total price (formatted price as string).
        /// </summary>
        /// <param name="value">Total price</param>
        /// <param name="currency">Currency object</param>
        public string GetTotalPrice(double value, object currency)
        {
            CurrencyInfo currencyObj = (CurrencyInfo)currency;
            // This method and GetTotalShipping below do the same thing: both format the value with
            // GetFormatedPrice for the given currency. The product list cells use GetFormatedValue
            // instead.
            return CurrencyInfoProvider.GetFormatedPrice(value, currencyObj);
        }


        /// <summary>
        /// Gets the total shipping price (formatted price as string).
        /// </summary>
        /// <param name="value">Total shipping</param>
        /// <param name="currency">Currency object</param>
        public string GetTotalShipping(double value, object currency)
        {
            CurrencyInfo currencyObj = (CurrencyInfo)currency;
            return CurrencyInfoProvider.GetFormatedPrice(value, currencyObj);
        }


        /// <summary>
        /// Gets the tax registration ID (VAT number) according to the customer object
        /// </summary>
        /// <param name="CustomerObj">CustomerInfo object</param>
        public string GetTaxRegistrationID(object CustomerObj)
        {
            // The value is returned as stored, without HTML encoding, unlike the invoice number
            // and note getters. The same holds for GetOrganizationID below.
            return (((CustomerInfo)CustomerObj).CustomerTaxRegistrationID);
        }


        /// <summary>
        /// Gets the organization ID according to the customer object
        /// </summary>
        /// <param name="CustomerObj">CustomerInfo object</param>
        public string GetOrganizationID(object CustomerObj)
        {
            return (((CustomerInfo)CustomerObj).CustomerOrganizationID);
        }


        /// <summary>
        /// Gets the tax recapitulation (summary of order taxes).
        /// </summary>
        /// <param name="dt">Datatable constructed by the shopping cart - contain the records with tax summary</param>
        /// <param name="currency">Currency object</param>
        public string GetTaxRecapitulation(DataTable dt, object currency)
        {
            // A null or empty table returns null. Each row becomes one line with the tax class
            // name and its total, formatted with GetFormatedPrice.
            if ((dt != null) && (dt.Rows.Count > 0))
            {
                StringBuilder sb = new StringBuilder();
                CurrencyInfo currencyObj = (CurrencyInfo)currency;

                sb.Append("<table style=\"text-align: left\">");
                foreach (DataRow dr in dt.Rows)
                {
                    sb.Append(" <tr>");
                    sb.Append("     <td>");
                    sb.Append(HTMLHelper.HTMLEncode(Convert.ToString(DataHelper.GetDataRowValue(dr, "TaxClassDisplayName"))));
                    sb.Append("     </td>");
                    sb.Append("     <td style=\"text-align: right\">");
                    // A missing or non-numeric TaxClassSummary becomes 0.
                    double value = ValidationHelper.GetDouble(DataHelper.GetDataRowValue(dr, "TaxClassSummary"), 0);
                    sb.Append(CurrencyInfoProvider.GetFormatedPrice(value, currencyObj));
                    sb.Append("     </td>");
                    sb.Append(" </tr>");
                }

                sb.Append("</table> \n");
                return sb.ToString();
            }

            return null;
        }


        /// <summary>
        /// Gets the data set with order objects.
        /// </summary>
        public DataSet GetOrders()
        {
            // With no filter or ordering, the query is simply "SELECT * FROM COM_Order".
            return GetOrders(null, null);
        }


        /// <summary>
        /// Gets the data set with order objects.
        /// </summary>
        public DataSet GetOrders(String where, String orderBy)
        {
            // Prepare the parameters
            string ordersSelectWhere = "SELECT * FROM COM_Order";
            // The where and orderBy strings are copied into the SQL text exactly as given, so
            // callers must pass valid SQL fragments. For example, "OrderSiteID = 1" and "OrderDate
            // DESC" give "SELECT * FROM COM_Order WHERE OrderSiteID = 1 ORDER BY OrderDate DESC".
            if (where != null && where != "")
            {
                ordersSelectWhere += " WHERE " + where;
            }

            if (orderBy != null && orderBy != "")
            {
                ordersSelectWhere += " ORDER BY " + orderBy;
            }

            // Execute query
            return SqlHelperClass.ExecuteQuery(ordersSelectWhere, null, QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Gets the data set with order objects. Returns number of returned columns and select only required columns.
        /// </summary>
        public DataSet GetOrders(String where, String orderBy, Int32 topN, String columns)
        {
            // The overload with top count and columns is passed to the library provider instead of
            // building its own SQL.
            return OrderInfoProvider.GetOrders(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns the list of orders with some additional info (customer, order status)
        /// </summary>
        public DataSet GetOrderList()
        {
            return GetOrderList(null, null);
        }


        /// <summary>
        /// Returns the list of orders with some additional info (customer, order status)
        /// </summary>
        public DataSet GetOrderList(string where, string orderBy)
        {
            // This and the three-argument overload forward to the full version with topN 0 and,
            // here, columns null. That means no TOP clause and all columns.
            return GetOrderList(where, orderBy, null, 0);

        }


        /// <summary>
        /// Returns the list of orders with some additional info (customer, order status).
        /// </summary>
        public DataSet GetOrderList(string where, string orderBy, string columns)
        {
            return GetOrderList(where, orderBy, columns, 0);

        }


        /// <summary>
        /// Returns the list of orders with some additional info (customer, order status).
        /// </summary>
        public DataSet GetOrderList(string where, string orderBy, string columns, int topN)
        {
            string selectTopN = "";
            // A topN of zero or less means no limit. For example, 5 gives " TOP 5" right after
            // SELECT.
            if (topN > 0)
            {
                selectTopN = " TOP " + topN;
            }

            // Null or empty columns select "*", which returns the columns of the order, customer,
            // status and currency tables together.
            string formatedColumns = "*";
            if (!string.IsNullOrEmpty(columns))
            {
                formatedColumns = columns;
            }

            // Prepare the parameters
            string ordersSelectWhere = "SELECT " + selectTopN + " " + formatedColumns + " " +
                @"FROM COM_Order LEFT OUTER JOIN COM_Customer ON COM_Order.OrderCustomerID = COM_Customer.CustomerID
LEFT OUTER JOIN COM_OrderStatus ON COM_Order.OrderStatusID = COM_OrderStatus.StatusID LEFT OUTER JOIN COM_Currency ON 
COM_Order.OrderCurrencyID = COM_Currency.CurrencyID";

            // Because the joins are LEFT OUTER, an order with no matching customer, status or
            // currency still appears, with the joined columns null. A where or orderBy fragment
            // can name columns from any of the four tables.
            if (where != null && where != "")
            {
                ordersSelectWhere += " WHERE " + where;
            }

            if (orderBy != null && orderBy != "")
            {
                ordersSelectWhere += " ORDER BY " + orderBy;
            }

            // Execute query
            return SqlHelperClass.ExecuteQuery(ordersSelectWhere, null, QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// Sends the customer notification email, when order is placed.
        /// </summary>
        /// <param name="cartObj">Shoping cart object</param>
        public void SendOrderNotificationToCustomer(object cartObj)
        {
            // Each notification method casts its argument to ShoppingCartInfo and hands it to
            // OrderInfoProvider. Passing any other object throws InvalidCastException.
            OrderInfoProvider.SendOrderNotificationToCustomer((ShoppingCartInfo)cartObj);
        }


        /// <summary>
        /// Sends the administrator notification email, when order is placed.
        /// </summary>
        /// <param name="cartObj">Shoping cart object</param>
        public void SendOrderNotificationToAdministrator(object cartObj)
        {
            OrderInfoProvider.SendOrderNotificationToAdministrator((ShoppingCartInfo)cartObj);
        }


        /// <summary>
        /// Sends the admisistrator notification email, when customer pays for the order.
        /// </summary>
        /// <param name="cartObj">Shoping cart object</param>
        public void SendOrderPaymentNotificationToAdministrator(object cartObj)
        {
            OrderInfoProvider.SendOrderPaymentNotificationToAdministrator((ShoppingCartInfo)cartObj);
        }


        /// <summary>
        /// Sends the customer notification email, when customer pays for the order.
        /// </summary>
        /// <param name="cartObj">Shoping cart object</param>
        public void SendOrderPaymentNotificationToCustomer(object cartObj)
        {
            OrderInfoProvider.SendOrderPaymentNotificationToCustomer((ShoppingCartInfo)cartObj);
        }


        /// <summary>
        /// Sends the administrator notification email, when order status changes.
        /// </summary>
        /// <param name="cartObj">Shoping cart object</param>
        public void SendOrderStatusNotificationToAdministrator(object cartObj)
        {
            OrderInfoProvider.SendOrderStatusNotificationToAdministrator((ShoppingCartInfo)cartObj);
        }


        /// <summary>
        /// Sends the customer notification email, when order status changes.
        /// </summary>
        /// <param name="cartObj">Shoping cart object</param>
        public void SendOrderStatusNotificationToCustomer(object cartObj)
        {
            OrderInfoProvider.SendOrderStatusNotificationToCustomer((ShoppingCartInfo)cartObj);
        }
        #endregion
    }
}
