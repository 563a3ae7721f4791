namespace CMS.VirtualPathHelper
{
    /// <summary>
    /// Virtual directory of a virtual file.
    /// </summary>
    public enum VirtualDirectoryEnum
    {
        /// <summary>
        /// Unknown virtual directory.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// File is not under virtual directory.
        /// </summary>
        NotVirtual = 0,

        /// <summary>
        /// WebParts directory.
        /// </summary>
        WebParts = 1,

        /// <summary>
        /// WebPart layouts directory.
        /// </summary>
        WebPartLayouts = 2,

        /// <summary>
        /// Transformations directory.
        /// </summary>
        Transformations = 3,

        /// <summary>
        /// Layouts directory.
        /// </summary>
        Layouts = 4,

        /// <summary>
        /// Page layouts directory.
        /// </summary>
        PageLayouts = 5,

        /// <summary>
        /// AdhocPageLayouts directory.
        /// </summary>
        AdhocPageLayouts = 6,

        /// <summary>
        /// Physical directory.
        /// </summary>
        Physical = 7,

        /// <summary>
        /// Custom directory.
        /// </summary>
        Custom = 8,

        /// <summary>
        /// Device layout directory.
        /// </summary>
        DeviceLayout = 9,

        /// <summary>
        /// Ad hoc device layout directory.
        /// </summary>
        AdHocDeviceLayout = 10
    }
}
