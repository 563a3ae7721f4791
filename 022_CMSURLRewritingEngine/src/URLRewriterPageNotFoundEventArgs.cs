using CMS.Base;
using CMS.SiteProvider;


namespace CMS.URLRewritingEngine
{
    /// <summary>
    /// Class providing <see cref="AdvancedHandler{TDerived, TArgs}"/> for the event <see cref="URLRewriterEvents.PageNotFound"/>.
    /// </summary>
    public class URLRewriterPageNotFoundHandler : SimpleHandler<URLRewriterPageNotFoundHandler, URLRewriterPageNotFoundEventArgs>
    { }


    /// <summary>
    /// Provides data for URLRewriter events.
    /// </summary>
    /// <seealso cref="AdvancedHandler{TDerived, TArgs}"/>
    public class URLRewriterPageNotFoundEventArgs : CMSEventArgs
    {
        /// <summary>
        /// Site name of the request.
        /// </summary>
        public SiteNameOnDemand SiteName
        {
            // Filled in by the rewriting engine before raising the event; the internal setter
            // keeps handlers from changing which site the request belongs to.
            get;
            internal set;
        }


        /// <summary>
        /// Relative path of the request.
        /// </summary>
        public string RelativePath
        {
            // Also set only inside this assembly, so handlers read the path as the engine resolved
            // it.
            get;
            internal set;
        }


        /// <summary>
        /// If set to true, the page not found event is considered to be handled and action error 404 is not performed.
        /// </summary>
        public bool PageNotFoundHandled
        {
            // Public setter because handlers set it; when it stays false the 404 action is
            // performed.
            get;
            set;
        }
    }
}
