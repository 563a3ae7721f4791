namespace CMS.WebAnalytics
{
    /// <summary>
    /// Whether the visitor comes for the first time or again.
    /// </summary>
    public enum VisitorStatusEnum
    {
        /// <summary>
        /// Not known yet.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// First visit.
        /// </summary>
        New = 1,

        /// <summary>
        /// A visitor that has been here before.
        /// </summary>
        Returning = 2
    }
}
