/*
 * Registers a web farm task whose handler turns a semicolon-separated flag string into
 * recalculation settings, then clears the currency hashtables those settings select. Init must run
 * before the handler can be called.
 */
using System;

using CMS.Helpers;
using CMS.Synchronization;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Synchronization class for Ecommerce module.
    /// </summary>
    internal class ECommerceSynchronization
    {
        /// <summary>
        /// Initializes the class.
        /// </summary>
        public static void Init()
        {
            WebFarmHelper.RegisterTask("RECALCULATEVALUESCLEANUP", RecalculateValuesCleanup, null);
        }

        private static void RecalculateValuesCleanup(string target, string data, CMS.Core.BinaryData binaryData)
        {
            RecalculationSettings rs = new RecalculationSettings();

            string[] str = data.Split(';');
            // Exactly six fields are read in fixed order, and only "T" sets a flag, so
            // "T;F;T;T;F;F" enables exchange rates, taxes and discounts.
            if (str.Length == 6)
            {
                rs.ExchangeRates = str[0] == "T";
                rs.Products = str[1] == "T";
                rs.Taxes = str[2] == "T";
                rs.Discounts = str[3] == "T";
                rs.ShippingOptions = str[4] == "T";
                rs.FromGlobalCurrencyRates = str[5] == "T";
            }
            else
            {
                // Any other field count, including an empty string (one field), clears everything.
                rs.ExchangeRates = true;
                rs.Products = true;
                rs.Taxes = true;
                rs.Discounts = true;
                rs.ShippingOptions = true;
                rs.FromGlobalCurrencyRates = true;
            }

            CurrencyInfoProvider.ClearHashtablesAfterRecalculation(rs);
        }
    }
}
