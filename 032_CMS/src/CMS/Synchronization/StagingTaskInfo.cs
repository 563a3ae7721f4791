using System;

using CMS.DataEngine;

namespace CMS.Synchronization
{
    /// <summary>
    /// Staging task (class Staging.Task), the parent of its sync-log records: the columns the sync-log list reads.
    /// </summary>
    [Serializable]
    public class StagingTaskInfo : AbstractInfo<StagingTaskInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public new const string OBJECT_TYPE = "staging.task";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(null, OBJECT_TYPE, "Staging.Task", "TaskID", null, null, null, "TaskTitle", null, null, null, null)
        {
            ModuleName = "cms.staging",
        };


        /// <summary>
        /// Empty task.
        /// </summary>
        public StagingTaskInfo()
            : base(TYPEINFO)
        {
        }
    }
}
