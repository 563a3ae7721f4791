namespace CMS.Ecommerce
{
    /// <summary>
    /// ECommerce object type constants
    /// </summary>
    public abstract class ECommerceObjectType
    {
        /// <summary>
        /// ##ecommerce##
        /// </summary>
        public const string GROUP_ECOMMERCE = "##ECOMMERCE##";

        /// <summary>
        /// ecommerce.supplier
        /// </summary>
        public const string SUPPLIER = "ecommerce.supplier";
        
        /// <summary>
        /// ecommerce.manufacturer
        /// </summary>
        public const string MANUFACTURER = "ecommerce.manufacturer";

        /// <summary>
        /// ecommerce.currency
        /// </summary>
        public const string CURRENCY = "ecommerce.currency";
        
        /// <summary>
        /// ecommerce.paymentoption
        /// </summary>
        public const string PAYMENTOPTION = "ecommerce.paymentoption";
        
        /// <summary>
        /// ecommerce.publicstatus
        /// </summary>
        public const string PUBLICSTATUS = "ecommerce.publicstatus";

        /// <summary>
        /// ecommerce.orderitem
        /// </summary>
        public const string ORDERITEM = "ecommerce.orderitem";

        /// <summary>
        /// ecommerce.orderitemskufile
        /// </summary>
        public const string ORDERITEMSKUFILE = "ecommerce.orderitemskufile";

        /// <summary>
        /// ecommerce.orderstatus
        /// </summary>
        public const string ORDERSTATUS = "ecommerce.orderstatus";

        /// <summary>
        /// ecommerce.orderstatususer
        /// </summary>
        public const string ORDERSTATUSUSER = "ecommerce.orderstatususer";

        /// <summary>
        /// ecommerce.orderstatususerlist
        /// </summary>
        public const string ORDERSTATUSUSERLIST = "ecommerce.orderstatususerlist";

        /// <summary>
        /// ecommerce.internalstatus
        /// </summary>
        public const string INTERNALSTATUS = "ecommerce.internalstatus";
        
        /// <summary>
        /// ecommerce.department
        /// </summary>
        public const string DEPARTMENT = "ecommerce.department";

        /// <summary>
        /// ecommerce.departmenttaxclass
        /// </summary>
        public const string DEPARTMENTTAXCLASS = "ecommerce.departmenttaxclass";
        
        /// <summary>
        /// ecommerce.discountcoupon
        /// </summary>
        public const string DISCOUNTCOUPON = "ecommerce.discountcoupon";
        
        /// <summary>
        /// ecommerce.discountlevel
        /// </summary>
        public const string DISCOUNTLEVEL = "ecommerce.discountlevel";

        /// <summary>
        /// ecommerce.shippingoption
        /// </summary>
        public const string SHIPPINGOPTION = "ecommerce.shippingoption";

        /// <summary>
        /// ecommerce.exchangetable
        /// </summary>
        public const string EXCHANGETABLE = "ecommerce.exchangetable";

        /// <summary>
        /// ecommerce.taxclass
        /// </summary>
        public const string TAXCLASS = "ecommerce.taxclass";

        /// <summary>
        /// ecommerce.taxclassstate
        /// </summary>
        public const string TAXCLASSSTATE = "ecommerce.taxclassstate";

        /// <summary>
        /// ecommerce.taxclasscountry
        /// </summary>
        public const string TAXCLASSCOUNTRY = "ecommerce.taxclasscountry";

        /// <summary>
        /// ecommerce.address
        /// </summary>
        public const string ADDRESS = "ecommerce.address";

        /// <summary>
        /// ecommerce.customer
        /// </summary>
        public const string CUSTOMER = "ecommerce.customer";

        /// <summary>
        /// ecommerce.customerlist
        /// </summary>
        public const string CUSTOMERLIST = "ecommerce.customerlist";

        /// <summary>
        /// ecommerce.creditevent
        /// </summary>
        public const string CREDITEVENT = "ecommerce.creditevent";

        /// <summary>
        /// ecommerce.optioncategory
        /// </summary>
        public const string OPTIONCATEGORY = "ecommerce.optioncategory";

        /// <summary>
        /// ecommerce.order
        /// </summary>
        public const string ORDER = "ecommerce.order";
        
        /// <summary>
        /// ecommerce.orderlist
        /// </summary>
        public const string ORDERLIST = "ecommerce.orderlist";

        /// <summary>
        /// ecommerce.sku
        /// </summary>
        public const string SKU = "ecommerce.sku";

        /// <summary>
        /// ecommerce.skuoption
        /// </summary>
        public const string SKUOPTION = "ecommerce.skuoption";

        /// <summary>
        /// ecommerce.skufile
        /// </summary>
        public const string SKUFILE = "ecommerce.skufile";

        /// <summary>
        /// ecommerce.skulist
        /// </summary>
        public const string SKULIST = "ecommerce.skulist";

        /// <summary>
        /// ecommerce.bundle
        /// </summary>
        public const string BUNDLE = "ecommerce.bundle";

        /// <summary>
        /// ecommerce.exchangerate
        /// </summary>
        public const string EXCHANGERATE = "ecommerce.exchangerate";

        /// <summary>
        /// ecommerce.volumediscount
        /// </summary>
        public const string VOLUMEDISCOUNT = "ecommerce.volumediscount";

        /// <summary>
        /// ecommerce.shippingcost
        /// </summary>
        public const string SHIPPINGCOST = "ecommerce.shippingcost";

        /// <summary>
        /// ecommerce.wishlist
        /// </summary>
        public const string WISHLIST = "ecommerce.wishlist";

        /// <summary>
        /// ecommerce.shoppingcart
        /// </summary>
        public const string SHOPPINGCART = "ecommerce.shoppingcart";

        /// <summary>
        /// ecommerce.shoppingcartitem
        /// </summary>
        public const string SHOPPINGCARTITEM = "ecommerce.shoppingcartitem";

        /// <summary>
        /// ecommerce.discountleveldepartment
        /// </summary>
        public const string DISCOUNTLEVELDEPARTMENT = "ecommerce.discountleveldepartment";

        /// <summary>
        /// ecommerce.skudiscountcoupon
        /// </summary>
        public const string SKUDISCOUNTCOUPON = "ecommerce.skudiscountcoupon";

        /// <summary>
        /// ecommerce.skuoptioncategory
        /// </summary>
        public const string SKUOPTIONCATEGORY = "ecommerce.skuoptioncategory";

        /// <summary>
        /// ecommerce.skutaxclass
        /// </summary>
        public const string SKUTAXCLASS = "ecommerce.skutaxclass";

        /// <summary>
        /// ecommerce.shippingoptiontaxclass
        /// </summary>
        public const string SHIPPINGOPTIONTAXCLASS = "ecommerce.shippingoptiontaxclass";

        /// <summary>
        /// ecommerce.userdepartment
        /// </summary>
        public const string USERDEPARTMENT = "ecommerce.userdepartment";

        /// <summary>
        /// ecommerce.paymentshipping
        /// </summary>
        public const string PAYMENTSHIPPING = "ecommerce.paymentshipping";
    }
}
