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

        private string mSiteName;

        /// <summary>
        /// Code name of the site of the request (the request's site, looked up when first read).
        /// </summary>
        public string SiteName
        {
            get { return mSiteName ?? (mSiteName = CMS.CMSHelper.CMSContext.CurrentSiteName); }
            set { mSiteName = value; }
        }
    }
}
