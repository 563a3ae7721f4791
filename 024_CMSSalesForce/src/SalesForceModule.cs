using CMS;
using CMS.Base;
using CMS.Core;
using CMS.DataEngine;
using CMS.SalesForce;
using CMS.Scheduler;

[assembly: RegisterModule(typeof(SalesForceModule))]

namespace CMS.SalesForce
{
    /// <summary>
    /// Represents the CMS.SalesForce module class.
    /// </summary>
    internal class SalesForceModule : Module
    {
        /// <summary>
        /// Module name.
        /// </summary>
        private const string MODULE_NAME = "CMS.SalesForce";


        /// <summary>
        /// Contructor.
        /// </summary>
        public SalesForceModule()
            : base(new ModuleMetadata(MODULE_NAME), false)
        {
        }


        /// <summary>
        /// Initializes the <see cref="SalesForceModule"/>.
        /// </summary>
        protected override void OnInit()
        {
            // Handler registration runs here, when the module is initialized, rather than in the
            // constructor.
            SalesForceHandlers.Init();
        }
    }
}
