namespace CMS.SiteProvider
{
    /// <summary>
    /// Locations in which the modules appear.
    /// </summary>
    public enum ResourceLocationEnum
    {
        /// <summary>
        /// Desks tab
        /// </summary>
        ShowInTools = 1,

        /// <summary>
        /// Administration tab
        /// </summary>
        ShowInAdministration = 2,

        /// <summary>
        /// Development tab
        /// </summary>
        ShowInDevelopment = 3,

        /// <summary>
        /// MyDesk *.aspx pages
        /// </summary>
        ShowInMyDesk = 4
    }
}
