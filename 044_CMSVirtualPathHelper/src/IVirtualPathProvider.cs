namespace CMS.VirtualPathHelper
{
    /// <summary>
    /// Virtual path provider interface.
    /// </summary>
    public interface IVirtualPathProvider
    {
        /// <summary>
        /// Registers the virtual path provider.
        /// </summary>
        void Register();
    }
}
