using System;
using System.Data;
using System.Text;

using CMS.DataEngine;
using CMS.Ecommerce;
using CMS.EmailEngine;
using CMS.Globalization;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.SiteProvider;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Order management: orders (COM_Order), their invoices and the order e-mails.
    /// </summary>
    public static class OrderInfoProvider
    {
        #region "Orders"

        /// <summary>
        /// Returns the order of the ID, null if none.
        /// </summary>
        /// <param name="orderId">Order ID</param>
        public static OrderInfo GetOrderInfo(int orderId)
        {
            if (orderId <= 0)
            {
                return null;
            }
            DataSet ds = ConnectionHelper.GetConnection().ExecuteQuery("ecommerce.order.select", new object[,] { { "@ID", orderId, null } });
            return DataHelper.DataSourceIsEmpty(ds) ? null : new OrderInfo(ds.Tables[0].Rows[0]);
        }


        /// <summary>
        /// Inserts the new order (OrderID 0) or updates the existing one, with its custom data.
        /// </summary>
        /// <param name="order">Order</param>
        public static void SetOrderInfo(OrderInfo order)
        {
            if (order == null)
            {
                throw new Exception("[OrderInfoProvider.SetOrderInfo]: No OrderInfo object set.");
            }
            order.SetValue("OrderCustomData", order.OrderCustomData.GetData());
            order.OrderLastModified = DateTime.Now;
            if (order.OrderID > 0)
            {
                order.Update();
            }
            else
            {
                if (order.OrderGUID == Guid.Empty)
                {
                    order.OrderGUID = Guid.NewGuid();
                }
                order.Insert();
            }
        }


        /// <summary>
        /// Deletes the order with its items and status history.
        /// </summary>
        /// <param name="order">Order</param>
        public static void DeleteOrderInfo(OrderInfo order)
        {
            if (order != null)
            {
                OrderItemInfoProvider.DeleteAllOrderItems(order.OrderID);
                DataSet history = OrderStatusUserInfoProvider.GetOrderStatusList(order.OrderID);
                if (!DataHelper.DataSourceIsEmpty(history))
                {
                    foreach (DataRow dr in history.Tables[0].Rows)
                    {
                        OrderStatusUserInfoProvider.DeleteOrderStatusUserInfo(ValidationHelper.GetInteger(dr["OrderStatusUserID"], 0));
                    }
                }
                order.Delete();
            }
        }


        /// <summary>
        /// Deletes the order of the ID with its items and status history.
        /// </summary>
        /// <param name="orderId">Order ID</param>
        public static void DeleteOrderInfo(int orderId)
        {
            DeleteOrderInfo(GetOrderInfo(orderId));
        }


        /// <summary>
        /// Returns all orders.
        /// </summary>
        public static DataSet GetOrders()
        {
            return GetOrders(null, null);
        }


        /// <summary>
        /// Returns the orders of the condition in the order.
        /// </summary>
        public static DataSet GetOrders(string where, string orderBy)
        {
            return GetOrders(where, orderBy, 0, null);
        }


        /// <summary>
        /// Returns the first topN orders (0 for all) of the condition in the order, with the columns (null for all).
        /// </summary>
        public static DataSet GetOrders(string where, string orderBy, int topN, string columns)
        {
            return ConnectionHelper.GetConnection().ExecuteQuery("ecommerce.order.selectall", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns the orders with their customer, status and currency columns (query ecommerce.order.selectlist).
        /// </summary>
        public static DataSet GetOrderList(string where, string orderBy)
        {
            int totalRecords = 0;
            return GetOrderList(null, where, orderBy, 0, null, false, 0, 0, ref totalRecords);
        }


        /// <summary>
        /// Returns a page of the order list (offset, maxRecords; 0 for all), totalRecords is the count of all.
        /// </summary>
        public static DataSet GetOrderList(QueryDataParameters parameters, string where, string orderBy, int topN, string columns, bool binaryData, int offset, int maxRecords, ref int totalRecords)
        {
            return SqlHelperClass.ExecuteQuery("ecommerce.order.selectlist", parameters, columns, where, orderBy, topN, offset, maxRecords, ref totalRecords);
        }

        #endregion


        #region "Invoice"

        /// <summary>
        /// Invoice of the order: the cart rebuilt from the order, evaluated for the invoice (the order's prices), rendered
        /// by ShoppingCartInfo.GetInvoice; null for a missing order.
        /// </summary>
        /// <param name="orderId">Order ID</param>
        /// <param name="siteId">Site ID</param>
        public static string GetInvoice(int orderId, int siteId)
        {
            ShoppingCartInfo cart = ShoppingCartInfoProvider.GetShoppingCartInfoFromOrder(orderId);
            if (cart == null)
            {
                return null;
            }
            if (SiteInfoProvider.GetSiteInfo(siteId) == null)
            {
                throw new Exception("[OrderInfoProvider.GetInvoice]: Site ID " + siteId + " not found.");
            }
            cart.ShoppingCartSiteID = siteId;
            ShoppingCartInfoProvider.EvaluateShoppingCartContent(cart, true);
            return cart.GetInvoice();
        }


        /// <summary>
        /// The address as an HTML table: name, lines, city, ZIP, country with state; empty for a missing address.
        /// </summary>
        /// <param name="addressId">Address ID</param>
        public static string GetAddress(int addressId)
        {
            AddressInfo address = AddressInfoProvider.GetAddressInfo(addressId);
            if (address == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder("<table style=\"text-align: left\">\n");
            CountryInfo country = CountryInfoProvider.GetCountryInfo(address.AddressCountryID);
            StateInfo state = StateInfoProvider.GetStateInfo(address.AddressStateID);
            foreach (string line in new[] { address.AddressPersonalName, address.AddressLine1, address.AddressLine2, address.AddressCity, address.AddressZip,
                (country == null) ? "" : country.CountryDisplayName + ((state == null) ? "" : ", " + state.StateDisplayName) })
            {
                if (line != "")
                {
                    sb.Append("<tr><td>").Append(HTMLHelper.HTMLEncode(line)).Append("</td></tr>\n");
                }
            }
            return sb.Append("</table>").ToString();
        }


        /// <summary>
        /// Display name of the payment option, HTML-encoded; empty for a missing option.
        /// </summary>
        /// <param name="paymentId">Payment option ID</param>
        public static string GetPaymentOption(int paymentId)
        {
            PaymentOptionInfo payment = PaymentOptionInfoProvider.GetPaymentOptionInfo(paymentId);
            return HTMLHelper.HTMLEncode((payment != null) ? payment.PaymentOptionDisplayName : "");
        }


        /// <summary>
        /// Invoice number of the order, HTML-encoded.
        /// </summary>
        public static string GetInvoiceNumber(OrderInfo order)
        {
            return HTMLHelper.HTMLEncode(order.OrderInvoiceNumber);
        }


        /// <summary>
        /// Date of the order in the short date format of the current culture.
        /// </summary>
        public static string GetOrderDate(OrderInfo order)
        {
            return order.OrderDate.ToShortDateString();
        }


        /// <summary>
        /// The cart content table (ShoppingCartInfo.CreateContentTable) as an HTML table of name, units, unit price,
        /// unit discount (renderDiscount), tax and subtotal; null for no rows.
        /// </summary>
        public static string GetProductList(DataTable dt, CurrencyInfo currency, bool renderDiscount)
        {
            if ((dt == null) || (dt.Rows.Count == 0))
            {
                return null;
            }
            string[] columns = renderDiscount ? new[] { "SKUName", "SKUUnits", "SKUPrice", "UnitDiscount", "Tax", "Subtotal" } : new[] { "SKUName", "SKUUnits", "SKUPrice", "Tax", "Subtotal" };
            StringBuilder sb = new StringBuilder("<table width=\"100%\" style=\"text-align: right\"><tr>");
            foreach (string column in columns)
            {
                sb.Append((column == "SKUName") ? "<th style=\"text-align: left\">" : "<th>").Append(ResHelper.GetString("InvoiceTemplate." + column)).Append("</th>");
            }
            sb.Append("</tr>");
            foreach (DataRow dr in dt.Rows)
            {
                sb.Append("<tr><td style=\"text-align: left\">").Append(HTMLHelper.HTMLEncode(Convert.ToString(dr["SKUName"]))).Append("</td><td>").Append(dr["SKUUnits"]).Append("</td>");
                for (int i = 2; i < columns.Length; i++)
                {
                    sb.Append("<td>").Append(CurrencyInfoProvider.GetFormatedValue(ValidationHelper.GetDouble(dr[columns[i]], 0), currency)).Append("</td>");
                }
                sb.Append("</tr>");
            }
            return sb.Append("</table>").ToString();
        }


        /// <summary>
        /// The cart tax table (ShoppingCartInfo.CreateTaxTable) as an HTML table of tax class and summary; null for no rows.
        /// </summary>
        public static string GetTaxRecapitulation(DataTable dt, CurrencyInfo currency)
        {
            if ((dt == null) || (dt.Rows.Count == 0))
            {
                return null;
            }
            StringBuilder sb = new StringBuilder("<table style=\"text-align: left\">");
            foreach (DataRow dr in dt.Rows)
            {
                sb.Append("<tr><td>").Append(HTMLHelper.HTMLEncode(Convert.ToString(dr["TaxClassDisplayName"]))).Append("</td><td style=\"text-align: right\">")
                  .Append(CurrencyInfoProvider.GetFormatedPrice(ValidationHelper.GetDouble(dr["TaxClassSummary"], 0), currency)).Append("</td></tr>");
            }
            return sb.Append("</table>\n").ToString();
        }


        /// <summary>
        /// Total price formatted in the currency.
        /// </summary>
        public static string GetTotalPrice(double value, CurrencyInfo currency)
        {
            return CurrencyInfoProvider.GetFormatedPrice(value, currency);
        }


        /// <summary>
        /// Total shipping formatted in the currency.
        /// </summary>
        public static string GetTotalShipping(double value, CurrencyInfo currency)
        {
            return CurrencyInfoProvider.GetFormatedPrice(value, currency);
        }

        #endregion


        #region "Notifications"

        /// <summary>
        /// Sends the e-mail template Ecommerce.OrderNotificationToCustomer to the cart's customer.
        /// </summary>
        public static void SendOrderNotificationToCustomer(ShoppingCartInfo cart)
        {
            SendNotification(cart, "Ecommerce.OrderNotificationToCustomer", true);
        }


        /// <summary>
        /// Sends the e-mail template Ecommerce.OrderNotificationToAdministrator to the store administrator.
        /// </summary>
        public static void SendOrderNotificationToAdministrator(ShoppingCartInfo cart)
        {
            SendNotification(cart, "Ecommerce.OrderNotificationToAdministrator", false);
        }


        /// <summary>
        /// Sends the e-mail template Ecommerce.OrderPaymentNotificationToCustomer to the cart's customer.
        /// </summary>
        public static void SendOrderPaymentNotificationToCustomer(ShoppingCartInfo cart)
        {
            SendNotification(cart, "Ecommerce.OrderPaymentNotificationToCustomer", true);
        }


        /// <summary>
        /// Sends the e-mail template Ecommerce.OrderPaymentNotificationToAdministrator to the store administrator.
        /// </summary>
        public static void SendOrderPaymentNotificationToAdministrator(ShoppingCartInfo cart)
        {
            SendNotification(cart, "Ecommerce.OrderPaymentNotificationToAdministrator", false);
        }


        /// <summary>
        /// Sends the e-mail template Ecommerce.OrderStatusNotificationToCustomer to the cart's customer.
        /// </summary>
        public static void SendOrderStatusNotificationToCustomer(ShoppingCartInfo cart)
        {
            SendNotification(cart, "Ecommerce.OrderStatusNotificationToCustomer", true);
        }


        /// <summary>
        /// Sends the e-mail template Ecommerce.OrderStatusNotificationToAdministrator to the store administrator.
        /// </summary>
        public static void SendOrderStatusNotificationToAdministrator(ShoppingCartInfo cart)
        {
            SendNotification(cart, "Ecommerce.OrderStatusNotificationToAdministrator", false);
        }


        /// <summary>
        /// Sends the template resolved with the cart's data (ShoppingCartInfo.InitResolverData) from the site setting
        /// CMSStoreSendEmailsFrom to the customer's e-mail or the setting CMSStoreSendEmailsTo; nothing without a
        /// template or a recipient.
        /// </summary>
        private static void SendNotification(ShoppingCartInfo cart, string templateName, bool toCustomer)
        {
            SiteInfo site = (cart == null) ? null : SiteInfoProvider.GetSiteInfo(cart.ShoppingCartSiteID);
            if (site == null)
            {
                return;
            }
            EmailTemplateInfo template = EmailTemplateProvider.GetEmailTemplate(templateName, site.SiteName);
            CustomerInfo customer = cart.CustomerInfoObj;
            string recipient = toCustomer ? ((customer != null) ? customer.CustomerEmail : "") : SettingsKeyProvider.GetStringValue(site.SiteName + ".CMSStoreSendEmailsTo");
            if ((template == null) || string.IsNullOrEmpty(recipient))
            {
                return;
            }
            MacroResolver resolver = new MacroResolver();
            cart.InitResolverData(resolver);
            EmailMessage message = new EmailMessage();
            message.EmailFormat = EmailFormatEnum.Both;
            message.From = EmailHelper.GetSender(template, SettingsKeyProvider.GetStringValue(site.SiteName + ".CMSStoreSendEmailsFrom"));
            message.Recipients = recipient;
            message.CcRecipients = template.TemplateCc;
            message.BccRecipients = template.TemplateBcc;
            message.Subject = resolver.ResolveMacros(template.TemplateSubject);
            message.Body = resolver.ResolveMacros(template.TemplateText);
            message.PlainTextBody = resolver.ResolveMacros(template.TemplatePlainText);
            EmailSender.SendEmail(site.SiteName, message, true);
        }

        #endregion
    }
}
