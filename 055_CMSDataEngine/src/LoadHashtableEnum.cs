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
        All,

        /// <summary>
        /// Nothing (the name some providers use).
        /// </summary>
        Nothing = None,

        /// <summary>
        /// Nothing (the name some providers use).
        /// </summary>
        nothing = None,

        /// <summary>
        /// All objects (the name some providers use).
        /// </summary>
        HashAll = All,

        /// <summary>
        /// All objects (the name some providers use).
        /// </summary>
        Both = All,

        /// <summary>
        /// All objects (the name some providers use).
        /// </summary>
        dependencies = All,

        /// <summary>
        /// All objects (the name some providers use).
        /// </summary>
        BySiteName = All,

        /// <summary>
        /// All objects (the name some providers use).
        /// </summary>
        GetAndSet = All
    }
}
