using CMS.DataEngine;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// Reads and deletes the tasks waiting for the servers.
    /// </summary>
    public class WebFarmServerTaskInfoProvider : AbstractInfoProvider<WebFarmTaskListInfo, WebFarmServerTaskInfoProvider>
    {
        /// <summary>
        /// Query for the tasks waiting for the servers.
        /// </summary>
        public static ObjectQuery<WebFarmTaskListInfo> GetWebFarmServerTasks()
        {
            return ProviderObject.GetObjectQuery();
        }


        /// <summary>
        /// Deletes the server tasks matching the condition.
        /// </summary>
        public static void DeleteWebFarmServerTasks(string where)
        {
            ProviderObject.DeleteData(where);
        }
    }
}
