using System;
using System.Collections.Generic;
using System.Web;

using CMS.Core;
using CMS.SettingsProvider;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// The web farm task types this code runs: the system tasks of the web farm (WebFarmTask), and the
    /// types of WebFarmTaskTypeEnum, which the web farm helper of CMS.WebFarmSyncHelper runs.
    /// </summary>
    public static class WebFarmTaskManager
    {
        private static readonly Dictionary<string, WebFarmTask> mTasks = new Dictionary<string, WebFarmTask>(StringComparer.OrdinalIgnoreCase)
        {
            { "CLEARWEBFARMSERVERS", new WebFarmTask("CLEARWEBFARMSERVERS", (target, data, binary) => WebSyncHelper.Clear(false), null) },
            { SystemTaskType.RestartApplication, new WebFarmTask(SystemTaskType.RestartApplication, (target, data, binary) => HttpRuntime.UnloadAppDomain(), null) },
        };


        /// <summary>
        /// False when the task of the type must not be logged (its condition refuses).
        /// </summary>
        public static bool CanCreateTask(string taskType)
        {
            WebFarmTask task;
            return !mTasks.TryGetValue(taskType ?? "", out task) || task.CanBeLogged();
        }


        /// <summary>
        /// Runs the task of the type; false when no handler of this code knows the type.
        /// </summary>
        /// <param name="taskType">Task type</param>
        /// <param name="target">Task target</param>
        /// <param name="data">Task text data</param>
        /// <param name="binaryData">Task binary data</param>
        /// <param name="taskId">ID of the task (the binary data of WebFarmTaskTypeEnum tasks is read by it)</param>
        public static bool ExecuteTask(string taskType, string target, string data, BinaryData binaryData, int taskId = 0)
        {
            WebFarmTask task;
            if (mTasks.TryGetValue(taskType ?? "", out task))
            {
                task.ExecuteTask(target, data, binaryData);
                return true;
            }

            WebFarmTaskTypeEnum enumType;
            if (Enum.TryParse(taskType, true, out enumType) && Enum.IsDefined(typeof(WebFarmTaskTypeEnum), enumType))
            {
                CMS.WebFarmSyncHelper.WebSyncHelper.ProcessTask(enumType, target, data, taskId);
                return true;
            }
            return false;
        }
    }
}
