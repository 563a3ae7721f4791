using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.Scheduler
{
    /// <summary>
    /// A scheduled task (table CMS_ScheduledTask, class cms.scheduledtask).
    /// </summary>
    [Serializable]
    public class TaskInfo : AbstractInfo<TaskInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.scheduledtask";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(TaskInfoProvider), OBJECT_TYPE, "cms.scheduledtask", "TaskID", null, null, "TaskName", "TaskName", null, "TaskSiteID", null, null);


        /// <summary>
        /// Creates an empty task.
        /// </summary>
        public TaskInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the task from a row of CMS_ScheduledTask.
        /// </summary>
        public TaskInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        public virtual int TaskID
        {
            get { return GetIntegerValue("TaskID", 0); }
            set { SetValue("TaskID", value); }
        }


        public virtual string TaskName
        {
            get { return GetStringValue("TaskName", ""); }
            set { SetValue("TaskName", value); }
        }


        /// <summary>
        /// Name shown to the users.
        /// </summary>
        public virtual string TaskDisplayName
        {
            get { return GetStringValue("TaskDisplayName", ""); }
            set { SetValue("TaskDisplayName", value); }
        }


        /// <summary>
        /// Data the task's class reads (such as the GUID of the object it works on).
        /// </summary>
        public virtual string TaskData
        {
            get { return GetStringValue("TaskData", ""); }
            set { SetValue("TaskData", value); }
        }


        /// <summary>
        /// The run interval, encoded by SchedulingHelper.EncodeInterval.
        /// </summary>
        public virtual string TaskInterval
        {
            get { return GetStringValue("TaskInterval", ""); }
            set { SetValue("TaskInterval", value); }
        }


        /// <summary>
        /// Result of the last run: empty on success, else the error.
        /// </summary>
        public virtual string TaskLastResult
        {
            get { return GetStringValue("TaskLastResult", ""); }
            set { SetValue("TaskLastResult", value); }
        }


        /// <summary>
        /// True if the task is deleted after its last run.
        /// </summary>
        public virtual bool TaskDeleteAfterLastRun
        {
            get { return GetBooleanValue("TaskDeleteAfterLastRun", false); }
            set { SetValue("TaskDeleteAfterLastRun", value); }
        }


        /// <summary>
        /// Time of the next run, none (ZERO_TIME) when the task runs no more.
        /// </summary>
        public virtual DateTime TaskNextRunTime
        {
            get { return GetDateTimeValue("TaskNextRunTime", DateTimeHelper.ZERO_TIME); }
            set { SetValue("TaskNextRunTime", (value == DateTimeHelper.ZERO_TIME) ? null : (object)value); }
        }


        public virtual bool TaskEnabled
        {
            get { return GetBooleanValue("TaskEnabled", false); }
            set { SetValue("TaskEnabled", value); }
        }


        /// <summary>
        /// Site of the task, 0 for a global task.
        /// </summary>
        public virtual int TaskSiteID
        {
            get { return GetIntegerValue("TaskSiteID", 0); }
            set { SetValue("TaskSiteID", (value > 0) ? (object)value : null); }
        }


        /// <summary>
        /// Assembly of the class doing the work.
        /// </summary>
        public virtual string TaskAssemblyName
        {
            get { return GetStringValue("TaskAssemblyName", ""); }
            set { SetValue("TaskAssemblyName", value); }
        }


        /// <summary>
        /// Class doing the work (an ITask).
        /// </summary>
        public virtual string TaskClass
        {
            get { return GetStringValue("TaskClass", ""); }
            set { SetValue("TaskClass", value); }
        }
    }
}
