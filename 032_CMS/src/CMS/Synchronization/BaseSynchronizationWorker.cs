using CMS.Base;
using CMS.DataEngine;

namespace CMS.Synchronization
{
    /// <summary>
    /// Base synchronization worker. Run action within specified culture and culture context set to target site.
    /// </summary>
    public abstract class BaseSynchronizationWorker : AbstractWorker
    {
        /// <summary>
        /// Captured when the worker is created, on the thread that queues it, so the action later
        /// runs as that user rather than whoever owns the worker thread.
        /// </summary>
        private readonly IUserInfo mUser = CMSActionContext.CurrentUser;

        /// <summary>
        /// A clone of the synchronization context at creation time, so later changes on the queuing
        /// thread do not leak into the queued action.
        /// </summary>
        private readonly SynchronizationActionContext synchronizationContext = SynchronizationActionContext.CloneCurrent();


        #region "Methods"

        /// <summary>
        /// Protected constructor
        /// </summary>
        protected BaseSynchronizationWorker()
        {
        }


        /// <summary>
        /// Action performed by the worker.
        /// </summary>
        protected abstract void RunWorkerAction();


        /// <summary>
        /// Runs worker action within the user and synchronization context captured when the worker was created.
        /// </summary>
        public sealed override void Run()
        {
            // The user context is set up first and the synchronization context inside it, so both
            // are restored in reverse order when the action ends or throws.
            using (new CMSActionContext(mUser))
            {
                using (new SynchronizationActionContext(synchronizationContext))
                {
                    RunWorkerAction();
                }
            }
        }

        #endregion
    }
}
