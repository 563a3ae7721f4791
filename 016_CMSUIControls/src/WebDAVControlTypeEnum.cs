namespace CMS.UIControls
{
    /// <summary>
    /// Type of the control edited through WebDAV.
    /// </summary>
    public enum WebDAVControlTypeEnum
    {
        /// <summary>
        /// Unknown type.
        /// </summary>
        Unknow = 0,

        /// <summary>
        /// Attachment.
        /// </summary>
        Attachment = 1,

        /// <summary>
        /// Media file.
        /// </summary>
        Media = 2,

        /// <summary>
        /// Meta file.
        /// </summary>
        MetaFile = 3
    }
}
