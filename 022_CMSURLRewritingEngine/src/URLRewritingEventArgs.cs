using CMS.Base;


namespace CMS.URLRewritingEngine
{
    /// <summary>
    /// Provides data for URLRewriting events.
    /// </summary>
    /// <seealso cref="AdvancedHandler{TDerived, TArgs}"/>
    public class URLRewritingEventArgs : CMSEventArgs
    {
        /// <summary>
        /// URL rewriting parameters.
        /// </summary>
        public URLRewritingParams Parameters
        {
            // Public setter, so a handler may replace the whole parameters object.
            get;
            set;
        }
    }
}
