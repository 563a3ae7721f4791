using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// State of the database.
    /// </summary>
    public static class DatabaseHelper
    {
        /// <summary>
        /// True when the database can be used (SqlHelperClass.IsDatabaseAvailable).
        /// </summary>
        public static bool IsDatabaseAvailable
        {
            get
            {
                return SqlHelperClass.IsDatabaseAvailable;
            }
        }
    }
}
