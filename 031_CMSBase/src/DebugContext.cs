namespace CMS.Base
{
    /// <summary>
    /// Debug context of the current request.
    /// </summary>
    public static class DebugContext
    {
        private static readonly RequestStockValue<RequestSettings> mCurrentRequestSettings = new RequestStockValue<RequestSettings>("CurrentRequestSettings", () => new RequestSettings());


        /// <summary>
        /// Debug settings of the current request.
        /// </summary>
        public static RequestSettings CurrentRequestSettings
        {
            get
            {
                return mCurrentRequestSettings.Value;
            }
        }
    }
}
