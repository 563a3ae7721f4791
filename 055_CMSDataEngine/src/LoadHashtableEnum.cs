namespace CMS.DataEngine
{
    /// <summary>
    /// What a provider loads into its hashtables up front.
    /// </summary>
    public enum LoadHashtableEnum
    {
        /// <summary>
        /// Nothing: objects are stored as they are read one by one.
        /// </summary>
        None,

        /// <summary>
        /// All objects of the type at the first read.
        /// </summary>
        All
    }
}
