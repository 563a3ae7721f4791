using System;
using System.Collections.Generic;
using System.Linq;

using CMS.Core;
using CMS.SettingsProvider;

namespace CMS.Base
{
    /// <summary>
    /// Base class representing module loader for custom code module - attribute interface.
    /// </summary>
    [Obsolete("Use RegisterModule attribute for custom code module.")]
    public class CMSModuleLoaderBase : ModuleEntry
    {
        #region "Variables"

        /// <summary>
        /// Filled once on first read of Attributes and kept for the life of the loader, so later
        /// attribute changes are not seen.
        /// </summary>
        private List<CMSLoaderAttribute> mAttributes;

        #endregion


        #region "Properties"

        /// <summary>
        /// Gets list of attributes on current module.
        /// </summary>
        protected List<CMSLoaderAttribute> Attributes
        {
            get
            {
                if (mAttributes == null)
                {
                    var attrs = new List<CMSLoaderAttribute>();
                    var loaderType = GetType();
                    // Inherited attributes are included, so loaders derived from a loader class
                    // also run the base class attributes.
                    var loaderAttrs = loaderType.GetCustomAttributes(typeof(CMSLoaderAttribute), true);
                    if (loaderAttrs.Length > 0)
                    {
                        attrs.AddRange(loaderAttrs.Cast<CMSLoaderAttribute>());
                    }

                    // Assigned even when empty, so a loader with no attributes does not repeat the
                    // reflection lookup on every access.
                    mAttributes = attrs;
                }
                return mAttributes;
            }
        }

        #endregion


        #region "Constructor"

        /// <summary>
        /// Contructor.
        /// </summary>
        /// <param name="moduleName">Module name</param>
        public CMSModuleLoaderBase(string moduleName)
            : base(new ModuleMetadata(moduleName), false)
        {
            // All attributes are enumerated directly by CMSModuleLoaderBase object
            IsDiscoverable = false;
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Pre init of the module and all its dependencies.
        /// </summary>
        protected override void OnPreInit()
        {
            // Base pre-init runs first, then each attribute in the order reflection returns them.
            base.OnPreInit();

            foreach (var attribute in Attributes)
            {
                attribute.PreInit();
            }
        }


        /// <summary>
        /// Init of the module and all its dependencies.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            foreach (var attribute in Attributes)
            {
                // An attribute whose required modules are not all loaded is skipped silently
                // rather than failing the whole module.
                if (attribute.CheckModules())
                {
                    attribute.Init();
                }
            }
        }

        #endregion
    }
}
