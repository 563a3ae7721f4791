namespace CMS.PortalEngine
{
    /// <summary>
    /// Mode in which pages are shown: the live site, or one of the editing, design and preview modes.
    /// </summary>
    public enum ViewModeEnum
    {
        /// <summary>
        /// Not known (not set).
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Live site.
        /// </summary>
        LiveSite = 1,

        /// <summary>
        /// Preview.
        /// </summary>
        Preview = 2,

        /// <summary>
        /// Editing the page's content.
        /// </summary>
        Edit = 3,

        /// <summary>
        /// Editing, with the editing controls disabled.
        /// </summary>
        EditDisabled = 4,

        /// <summary>
        /// Editing the document's form.
        /// </summary>
        EditForm = 5,

        /// <summary>
        /// Editing on the live site.
        /// </summary>
        EditLive = 6,

        /// <summary>
        /// Designing the page.
        /// </summary>
        Design = 7,

        /// <summary>
        /// Designing, with the design controls disabled.
        /// </summary>
        DesignDisabled = 8,

        /// <summary>
        /// Designing hierarchical menus.
        /// </summary>
        DesignNewHierarchicMenus = 9
    }
}
