namespace CMS.PortalEngine
{
    /// <summary>
    /// A page template a page is shown with (the CurrentTemplate macro source).
    /// </summary>
    public partial class PageTemplateInfo
    {
        /// <summary>
        /// Code name of the template.
        /// </summary>
        public string CodeName { get; set; }


        /// <summary>
        /// ID of the template.
        /// </summary>
        public int PageTemplateId { get; set; }


        /// <summary>
        /// Web part zones and web parts of the template (XML, see PageTemplateInstance).
        /// </summary>
        public string WebParts { get; set; }


        /// <summary>
        /// Instance of the template's web parts.
        /// </summary>
        public PageTemplateInstance TemplateInstance => new PageTemplateInstance(WebParts) { ParentPageTemplate = this };
    }
}
