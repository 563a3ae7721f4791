namespace CMS.MediaLibrary
{
    /// <summary>
    /// Media library object type constants.
    /// </summary>
    public class MediaLibraryObjectType
    {
        #region "Constants"

        /// <summary>
        /// Media library object type
        /// </summary>
        public const string MEDIALIBRARY = "media.library";

        /// <summary>
        /// Group media library object type
        /// </summary>
        public const string GROUPMEDIALIBRARY = "media.grouplibrary";

        /// <summary>
        /// Media file object type
        /// </summary>
        public const string MEDIAFILE = "media.file";

        /// <summary>
        /// Media folder object type
        /// </summary>
        public const string MEDIAFOLDER = "media.folder";

        /// <summary>
        /// Media library role permission object type.
        /// </summary>
        public const string MEDIALIBRARYROLEPERMISSION = "media.libraryrolepermission";

        #endregion
    }
}
