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


        /// <summary>
        /// Registers the commands the newsletters call (ModuleCommands.OnlineMarketing*).
        /// </summary>
        protected override void RegisterCommands()
        {
            base.RegisterCommands();
            RegisterCommand("GetContactForNewsletters", p => ConnectionHelper.ExecuteQuery("om.contact.selectall", new object[,] { { "@ID", (int)p[0], null } }, "ContactID = @ID", null, 0, (string)p[1]));
            RegisterCommand("GetContactGroupMemberIDs", p => ConnectionHelper.ExecuteQuery("om.contactgroupmember.selectmemberids", new object[,] { { "@ContactGroupID", (int)p[0], null }, { "@LastMemberID", (int)p[2], null }, { "@MonitoringEnabled", (bool)p[3] ? 1 : 0, null }, { "@BounceLimit", (int)p[4], null } }, null, null, (int)p[1], null));
            RegisterCommand("SetContactBounces", p => ConnectionHelper.ExecuteQuery("om.contact.setbounces", new object[,] { { "@ID", (int)p[0], null }, { "@Bounces", (int)p[1], null } }));
        }
    }
}
