namespace CMS.Ecommerce
{
    /// <summary>
    /// Names of the modules (resources) the e-commerce objects belong to.
    /// </summary>
    public static class ModuleName
    {
        /// <summary>
        /// The e-commerce module; its permissions guard the objects.
        /// </summary>
        public const string ECOMMERCE = "CMS.Ecommerce";
    }
}
