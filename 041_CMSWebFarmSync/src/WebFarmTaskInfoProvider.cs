using System;

using CMS.DataEngine;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// Reads and deletes the web farm tasks.
    /// </summary>
    public class WebFarmTaskInfoProvider : AbstractInfoProvider<WebFarmTaskInfo, WebFarmTaskInfoProvider>
    {
        /// <summary>
        /// Query for all web farm tasks.
        /// </summary>
        public static ObjectQuery<WebFarmTaskInfo> GetWebFarmTasks()
        {
            return ProviderObject.GetObjectQuery();
        }


        /// <summary>
        /// The task of the GUID, or null.
        /// </summary>
        public static WebFarmTaskInfo GetWebFarmTaskInfo(Guid taskGuid)
        {
            return ProviderObject.GetInfoByGuid(taskGuid, false);
        }


        /// <summary>
        /// Deletes the tasks matching the condition with their rows for the servers.
        /// </summary>
        public static void DeleteServerTasks(string where)
        {
            WebFarmServerTaskInfoProvider.DeleteWebFarmServerTasks("TaskID IN (SELECT TaskID FROM CMS_WebFarmTask WHERE " + where + ")");
            ProviderObject.DeleteData(where);
        }
    }
}
