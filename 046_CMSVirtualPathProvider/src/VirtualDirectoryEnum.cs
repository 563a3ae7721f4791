// CMS.VirtualPathProvider
// VirtualDirectoryEnum.cs
// Version 6.0

namespace CMS.VirtualPathProvider
{
    /// <summary>
    /// Enum for virtual directories to be mapped to virtual file system on cms server side.
    /// </summary>
    public enum VirtualDirectoryEnum
    {
        /// <summary>
        /// Negative so it stays apart from zero (NotVirtual) and the positive directory kinds.
        /// </summary>
        Unknown = -1, 
        NotVirtual = 0, 
        WebParts = 1, 
        WebPartLayouts = 2, 
        Transformations = 3, 
        Layouts = 4, 
        PageLayouts = 5, 
        CssStylesheets = 6, 
        AdhocPageLayouts = 7, 
        /// <summary>
        /// The members are explicit values, so existing numbers must stay fixed when a kind is
        /// added.
        /// </summary>
        Physical = 8, 
        Custom = 9
    }
}
