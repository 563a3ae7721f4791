namespace CMS.Activities
{
    /// <summary>
    /// Filter that can stop activities of the current request from being logged.
    /// </summary>
    public interface IActivityLogFilter
    {
        /// <summary>
        /// True when the activity must not be logged.
        /// </summary>
        bool IsDenied();
    }
}
