using System;

using CMS;
using CMS.Core;
using CMS.DataEngine;
using CMS.EventLog;

[assembly: RegisterModule(typeof(EventLogModule))]

namespace CMS.EventLog
{
    /// <summary>
    /// The "CMS.EventLog" module: its command LogFullEvent logs an event for callers that reach the event log through the module loader.
    /// </summary>
    internal class EventLogModule : Module
    {
        /// <summary>
        /// Module name.
        /// </summary>
        internal const string MODULE_NAME = "CMS.EventLog";


        public EventLogModule()
            : base(new ModuleMetadata(MODULE_NAME), false)
        {
        }


        /// <summary>
        /// Registers LogFullEvent: event type, time, source, code, user ID, user name, node ID, document name,
        /// IP address, description, site ID, URL, machine name, user agent, URL referrer.
        /// </summary>
        protected override void RegisterCommands()
        {
            RegisterCommand("LogFullEvent", p =>
            {
                var info = EventLogProvider.NewEvent(Convert.ToString(p[0]), Convert.ToDateTime(p[1]), Convert.ToString(p[2]), Convert.ToString(p[3]), Convert.ToInt32(p[4]), Convert.ToString(p[5]),
                    Convert.ToInt32(p[6]), Convert.ToString(p[7]), Convert.ToString(p[8]), Convert.ToString(p[9]), Convert.ToInt32(p[10]), Convert.ToString(p[11]));
                info.EventMachineName = Convert.ToString(p[12]);
                info.EventUserAgent = Convert.ToString(p[13]);
                info.EventUrlReferrer = Convert.ToString(p[14]);
                EventLogProvider.LogEvent(info, false, false);
                return null;
            });
        }
    }
}
