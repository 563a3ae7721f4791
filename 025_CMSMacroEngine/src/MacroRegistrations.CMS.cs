using CMS.CMSHelper;

namespace CMS.MacroEngine
{
    /// <summary>
    /// Registration of the CMS macro methods at the engine start.
    /// </summary>
    internal static partial class MacroRegistrations
    {
        /// <summary>
        /// The security, caching, collection and transformation methods of CMSMacroMethods.
        /// </summary>
        static partial void RegisterCMS()
        {
            CMSMacroMethods.RegisterMethods();
        }
    }
}
