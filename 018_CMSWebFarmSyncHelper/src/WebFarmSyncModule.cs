using System;

using CMS.SettingsProvider;
using CMS.WebFarmSync;

namespace CMS.WebFarmSyncHelper
{
    // Class which is derived from ModuleEntry
    public class WebFarmSyncModule : ModuleEntry
    {
        #region "Module methods"

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">Module settings info</param>
        public WebFarmSyncModule(ModuleInfo info)
            : base(info)
        {
        }


        /// <summary>
        /// Registers object types.
        /// </summary>
        protected override void RegisterObjectTypes()
        {
            // The base registrations run first and this module's object types are added after
            // them.
            base.RegisterObjectTypes();
            // The strings are the object type names the types are registered under.
            RegisterObjectType<WebFarmServerInfo>("cms.webfarmserver");
            RegisterObjectType<WebFarmTaskListInfo>("cms.webfarmtasklist");
            RegisterObjectType<WebFarmAnonymousTaskListInfo>("cms.webfarmanonymoustasklist");
        }


        /// <summary>
        /// Clears module info provider cachable objects.
        /// </summary>
        /// <param name="logTasks">Log tasks during clear</param>
        public override void ClearHashtables(bool logTasks)
        {
            base.ClearHashtables(logTasks);
            // The base caches are cleared first, then this module's cached web farm server
            // objects.
            WebFarmServerInfoProvider.Clear(logTasks);
        }


        /// <summary>
        /// Registers commands which can be invoked through API.
        /// </summary>
        protected override void RegisterCommands()
        {
            // The base commands are kept, and these names are added to what can be invoked through
            // the API.
            base.RegisterCommands();
            // Every command receives an object array and reads its arguments by position. An empty
            // array throws IndexOutOfRangeException and a wrong type throws InvalidCastException.
            RegisterCommand("ClearHashtables", new Func<object[], object>(ClearHashtables));
            RegisterCommand("NotifyServer", new Func<object[], object>(NotifyServer));
            RegisterCommand("NotifyServerPath", new Func<object[], object>(NotifyServerPath));
            RegisterCommand("SynchronizeWebFarm", new Func<object[], object>(SynchronizeWebFarm));
        }


        #region "Module commands"

        /// <summary>
        /// Method clears the cached web farm server objects.
        /// </summary>
        /// <param name="parameters">Parameters for the command execution (logTasks)</param>
        private static object ClearHashtables(object[] parameters)
        {
            // Obtain the parameters
            bool logTasks = (bool)parameters[0];

            WebFarmServerInfoProvider.Clear(logTasks);
            return null;
        }


        /// <summary>
        /// Method notifies the server identified by ID (update data).
        /// </summary>
        /// <param name="parameters">Parameters for the command execution (serverId)</param>
        private static object NotifyServer(object[] parameters)
        {
            // Unboxing needs a boxed int here. A long or a string throws instead of being
            // converted.
            int serverId = (int)parameters[0];
            WebSyncHelper.NotifyServer(serverId);

            return null;
        }


        /// <summary>
        /// Method notifies the server designated by the path (update data).
        /// </summary>
        /// <param name="parameters">Parameters for the command execution (serverPath)</param>
        private static object NotifyServerPath(object[] parameters)
        {
            // A null path passes the cast unchanged and is handed on as is.
            string serverPath = (string)parameters[0];
            WebSyncHelper.NotifyServer(serverPath);
            
            return null;
        }


        /// <summary>
        /// Method notifies all servers for web farm synchronization and clears also all generated change tasks.
        /// </summary>
        /// <param name="parameters">Parameters for the command execution (clearTasks)</param>
        private static object SynchronizeWebFarm(object[] parameters)
        {
            // Obtain the parameters
            bool clearTasks = (bool)parameters[0];

            // When clearTasks is true, the generated change tasks are also cleared while all
            // servers are notified.
            WebSyncHelper.SynchronizeWebFarm(clearTasks);
            
            return null;
        }

        #endregion

        #endregion
    }
}
