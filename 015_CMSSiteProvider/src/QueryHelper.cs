using CMS.Helpers;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Query string of the current request.
    /// </summary>
    public static class QueryHelper
    {
        /// <summary>
        /// The query string values of the current request by name, read-only (the QueryString macro source,
        /// the same values the web services read).
        /// </summary>
        public static ServiceQueryHelper Instance
        {
            get { return ServiceQueryHelper.Instance; }
        }
    }
}
