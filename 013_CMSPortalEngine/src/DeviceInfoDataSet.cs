using System.Data;

namespace CMS.PortalEngine
{
    /// <summary>
    /// Known devices by user agent: a table with the columns UserAgents (a List&lt;string&gt; of
    /// user agents) and DeviceDisplayName, which CurrentDeviceInfo reads to name the device when
    /// the detection gives no premium data. None is shipped, so it is empty until set.
    /// </summary>
    public static class DeviceInfoDataSet
    {
        /// <summary>
        /// The known devices (null when none).
        /// </summary>
        public static DataSet Data { get; set; }
    }
}
