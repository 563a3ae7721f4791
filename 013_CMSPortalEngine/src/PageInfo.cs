using System;
using System.Collections;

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


        /// <summary>
        /// Class name of the document (page type).
        /// </summary>
        public string ClassName { get; set; }


        /// <summary>
        /// Content of the page's editable regions by region name (case-insensitive); null for a region it lacks.
        /// </summary>
        public Hashtable EditableItems { get; } = new Hashtable(StringComparer.OrdinalIgnoreCase);


        /// <summary>
        /// The page template the page is shown with, null when none is loaded.
        /// </summary>
        public PageTemplateInfo UsedPageTemplateInfo { get; set; }
    }
}
