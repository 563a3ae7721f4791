namespace CMS.Scheduler
{
    /// <summary>
    /// A scheduled task's work.
    /// </summary>
    public interface ITask
    {
        /// <summary>
        /// Does the task's work; returns null on success, else the message of what failed.
        /// </summary>
        /// <param name="task">The scheduled task</param>
        string Execute(TaskInfo task);
    }
}
