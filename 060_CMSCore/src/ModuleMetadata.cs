namespace CMS.Core
{
    /// <summary>
    /// Module metadata: the module name and the root of its files.
    /// </summary>
    public class ModuleMetadata
    {
        /// <summary>
        /// Module name.
        /// </summary>
        public string Name
        {
            get;
            private set;
        }


        /// <summary>
        /// Virtual root path of the module files.
        /// </summary>
        public string RootPath
        {
            get;
            set;
        }


        /// <summary>
        /// Creates the metadata of the given module.
        /// </summary>
        /// <param name="name">Module name</param>
        public ModuleMetadata(string name)
        {
            Name = name;
        }
    }
}
