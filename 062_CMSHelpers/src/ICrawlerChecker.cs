namespace CMS.Helpers.Internal
{
    /// <summary>
    /// Tells whether the current request comes from a crawler.
    /// </summary>
    public interface ICrawlerChecker
    {
        /// <summary>
        /// True when the current request comes from a crawler.
        /// </summary>
        bool IsCrawler();
    }
}
