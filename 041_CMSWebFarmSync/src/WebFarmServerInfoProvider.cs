using CMS.Base;
using CMS.DataEngine;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// Reads and writes the web farm servers.
    /// </summary>
    public class WebFarmServerInfoProvider : AbstractInfoProvider<WebFarmServerInfo, WebFarmServerInfoProvider>
    {
        /// <summary>
        /// Query for all web farm servers.
        /// </summary>
        public static ObjectQuery<WebFarmServerInfo> GetWebFarmServers()
        {
            return ProviderObject.GetObjectQuery();
        }


        /// <summary>
        /// The enabled servers.
        /// </summary>
        public static InfoDataSet<WebFarmServerInfo> GetAllEnabledServers()
        {
            return GetWebFarmServers().WhereEquals("ServerEnabled", true).TypedResult;
        }


        /// <summary>
        /// The server of the ID, or null.
        /// </summary>
        public static WebFarmServerInfo GetWebFarmServerInfo(int serverId)
        {
            return ProviderObject.GetInfoById(serverId, false);
        }


        /// <summary>
        /// The server of the code name, or null.
        /// </summary>
        public static WebFarmServerInfo GetWebFarmServerInfo(string serverName)
        {
            return ProviderObject.GetInfoByCodeName(serverName, false);
        }


        /// <summary>
        /// Inserts or updates the server.
        /// </summary>
        public static void SetWebFarmServerInfo(WebFarmServerInfo infoObj)
        {
            ProviderObject.SetInfo(infoObj);
        }


        /// <summary>
        /// Deletes the server.
        /// </summary>
        public static void DeleteWebFarmServerInfo(WebFarmServerInfo infoObj)
        {
            ProviderObject.DeleteInfo(infoObj);
        }


        /// <summary>
        /// Name for a server generated on this machine: the machine name and the application path.
        /// </summary>
        public static string GetAutomaticServerName()
        {
            return (SystemContext.MachineName + SystemContext.ApplicationPath).TrimEnd('/').Replace('/', '_');
        }


        /// <summary>
        /// Clears the cached servers.
        /// </summary>
        public static void Clear(bool logTasks)
        {
            ProviderObject.ClearHashtables(logTasks);
        }
    }
}
