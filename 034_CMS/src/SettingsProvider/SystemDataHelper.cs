namespace CMS.SettingsProvider
{
    /// <summary>
    /// Data helpers of the system.
    /// </summary>
    public static class SystemDataHelper
    {
        /// <summary>
        /// Size in bytes as text with its unit (DataHelper.GetSizeString).
        /// </summary>
        public static string GetSizeString(long size)
        {
            return CMS.GlobalHelper.DataHelper.GetSizeString(size);
        }
    }
}
