namespace CMS.SettingsProvider
{
    /// <summary>
    /// Module registration: the module name and its loaded module object.
    /// </summary>
    public class ModuleInfo
    {
        /// <summary>
        /// Module name, such as "CMS.EventLog".
        /// </summary>
        public string Name
        {
            get;
            set;
        }


        /// <summary>
        /// Loaded module object, null for a module known only by its metadata.
        /// </summary>
        public ModuleEntry Module
        {
            get;
            set;
        }


        /// <summary>
        /// Creates the module info.
        /// </summary>
        /// <param name="name">Module name</param>
        public ModuleInfo(string name)
        {
            Name = name;
        }
    }
}
