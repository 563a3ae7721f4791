using CMS;
using CMS.Core;
using CMS.DataEngine;
using CMS.MacroEngine;

[assembly: RegisterModule(typeof(MacroEngineModule))]

namespace CMS.MacroEngine
{
    /// <summary>
    /// The "cms.macroengine" module: registers the macro methods at the application start.
    /// </summary>
    internal class MacroEngineModule : Module
    {
        public MacroEngineModule()
            : base(new ModuleMetadata("cms.macroengine"), false)
        {
        }


        protected override void OnInit()
        {
            base.OnInit();
            MacroMethods.EnsureRegistered();
        }
    }
}
