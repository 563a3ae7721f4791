namespace CMS.PortalEngine
{
    /// <summary>
    /// A page template a page is shown with (the CurrentTemplate macro source).
    /// </summary>
    public class PageTemplateInfo
    {
        /// <summary>
        /// Code name of the template.
        /// </summary>
        public string CodeName { get; set; }
    }
}
