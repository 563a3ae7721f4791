using System.Web;

using CMS.CMSHelper;
using CMS.Helpers.Internal;

namespace CMS.Search
{
    /// <summary>
    /// Crawlers (search engine robots) visiting the site, recognised by the device detection of
    /// the request's user agent.
    /// </summary>
    public class SearchCrawler : ICrawlerChecker
    {
        /// <summary>
        /// True when the current request comes from a crawler; false outside a request.
        /// </summary>
        public static bool IsCrawlerRequest()
        {
            return (HttpContext.Current != null) && new CurrentDeviceInfo().IsCrawler;
        }


        /// <summary>
        /// True when the current request comes from a crawler.
        /// </summary>
        public bool IsCrawler()
        {
            return IsCrawlerRequest();
        }
    }
}
