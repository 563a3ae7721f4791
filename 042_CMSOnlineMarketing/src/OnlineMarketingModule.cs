using CMS;
using CMS.Core;
using CMS.DataEngine;
using CMS.OnlineMarketing;

[assembly: RegisterModule(typeof(OnlineMarketingModule))]

namespace CMS.OnlineMarketing
{
    /// <summary>
    /// The "CMS.OnlineMarketing" module (contacts, activities, AB tests); the activity log processor
    /// of 017 works only while it is loaded.
    /// </summary>
    internal class OnlineMarketingModule : Module
    {
        public OnlineMarketingModule()
            : base(new ModuleMetadata("CMS.OnlineMarketing"))
        {
        }
    }
}
