namespace CMS.WebFarmSync
{
    /// <summary>
    /// Represents a system task with its text representation used by tasks.
    /// </summary>
    public class SystemTaskType
    {
        /// <summary>
        /// Restarts application.
        /// </summary>
        public const string RestartApplication = "RESTARTAPPLICATION";

        /// <summary>
        /// Clears web farm context.
        /// </summary>
        public const string ClearWebFarmContext = "CLEARWEBFARMCONTEXT";
    }
}
