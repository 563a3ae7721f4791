using System.Data;

using CMS.DataEngine;

namespace CMS.Scheduler
{
    /// <summary>
    /// Scheduled tasks.
    /// </summary>
    public class TaskInfoProvider : AbstractInfoProvider<TaskInfo, TaskInfoProvider>
    {
        /// <summary>
        /// The tasks matching the where condition.
        /// </summary>
        /// <param name="where">Where condition, null for all</param>
        /// <param name="orderBy">Order by, null for none</param>
        /// <param name="topN">Number of rows, 0 for all</param>
        /// <param name="columns">Columns (or expressions such as "COUNT(*) AS TaskCount"), null for all</param>
        public static DataSet GetTasks(string where, string orderBy, int topN, string columns)
        {
            return ConnectionHelper.GetConnection().ExecuteQuery(TaskInfo.OBJECT_TYPE + ".selectall", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Inserts the task, or updates it when it has an ID.
        /// </summary>
        public static void SetTaskInfo(TaskInfo task)
        {
            ProviderObject.SetInfo(task);
        }


        /// <summary>
        /// Deletes the task with the ID.
        /// </summary>
        public static void DeleteTaskInfo(int taskId)
        {
            ProviderObject.DeleteInfo(ProviderObject.GetInfoById(taskId));
        }
    }
}
