namespace CMS.DocumentEngine
{
    /// <summary>
    /// Permissions a user may hold on documents; each is the permission of the same name of the
    /// resource CMS.Content (and of the document's class).
    /// </summary>
    public enum NodePermissionsEnum
    {
        /// <summary>
        /// Read the document.
        /// </summary>
        Read = 0,

        /// <summary>
        /// Modify the document.
        /// </summary>
        Modify = 1,

        /// <summary>
        /// Create documents under it.
        /// </summary>
        Create = 2,

        /// <summary>
        /// Delete the document.
        /// </summary>
        Delete = 3,

        /// <summary>
        /// Delete the document with its history.
        /// </summary>
        Destroy = 4,

        /// <summary>
        /// See the document in the content tree.
        /// </summary>
        ExploreTree = 5,

        /// <summary>
        /// Change the document's permissions.
        /// </summary>
        ManagePermissions = 6
    }
}
