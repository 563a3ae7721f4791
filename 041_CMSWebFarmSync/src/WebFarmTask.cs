using System;

using CMS.Core;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// Class representing a web farm task.
    /// </summary>
    public class WebFarmTask
    {
        /// <summary>
        /// Unique task type which distinguishes different web farm task types.
        /// </summary>
        public String TaskType
        {
            get;
            // Protected setters, so only the constructor and subclasses assign these properties.
            protected set;
        }


        /// <summary>
        /// Condition function for logging web farm tasks.
        /// If set, function must return true in order to log the task.
        /// </summary>
        public Func<bool> Condition
        {
            get;
            // Null is allowed and means the task is always logged.
            protected set;
        }


        /// <summary>
        /// Action to invoke when the task is being executed by web farm worker.
        /// </summary>
        public Action<string, string, BinaryData> Execute
        {
            get;
            protected set;
        }


        /// <summary>
        /// Constructor
        /// </summary>        
        /// <param name="type">Task type of the task to be executed</param>
        /// <param name="execute">Action to be executed when the task is being executed by web farm worker. Passes task target, task data and binary data as the action parameters.</param>
        /// <param name="condition">Function checking whether the task should be logged or not</param>
        public WebFarmTask(string type, Action<string, string, BinaryData> execute, Func<bool> condition)
        {
            TaskType = type;
            Execute = execute;
            // Condition is stored as a delegate and evaluated on each CanBeLogged call, not once
            // here. Its result can therefore change between calls.
            Condition = condition;
        }


        /// <summary>
        /// Executes the web farm task on webfarm. Parameters are passed from the task saved in queue.
        /// </summary>
        /// <param name="taskTarget">Task target object (almost always codename)</param>
        /// <param name="taskData">Task data string</param>
        /// <param name="binaryData">Task binary data in byte array</param>
        public void ExecuteTask(string taskTarget, string taskData, BinaryData binaryData)
        {
            // The arguments are passed straight through in the order target, data, binary data,
            // matching the Action signature.
            Execute(taskTarget, taskData, binaryData);
        }


        /// <summary>
        /// Returns true if this task can be logged by condition given.
        /// </summary>
        public bool CanBeLogged()
        {
            // Condition is not set, log by default
            if (Condition == null)
            {
                // Without a condition, every task of this type is logged.
                return true;
            }
            
            // Condition is set, check condition
            return Condition();
        }
    }
}
