namespace CMS.DocumentEngine
{
    /// <summary>
    /// Result of a document permission check.
    /// </summary>
    public enum AuthorizationResultEnum
    {
        Denied = 0,

        Allowed = 1,
    }
}
