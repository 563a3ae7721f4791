using CMS.GlobalHelper;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// Web farm values of the current request.
    /// </summary>
    public static class WebFarmContext
    {
        /// <summary>
        /// True when the request made tasks for the other servers, which NotifyServers then notifies.
        /// </summary>
        public static bool ServersRequireUpdate
        {
            get
            {
                return ValidationHelper.GetBoolean(RequestStockHelper.GetItem("WebFarmServersRequireUpdate"), false);
            }
            set
            {
                RequestStockHelper.Add("WebFarmServersRequireUpdate", value);
            }
        }
    }
}
