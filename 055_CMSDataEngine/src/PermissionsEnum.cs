namespace CMS.DataEngine
{
    /// <summary>
    /// Permissions checked on info objects.
    /// </summary>
    public enum PermissionsEnum
    {
        /// <summary>
        /// Reading the object.
        /// </summary>
        Read,

        /// <summary>
        /// Creating the object.
        /// </summary>
        Create,

        /// <summary>
        /// Changing the object.
        /// </summary>
        Modify,

        /// <summary>
        /// Deleting the object.
        /// </summary>
        Delete,

        /// <summary>
        /// Destroying the object for good (no restore).
        /// </summary>
        Destroy
    }
}
