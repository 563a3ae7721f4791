namespace CMS.ImportExport
{
    /// <summary>
    /// Represents types of inserted objects which are imported. 
    /// </summary>
    public enum ImportObjectTypeEnum
    {
        /// <summary>
        /// Nothing is imported. File isn't recognized.
        /// </summary>
        None = 0,


        /// <summary>
        /// File containing object belonging to site
        /// </summary>
        Selected = 1,


        /// <summary>
        /// File containing global object
        /// </summary>
        Global = 2,


        /// <summary>
        /// Objects of the type are left out of the import
        /// </summary>
        Exclude = 3
    }
}
