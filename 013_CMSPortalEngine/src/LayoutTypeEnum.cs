namespace CMS.PortalEngine
{
    /// <summary>
    /// Represents type of layout.
    /// </summary>
    public enum LayoutTypeEnum
    {
        /// <summary>
        /// Layout type based on ASCX file.
        /// </summary>
        Ascx = 0,


        /// <summary>
        /// Layout type based on a database field.
        /// </summary>
        Html = 3
    }
}
