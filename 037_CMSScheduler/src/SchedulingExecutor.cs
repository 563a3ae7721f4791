using System;
using System.Data;
using System.Threading;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.SiteProvider;

namespace CMS.Scheduler
{
    /// <summary>
    /// Runs the scheduled tasks.
    /// </summary>
    public static class SchedulingExecutor
    {
        private static readonly object mLock = new object();


        /// <summary>
        /// Tasks running now (health monitoring counter).
        /// </summary>
        public static CMSPerformanceCounter RunningTasks { get; } = new CMSPerformanceCounter();


        /// <summary>
        /// Runs the enabled tasks of the site and the global ones whose next run time has come, in the order
        /// of those times. Skipped while another request is running them.
        /// </summary>
        /// <param name="siteId">Site ID, 0 for the global tasks only</param>
        public static void ExecuteScheduledTasks(int siteId)
        {
            if (!Monitor.TryEnter(mLock))
            {
                return;
            }
            try
            {
                DataSet ds = ConnectionHelper.GetConnection().ExecuteQuery(TaskInfo.OBJECT_TYPE + ".selectall", new object[,] { { "@Now", DateTime.Now, null }, { "@SiteID", siteId, null } },
                    "TaskEnabled = 1 AND TaskNextRunTime <= @Now AND (TaskSiteID IS NULL OR TaskSiteID = @SiteID)", "TaskNextRunTime", 0, null);
                if (DataHelper.DataSourceIsEmpty(ds))
                {
                    return;
                }
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    ExecuteTask(new TaskInfo(dr));
                }
            }
            finally
            {
                Monitor.Exit(mLock);
            }
        }


        /// <summary>
        /// Runs the task through the ITask class it names, stores the result (empty on success) and the next
        /// run time, and deletes the task after its last run when it asks so.
        /// </summary>
        public static void ExecuteTask(TaskInfo task)
        {
            DateTime start = DateTime.Now;
            string result;
            RunningTasks.Increment(1);
            try
            {
                var worker = ClassHelper.GetClass(task.TaskAssemblyName, task.TaskClass) as ITask;
                result = (worker == null) ? "Class '" + task.TaskClass + "' of assembly '" + task.TaskAssemblyName + "' not found or not a scheduled task." : worker.Execute(task);
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            finally
            {
                RunningTasks.Increment(-1);
            }

            task.TaskLastResult = result ?? "";
            task.TaskNextRunTime = SchedulingHelper.GetNextTime(task.TaskInterval, start, start);
            if ((task.TaskNextRunTime == DateTimeHelper.ZERO_TIME) && task.TaskDeleteAfterLastRun)
            {
                TaskInfoProvider.DeleteTaskInfo(task.TaskID);
            }
            else
            {
                TaskInfoProvider.SetTaskInfo(task);
            }
        }
    }


    /// <summary>
    /// Starts the scheduler at the end of the site's requests.
    /// </summary>
    public static class SchedulingTimer
    {
        private static DateTime mLastRun = DateTime.MinValue;


        /// <summary>
        /// When true, the next request's end runs the scheduler without waiting for the minute since the last run.
        /// </summary>
        public static bool RunSchedulerImmediately { get; set; }


        /// <summary>
        /// End of a request (subscribed at the start when the scheduler runs within requests): runs the due tasks
        /// of the request's site, at most once a minute unless asked to run immediately.
        /// </summary>
        public static void EndRequest(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            if (!RunSchedulerImmediately && (now - mLastRun < TimeSpan.FromMinutes(1)))
            {
                return;
            }
            RunSchedulerImmediately = false;
            mLastRun = now;
            SchedulingExecutor.ExecuteScheduledTasks(SiteInfoProvider.GetSiteID(SiteContext.CurrentSiteName));
        }
    }
}
