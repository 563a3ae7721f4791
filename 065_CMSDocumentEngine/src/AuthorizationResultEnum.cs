namespace CMS.DocumentEngine
{
    /// <summary>
    /// Result of a permission check on a document.
    /// </summary>
    public enum AuthorizationResultEnum
    {
        /// <summary>
        /// The user may not.
        /// </summary>
        Denied = 0,

        /// <summary>
        /// The user may.
        /// </summary>
        Allowed = 1
    }
}
