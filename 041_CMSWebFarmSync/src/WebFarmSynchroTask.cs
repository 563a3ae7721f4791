using System;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// Class representing a global administration worker task for synchronizing and updating web farm servers.
    /// </summary>
    public class WebFarmSynchroTask : IWorkerTask
    {
        /// <summary>
        /// Executes the task's custom logic.
        /// </summary>
        public string Execute()
        {
            try
            {
                if (WebSyncHelper.WebFarmEnabled)
                {
                    WebSyncHelper.ProcessMyTasks();
                }
            }
            catch (Exception ex)
            {
                // Failures come back as the message and are not thrown. An empty result means
                // success, or that the web farm is disabled.
                return ex.Message;
            }
            
            return String.Empty;
        }
    }
}
