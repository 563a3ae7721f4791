using CMS.Base;

namespace CMS.URLRewritingEngine
{
    /// <summary>
    /// Class providing <see cref="AdvancedHandler{TDerived, TArgs}"/> for the event <see cref="URLRewritingEvents.REWRITING"/>.
    /// </summary>
    public class URLRewritingHandler : AdvancedHandler<URLRewritingHandler, URLRewritingEventArgs>
    {
        /// <summary>
        /// Starts the search of a redirect URL.
        /// </summary>
        /// <param name="parameters">URL rewriting parameters.</param>
        /// <returns>The handler.</returns>
        public URLRewritingHandler StartEvent(URLRewritingParams parameters)
        {
            // Each start wraps the given parameters in fresh arguments, so handlers change the
            // same parameters object the caller passed in.
            var args = new URLRewritingEventArgs { Parameters = parameters };

            // The second argument is passed as true on every start from this method.
            return StartEvent(args, true);
        }
    }
}
