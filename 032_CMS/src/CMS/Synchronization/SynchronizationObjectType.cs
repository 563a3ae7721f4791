using System;

namespace CMS.Synchronization
{
    /// <summary>
    /// Object type constants for synchronization.
    /// </summary>
    public static class SynchronizationObjectType
    {
        /// <summary>
        /// Staging server.
        /// </summary>
        public const string STAGINGSERVER = "staging.server";


        /// <summary>
        /// Staging task.
        /// </summary>
        public const string STAGINGTASK = "staging.task";


        /// <summary>
        /// Staging synchronization.
        /// </summary>
        public const string STAGINGSYNCHRONIZATION = "staging.synchronization";


        /// <summary>
        /// Synchronzation log.
        /// </summary>
        public const string SYNCHRONIZATIONLOG = "staging.synclog";


        /// <summary>
        /// Synchronization log list.
        /// </summary>
        public const string SYNCHRONIZATIONLOGLIST = "staging.syncloglist";


        /// <summary>
        /// Export task.
        /// </summary>
        public const string EXPORTTASK = "export.task";


        /// <summary>
        /// Version history.
        /// </summary>
        public const string OBJECTVERSIONHISTORY = "cms.objectversionhistory";


        /// <summary>
        /// Version history list.
        /// </summary>
        public const string OBJECTVERSIONHISTORYLIST = "cms.objectversionhistorylist";

        
        /// <summary>
        /// Integration connector.
        /// </summary>
        public const string INTEGRATIONCONNECTOR = "integration.connector";


        /// <summary>
        /// Integration task.
        /// </summary>
        public const string INTEGRATIONTASK = "integration.task";


        /// <summary>
        /// Integration synchronization.
        /// </summary>
        public const string INTEGRATIONSYNCHRONIZATION = "integration.synchronization";


        /// <summary>
        /// Integration synchronzation log.
        /// </summary>
        public const string INTEGRATIONSYNCHRONIZATIONLOG = "integration.synclog";


        /// <summary>
        /// Integration task list.
        /// </summary>
        public const string INTEGRATIONTASKLIST = "integration.tasklist";


        /// <summary>
        /// Integration synchronization log list.
        /// </summary>
        public const string INTEGRATIONSYNCHRONIZATIONLOGLIST = "integration.syncloglist";


        /// <summary>
        /// ObjectSettings.
        /// </summary>
        public const string OBJECTSETTINGS = "cms.objectsettings";
    }
}
