namespace CMS.Ecommerce
{
    /// <summary>
    /// Object types of the e-commerce objects that meta files and other objects refer to.
    /// </summary>
    public static class PredefinedObjectType
    {
        /// <summary>
        /// Product.
        /// </summary>
        public const string SKU = SKUInfo.OBJECT_TYPE;
    }
}
