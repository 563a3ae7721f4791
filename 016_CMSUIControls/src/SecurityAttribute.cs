using System;

namespace CMS.UIControls
{
    /// <summary>
    /// Security requirement of a page class, checked when the page initializes (CMSPage.OnInit). Several may be given per class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class SecurityAttribute : Attribute
    {
        /// <summary>
        /// Name of the resource (module) the permission and UI elements belong to.
        /// </summary>
        public string Resource { get; set; }

        /// <summary>
        /// Permission of the resource the user needs.
        /// </summary>
        public string Permission { get; set; }

        /// <summary>
        /// UI elements of the resource the user needs, separated by ';'.
        /// </summary>
        public string UIElements { get; set; }

        /// <summary>
        /// If true, the resource must be assigned to the current site.
        /// </summary>
        public bool ResourceSite { get; set; }
    }
}
