using CMS.CMSHelper;

namespace CMS.SiteProvider
{
    /// <summary>
    /// The site of the current request.
    /// </summary>
    public static class SiteContext
    {
        /// <summary>
        /// Code name of the current site, null when there is none.
        /// </summary>
        public static string CurrentSiteName
        {
            get
            {
                return CMSContext.CurrentSiteName;
            }
        }
    }
}
