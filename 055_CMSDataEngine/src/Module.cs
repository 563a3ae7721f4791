using CMS.Core;
using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// Module of the application, registered by [assembly: RegisterModule].
    /// </summary>
    public class Module : ModuleEntry
    {
        /// <summary>
        /// Creates the module from its metadata.
        /// </summary>
        /// <param name="metadata">Module metadata</param>
        /// <param name="isInstallable">Indicates whether the module can be installed</param>
        public Module(ModuleMetadata metadata, bool isInstallable = true)
            : base(metadata, isInstallable)
        {
        }
    }
}
