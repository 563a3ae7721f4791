namespace CMS.URLRewritingEngine
{
    /// <summary>
    /// Parameters of the rewriting of a request, which URLRewritingHandler's subscribers read and change.
    /// </summary>
    public class URLRewritingParams
    {
        /// <summary>
        /// Relative path of the request (~/...).
        /// </summary>
        public string RelativePath { get; set; }

        /// <summary>
        /// Code name of the site of the request.
        /// </summary>
        public string SiteName { get; set; }
    }
}
