using CMS.PortalControls;

namespace CMS.MacroEngine
{
    /// <summary>
    /// The engine start: registers the macro methods, once (MacroMethods.EnsureRegistered).
    /// The parts that bring their own methods implement the partial methods in their own files:
    /// RegisterCMS (CMSMacroMethods) and RegisterCollections (the object collection methods).
    /// </summary>
    internal static partial class MacroRegistrations
    {
        /// <summary>
        /// Registers the engine's own methods, then those of the parts.
        /// </summary>
        internal static void Register()
        {
            MacroMethodContainer.RegisterContainer(typeof(MacroBuiltInMethods), null);
            RegisterCMS();
            RegisterCollections();
            MacroMethodContainer.RegisterContainer(typeof(PathMacroMethods), null);
        }


        static partial void RegisterCollections();

        static partial void RegisterCMS();
    }
}
