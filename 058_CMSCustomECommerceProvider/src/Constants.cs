namespace CMS.CustomECommerceProvider
{
	/// <summary>
	/// Provides constant values used by modules a providers.
	/// </summary>
	public static class Constants
    {
        /// <summary>
        /// Name of the table where addresses are stored.
        /// Value: COM_Address
        /// </summary>
        public const string AddressTableName = "COM_Address";

        /// <summary>
        /// Name of the table where orders are stored.
        /// Value: COM_Order
        /// </summary>
        public const string OrderTableName = "COM_Order";

        /// <summary>
        /// Name of the table taht stores customers.
        /// Value: COM_Customer       
        /// </summary>
        public const string CustomerTableName = "COM_Customer";

        /// <summary>
        /// Name of the table where OrderStatus objects are stored.
        /// Value: COM_OrderStatus
        /// </summary>
        public const string OrderStatusTableName = "COM_OrderStatus";

        /// <summary>
        /// Name of the table where OrderStatusUser objects are stored.
        /// Value: COM_OrderStatusUser
        /// </summary>
        public const string OrderStatusUserTableName = "COM_OrderStatusUser";

        /// <summary>
        /// Name of the table where Currency objects are stored. 
        /// Value: COM_Currency
        /// </summary>
        public const string CurrencyTableName = "COM_Currency";

        /// <summary>
        /// Name of the table where OrderItem objects are stored.
        /// Value: COM_OrderItem
        /// </summary>
        public const string OrderItemTableName = "COM_OrderItem";

        /// <summary>
        /// Name of the table where TaxClass objects are stored.
        /// Value: COM_TaxClass
        /// </summary>
        public const string TaxClassTableName = "COM_TaxClass";

        /// <summary>
        /// Name of the table where ExchangeTable objects are stored.
        /// Value: COM_ExchangeTable
        /// </summary>
        public const string ExchangeTableName = "COM_ExchangeTable";

        /// <summary>
        /// Name of the table where CurrencyExchangeRate objects are stored.
        /// Value: COM_CurrencyExchangeRate
        /// </summary>
        public const string CurrencyExchangeTableName = "COM_CurrencyExchangeRate";

        /// <summary>
        /// Name of the table where PaymentOption objects are stored.
        /// Value: COM_PaymentOption
        /// </summary>
        public const string PaymentOptionTableName = "COM_PaymentOption";

        /// <summary>
        /// Name of the table where ShippingOption objects are stored.
        /// Value: COM_ShippingOption
        /// </summary>        
        public const string ShippingOptionTableName = "COM_ShippingOption";

        /// <summary>
        /// Name of the table where SKU objects are stored.
        /// Value: COM_SKU
        /// </summary>        
        public const string SKUTableName = "COM_SKU";
        

        /// <summary>
        /// Name of the table where TaxClassCountry objects are stored. 
        /// Value: COM_TaxClassCountry
        /// </summary>        
        public const string TaxClassCountryTableName = "COM_TaxClassCountry";

        /// <summary>
        /// Name of the table where SKUTaxClasses objects are stored.
        /// Value: COM_SKUTaxClasses
        /// </summary>        
        public const string SKUTaxClassTableName = "COM_SKUTaxClasses";

        /// <summary>
        /// Name of the table where Country objects are stored. 
        /// Value: CMS_Country
        /// </summary>        
        public const string CountryTableName = "CMS_Country";

        /// <summary>
        /// Name of the table where State objects are stored. 
        /// Value: CMS_State
        /// </summary>        
        public const string StateTableName = "CMS_State";        
	}
}
