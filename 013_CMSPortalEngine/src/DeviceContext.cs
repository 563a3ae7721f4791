using System.Web;

namespace CMS.PortalEngine
{
    /// <summary>
    /// The device profile of the request: the one named by the cookie CMSDeviceProfile.
    /// </summary>
    public static class DeviceContext
    {
        /// <summary>
        /// Code name of the device profile of the request (empty: none).
        /// </summary>
        public static string CurrentDeviceProfileName => HttpContext.Current?.Request.Cookies["CMSDeviceProfile"]?.Value ?? "";

        /// <summary>
        /// The device profile of the request, or null.
        /// </summary>
        public static DeviceProfileInfo CurrentDeviceProfile => (CurrentDeviceProfileName == "") ? null : DeviceProfileInfoProvider.GetDeviceProfileInfo(CurrentDeviceProfileName);
    }
}
