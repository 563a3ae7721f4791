namespace CMS.WebFarmSync
{
    /// <summary>
    /// A task run by an administration worker.
    /// </summary>
    public interface IWorkerTask
    {
        /// <summary>
        /// Runs the task; returns the error message, empty on success.
        /// </summary>
        string Execute();
    }
}
