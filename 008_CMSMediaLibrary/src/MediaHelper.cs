using System;

namespace CMS.MediaLibrary
{
    /// <summary>
    /// Media library helper class - OBSOLETE CLASS.
    /// </summary>
    [Obsolete("This class is obsolete, please use MediaLibrary.MediaLibraryHelper instead.")]
    public class MediaHelper : MediaLibraryHelper
    {
        #region "Contructors"

        #endregion
    }
}
