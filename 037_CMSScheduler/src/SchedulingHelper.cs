using System;
using System.Globalization;

using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.Scheduler
{
    /// <summary>
    /// Settings of the scheduler and the run intervals of the tasks.
    /// </summary>
    public static class SchedulingHelper
    {
        private const string DATE_FORMAT = "yyyy-MM-dd'T'HH:mm:ss";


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


        /// <summary>
        /// The interval as the text a task keeps: "period;start time;every" (such as "hour;2024-01-01T03:00:00;1").
        /// </summary>
        public static string EncodeInterval(TaskInterval interval)
        {
            return interval.Period + ";" + interval.StartTime.ToString(DATE_FORMAT, CultureInfo.InvariantCulture) + ";" + interval.Every;
        }


        /// <summary>
        /// The interval of the text EncodeInterval made.
        /// </summary>
        public static TaskInterval DecodeInterval(string interval)
        {
            string[] parts = (interval ?? "").Split(';');
            return new TaskInterval
            {
                Period = parts[0].ToLowerInvariant(),
                StartTime = (parts.Length > 1) ? DateTime.ParseExact(parts[1], DATE_FORMAT, CultureInfo.InvariantCulture) : DateTimeHelper.ZERO_TIME,
                Every = (parts.Length > 2) ? ValidationHelper.GetInteger(parts[2], 1) : 1
            };
        }


        /// <summary>
        /// Time of the next run: the interval's start time while it lies ahead, else the first of the times
        /// start + n * every periods after now. A task run "once" runs at its start time if it has not run
        /// yet, and then no more (ZERO_TIME).
        /// </summary>
        /// <param name="interval">Encoded interval</param>
        /// <param name="lastStart">Start of the task's last run, DateTime.MinValue if it has not run yet</param>
        /// <param name="now">The time to count from, DateTime.MinValue for the current time</param>
        public static DateTime GetNextTime(string interval, DateTime lastStart, DateTime now)
        {
            TaskInterval ti = DecodeInterval(interval);
            if (now == DateTime.MinValue)
            {
                now = DateTime.Now;
            }

            TimeSpan period;
            switch (ti.Period)
            {
                case "once":
                    return (lastStart == DateTime.MinValue) ? ti.StartTime : DateTimeHelper.ZERO_TIME;
                case "second":
                    period = TimeSpan.FromSeconds(ti.Every);
                    break;
                case "minute":
                    period = TimeSpan.FromMinutes(ti.Every);
                    break;
                case "hour":
                    period = TimeSpan.FromHours(ti.Every);
                    break;
                case "day":
                    period = TimeSpan.FromDays(ti.Every);
                    break;
                case "week":
                    period = TimeSpan.FromDays(7 * ti.Every);
                    break;
                default:
                    return DateTimeHelper.ZERO_TIME;
            }

            if ((ti.StartTime > now) || (period <= TimeSpan.Zero))
            {
                return ti.StartTime;
            }
            return ti.StartTime.AddTicks(((now - ti.StartTime).Ticks / period.Ticks + 1) * period.Ticks);
        }
    }


    /// <summary>
    /// When a task runs: once at its start time, or every so many periods from it.
    /// </summary>
    [Serializable]
    public class TaskInterval
    {
        /// <summary>
        /// "once", "second", "minute", "hour", "day" or "week".
        /// </summary>
        public string Period { get; set; }


        /// <summary>
        /// Time of the first run.
        /// </summary>
        public DateTime StartTime { get; set; }


        /// <summary>
        /// Number of periods between two runs.
        /// </summary>
        public int Every { get; set; } = 1;
    }
}
