namespace CMS.SampleECommerceProvider
{
	/// <summary>
	/// Constants
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// Custom table name
		/// </summary>
		public const string AddressTableName = "COM_Address";

		/// <summary>
		/// Custom table name
		/// </summary>
		public const string OrderTableName = "COM_Order";

        /// <summary>
        /// Custom table name
        /// </summary>
        public const string CustomerTableName = "COM_Customer";

		/// <summary>
		/// Custom table name
		/// </summary>
		public const string OrderStatusTableName = "COM_OrderStatus";

		/// <summary>
		/// Custom table name
		/// </summary>
		public const string OrderStatusUserTableName = "COM_OrderStatusUser";

        /// <summary>
        /// Currency table name
        /// </summary>
		public const string CurrencyTableName = "COM_Currency";


        /// <summary>
        /// OrderItem table name
        /// </summary>
		public const string OrderItemTableName = "COM_OrderItem";

        /// <summary>
        /// Exchange table name
        /// </summary>
        public const string ExchangeTableName = "COM_ExchangeTable";

        /// <summary>
        /// Currency - exchange connection table name
        /// </summary>
        public const string CurrencyExchangeTableName = "COM_CurrencyExchangeRate";

        /// <summary>
        /// PaymentOption info.
        /// </summary>
        public const string PaymentOptionTableName = "COM_PaymentOption";


        /// <summary>
        /// ShippingOption info.
        /// </summary>
        public const string ShippingOptionTableName = "COM_ShippingOption";


        /// <summary>
        /// SKU table name.
        /// </summary>
        public const string SKUTableName = "COM_SKU";


        /// <summary>
        /// Tax class table name.
        /// </summary>
        public const string TaxClassTableName = "COM_TaxClass";

        /// <summary>
        /// Tax class - country relationship table name.
        /// </summary>
        public const string TaxClassCountryTableName = "COM_TaxClassCountry";

        /// <summary>
        /// SKU - tax classes relationship table name.
        /// </summary>
        public const string SKUTaxClassTableName = "COM_SKUTaxClasses";

		/// <summary>
		/// Country table name.
		/// </summary>
		public const string CountryTableName = "CMS_Country";

		/// <summary>
		/// State table name.
		/// </summary>
		public const string StateTableName = "CMS_State";

		/// <summary>
		/// Volume discount table name.
		/// </summary>
		public const string VolumeDiscountTableName = "COM_VolumeDiscount";

        /// <summary>
        /// Discount level table name.
        /// </summary>
        public const string DiscountLevelTableName = "COM_DiscountLevel";


        /// <summary>
        /// Department table name.
        /// </summary>
        public const string DepartmentTableName = "COM_Department";


        /// <summary>
        /// User department table name.
        /// </summary>
        public const string UserDepartmentTableName = "COM_UserDepartment";
	}
}
