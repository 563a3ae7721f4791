namespace CMS.Base
{
    /// <summary>
    /// Work done in the background by CMSWorkerQueue.
    /// </summary>
    public abstract class AbstractWorker
    {
        /// <summary>
        /// True if the worker waits for the sequential workers queued before it and runs in their order.
        /// </summary>
        public bool RunInSequence { get; set; }


        /// <summary>
        /// Does the work.
        /// </summary>
        public abstract void Run();


        /// <summary>
        /// Key of the work: a sequential worker whose key is already waiting in the queue is not queued again; null for none.
        /// </summary>
        public virtual string GetDuplicityKey()
        {
            return null;
        }
    }
}
