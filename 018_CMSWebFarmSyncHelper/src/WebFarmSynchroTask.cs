using System;

using CMS.Scheduler;
using CMS.WebFarmSync;

namespace CMS.WebFarmSyncHelper
{
    /// <summary>
    /// Web farm synchronization task, processes the tasks of this server.
    /// </summary>
    public class WebFarmSynchroTask : ITask
    {
        #region "ITask Members"

        /// <summary>
        /// Executes the registered task.
        /// </summary>
        /// <param name="task">The task to be executed.</param>
        public string Execute(TaskInfo task)
        {
            // The scheduler gets the exception message as the result instead of the exception
            // itself. An empty string means the tasks ran without error.
            try
            {
                WebSyncHelper.ProcessMyTasks();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return String.Empty;
        }
        #endregion
    }
}
