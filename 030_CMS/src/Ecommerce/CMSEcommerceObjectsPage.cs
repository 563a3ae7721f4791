namespace CMS.Ecommerce
{
    /// <summary>
    /// Base page for e-commerce objects which may be global or of a site.
    /// </summary>
    public abstract class CMSEcommerceObjectsPage : CMSEcommercePage
    {
        /// <summary>
        /// Key name of the site setting which allows the global objects of the page.
        /// </summary>
        protected string GlobalObjectsKeyName
        {
            get;
            set;
        }
    }
}
