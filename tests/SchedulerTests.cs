/*
 * Tests the scheduler inside site hosts. The theory puts two files in the persistent output cache
 * folder and backdates one by two hours. It also sets the cache lifetime and adds an enabled,
 * already due task whose class cannot be loaded. One request then lets all due tasks run, after
 * which it checks the remaining files and each task's next run and last result. The other test
 * checks next-run times for hourly, five-minute and once intervals, and that a once task run by
 * the executor is deleted or kept with no next run time, as TaskDeleteAfterLastRun decides.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Scheduler;
using CMS.SettingsProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The scheduler (037) runs the due tasks at a request's end: the file-system cache cleaner, the
    /// database session update and a task whose class is missing; the run intervals of the tasks.
    /// </summary>
    public class SchedulerTests
    {
        [Serializable]
        private class CleanerCase
        {
            /// <summary>
            /// Cache lifetime in minutes, as settings text. 60 lets the two-hour-old file be
            /// deleted, while -1 keeps both files.
            /// </summary>
            public string Minutes;

            public void Prepare()
            {
                SettingsKeyProvider.SetValue(new SettingsKeyInfo { KeyName = "CMSFileSystemOutputCacheMinutes", KeyValue = Minutes });
                System.IO.File.SetLastWriteTime(HttpRuntime.AppDomainAppPath + "App_Data/Persistent/Default/old.html", DateTime.Now.AddHours(-2));
                // A TaskNextRunTime one minute in the past makes the task due on the next request.
                TaskInfoProvider.SetTaskInfo(new TaskInfo { TaskName = "Missing", TaskEnabled = true, TaskAssemblyName = "CMS.Nothing", TaskClass = "CMS.Nothing.Task", TaskNextRunTime = DateTime.Now.AddMinutes(-1), TaskInterval = "day;2024-01-01T00:00:00;1" });
            }
        }


        private static string Tasks()
        {
            var rows = TaskInfoProvider.GetTasks(null, "TaskID", 0, null).Tables[0].Rows.Cast<DataRow>().Select(r => new TaskInfo(r));
            // Each task as its name, whether its next run lies in the future, and its last result.
            // An empty result leaves two spaces before the bar.
            return string.Join(" | ", rows.Select(t => t.TaskName + " " + (t.TaskNextRunTime > DateTime.Now) + " " + t.TaskLastResult));
        }


        [Theory]
        [InlineData("60", "new.html")]
        [InlineData("-1", "new.html,old.html")]
        public void DueTasksRunAtTheEndOfARequest(string minutes, string filesLeft)
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "App_Data/Persistent/Default/old.html", "old" }, { "App_Data/Persistent/Default/new.html", "new" } });
            host.Run(new CleanerCase { Minutes = minutes }.Prepare);

            host.Request("GET", "/");

            string files = host.Eval(() => string.Join(",", System.IO.Directory.GetFiles(HttpRuntime.AppDomainAppPath + "App_Data/Persistent/Default").Select(System.IO.Path.GetFileName).OrderBy(f => f)));
            Assert.Equal(filesLeft, files);
            Assert.Equal("DeleteFileSystemCache True  | UpdateDatabaseSession True  | ProcessActivityLog True  | Reminder True  | Missing True Class 'CMS.Nothing.Task' of assembly 'CMS.Nothing' not found or not a scheduled task.", host.Eval(Tasks));
        }


        [Fact]
        public void IntervalsGiveTheNextRunAndOnceTasksEndAfterTheirRun()
        {
            var now = new DateTime(2024, 5, 1, 10, 30, 20);
            string hourly = SchedulingHelper.EncodeInterval(new TaskInterval { Period = "hour", StartTime = new DateTime(2024, 1, 1, 3, 15, 0) });
            string later = SchedulingHelper.EncodeInterval(new TaskInterval { Period = "minute", StartTime = now.AddDays(1), Every = 5 });
            string once = SchedulingHelper.EncodeInterval(new TaskInterval { Period = "once", StartTime = now });

            // Hourly from minute 15: after 10:30:20 the next run falls at 11:15:00.
            Assert.Equal(new DateTime(2024, 5, 1, 11, 15, 0), SchedulingHelper.GetNextTime(hourly, now, now));
            // The start lies one day after now, so the first run is the start itself rather than
            // now plus 5 minutes.
            Assert.Equal(now.AddDays(1), SchedulingHelper.GetNextTime(later, now, now));
            Assert.Equal(now, SchedulingHelper.GetNextTime(once, DateTime.MinValue, DateTime.MinValue));
            // Once the task has run, a once interval has no next time and gives ZERO_TIME.
            Assert.Equal(DateTimeHelper.ZERO_TIME, SchedulingHelper.GetNextTime(once, now, now));

            string result = SiteHost.Create().Eval(() =>
            {
                foreach (bool delete in new[] { true, false })
                {
                    var task = new TaskInfo { TaskName = "Once" + delete, TaskEnabled = true, TaskAssemblyName = "CMS.CMSHelper", TaskClass = "CMS.CMSHelper.UpdateDatabaseSession", TaskDeleteAfterLastRun = delete, TaskInterval = "once;2024-01-01T00:00:00;1" };
                    task.TaskNextRunTime = SchedulingHelper.GetNextTime(task.TaskInterval, DateTime.MinValue, DateTime.MinValue);
                    TaskInfoProvider.SetTaskInfo(task);
                }
                // Both once tasks are due. After they run, OnceTrue is deleted and OnceFalse stays
                // with a null next run time.
                SchedulingExecutor.ExecuteScheduledTasks(0);
                return string.Join(",", TaskInfoProvider.GetTasks("TaskName LIKE 'Once%'", null, 0, null).Tables[0].Rows.Cast<DataRow>().Select(r => r["TaskName"] + " " + (r["TaskNextRunTime"] is DBNull)));
            });
            Assert.Equal("OnceFalse True", result);
        }
    }
}
