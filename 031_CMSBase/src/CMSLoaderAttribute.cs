using System;
using System.Linq;

using CMS.Core;

namespace CMS.Base
{
    /// <summary>
    /// Base class representing custom code loader attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    [Obsolete("Use RegisterModule attribute for custom code module.")]
    public class CMSLoaderAttribute : Attribute
    {
        /// <summary>
        /// Gets names of required assemblies - compatibility.
        /// </summary>
        [Obsolete("Use RegisterModule attribute for custom code module.")]
        public string[] RequiredModules
        {
            get;
            protected set;
        }


        /// <summary>
        /// Check if required modules are loaded - compatibility.
        /// </summary>
        [Obsolete("Use RegisterModule attribute for custom code module.")]
        public virtual bool CheckModules()
        {
            // Null means no requirements, so the attribute always passes the check.
            if (RequiredModules == null)
            {
                return true;
            }

            // True only when every listed module is loaded; an empty array also gives true.
            return !RequiredModules.Any(assembly => !ModuleEntryManager.IsModuleLoaded(assembly));
        }


        /// <summary>
        /// Pre module loader initialization - compatibility.
        /// </summary>
        [Obsolete("Use RegisterModule attribute for custom code module.")]
        public virtual void PreInit()
        {
        }


        /// <summary>
        /// Module loader initialization - compatibility.
        /// </summary>
        [Obsolete("Use RegisterModule attribute for custom code module.")]
        public virtual void Init()
        {
        }
    }
}
