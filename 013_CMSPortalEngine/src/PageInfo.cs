namespace CMS.PortalEngine
{
    /// <summary>
    /// The document a request shows, with its page settings (only the ones the built callers read).
    /// </summary>
    public class PageInfo
    {
        /// <summary>
        /// Whether visits of the document are logged as activities.
        /// </summary>
        public bool DocumentLogActivity { get; set; }
    }
}
