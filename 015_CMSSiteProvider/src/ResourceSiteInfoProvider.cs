namespace CMS.SiteProvider
{
    /// <summary>
    /// Assignments of resources (modules) to sites.
    /// </summary>
    public static class ResourceSiteInfoProvider
    {
        /// <summary>
        /// Whether the resource (by name, in any case) is assigned to the site.
        /// </summary>
        public static bool IsResourceOnSite(string resourceName, string siteName)
        {
            return ResourceInfoProvider.IsResourceOnSite(resourceName, siteName);
        }
    }
}
