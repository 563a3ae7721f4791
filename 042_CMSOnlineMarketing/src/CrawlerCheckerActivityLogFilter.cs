/*
 * Reports activity logging as denied exactly when the injected crawler checker's IsCrawler returns
 * true.
 */
using CMS.Activities;
using CMS.Helpers.Internal;

namespace CMS.OnlineMarketing
{
    internal class CrawlerCheckerActivityLogFilter : IActivityLogFilter
    {
        private readonly ICrawlerChecker mCrawlerChecker;

        public CrawlerCheckerActivityLogFilter(ICrawlerChecker crawlerChecker)
        {
            mCrawlerChecker = crawlerChecker;
        }


        public bool IsDenied()
        {
            // Each call asks the checker again; no result is cached here.
            return mCrawlerChecker.IsCrawler();
        }
    }
}
