using CMS.GlobalHelper;

namespace CMS.Scheduler
{
    /// <summary>
    /// Settings of the scheduler.
    /// </summary>
    public static class SchedulingHelper
    {
        /// <summary>
        /// True if the scheduled tasks run at the end of the site's requests (app setting
        /// CMSRunSchedulerWithinRequest, default true); false when a separate service runs them.
        /// </summary>
        public static bool RunSchedulerWithinRequest
        {
            get
            {
                return ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSRunSchedulerWithinRequest"], true);
            }
        }
    }


    /// <summary>
    /// Runs the scheduled tasks.
    /// </summary>
    public static class SchedulingExecutor
    {
        /// <summary>
        /// Tasks running now (health monitoring counter).
        /// </summary>
        public static CMSPerformanceCounter RunningTasks { get; } = new CMSPerformanceCounter();
    }
}
