/*
 * Scheduled task that, when online users are tracked and kept in the database, writes session data
 * to the database and, in a web farm whose scheduler runs outside requests, also queues a web farm
 * sync task.
 */
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.Scheduler;

namespace CMS.CMSHelper
{
    /// <summary>
    /// Updates session information in database.
    /// </summary>
    public class UpdateDatabaseSession : ITask
    {
        #region "Methods"
        
        /// <summary>
        /// Executing the scheduled task using the specified parameters.
        /// </summary>        
        /// <param name="task">Task to execute.</param>
        public string Execute(TaskInfo task)
        {
            try
            {
                if (SessionManager.OnlineUsersEnabled && SessionManager.StoreOnlineUsersInDatabase)
                {
                    SessionManager.UpdateDatabaseSession();

                    if (WebSyncHelperClass.WebFarmEnabled && !SchedulingHelper.RunSchedulerWithinRequest)
                    {
                        WebSyncHelperClass.CreateTask(WebFarmTaskTypeEnum.UPDATEDATABASESYNC, "updatedatabasession", string.Empty, null);
                    }
                }

                // Null means success; any exception from the steps above is caught and its message
                // is returned as the task result instead of being thrown.
                return null;
            }
            catch (System.Exception ex)
            {
                return ex.Message;
            }
        }
        
        #endregion
    }
}
