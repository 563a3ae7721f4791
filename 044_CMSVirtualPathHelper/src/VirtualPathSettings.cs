using System;

namespace CMS.VirtualPathHelper
{
    /// <summary>
    /// Class defining settings of a virtual path.
    /// </summary>
    public class VirtualPathSettings
    {
        #region "Properties"

        /// <summary>
        /// Path to be registered for the virtual path provider.
        /// </summary>
        public String Path { get; set; }

        /// <summary>
        /// Indicates if the virtual path provider should provide the folder content from the disk file.
        /// </summary>
        public bool ProvideFolderContent { get; set; }

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public VirtualPathSettings()
        {
            // A path registered through RegisterVirtualPath always sets this explicitly; only
            // settings created directly rely on this default of serving folder content from disk.
            ProvideFolderContent = true;
        }
    }
}
