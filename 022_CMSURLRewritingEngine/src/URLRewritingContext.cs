using System.Web.Routing;

using CMS.CMSHelper;

namespace CMS.URLRewritingEngine
{
    /// <summary>
    /// Context of the URL rewriting.
    /// </summary>
    public static class URLRewritingContext
    {
        /// <summary>
        /// Route data of the request (CMSContext.CurrentRouteData).
        /// </summary>
        public static RouteData CurrentRouteData => CMSContext.CurrentRouteData;
    }
}
