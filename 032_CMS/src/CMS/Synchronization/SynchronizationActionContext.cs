using System;

namespace CMS.Synchronization
{
    /// <summary>
    /// Settings of the staging logging inside a using block on the current thread; disposing restores the outer ones.
    /// </summary>
    public class SynchronizationActionContext : IDisposable
    {
        [ThreadStatic]
        private static SynchronizationActionContext mCurrent;

        private SynchronizationActionContext mParent;


        /// <summary>
        /// Starts a block with the outer settings.
        /// </summary>
        public SynchronizationActionContext()
        {
            LogSynchronization = CurrentLogSynchronization;
            Enter();
        }


        /// <summary>
        /// Starts a block with the settings of the given context (one cloned on another thread).
        /// </summary>
        public SynchronizationActionContext(SynchronizationActionContext context)
        {
            LogSynchronization = context.LogSynchronization;
            Enter();
        }


        private SynchronizationActionContext(bool logSynchronization)
        {
            LogSynchronization = logSynchronization;
        }


        private void Enter()
        {
            mParent = mCurrent;
            mCurrent = this;
        }


        /// <summary>
        /// Whether changes log staging tasks.
        /// </summary>
        public bool LogSynchronization { get; set; }


        /// <summary>
        /// Whether changes on the current thread log staging tasks (true outside any block).
        /// </summary>
        public static bool CurrentLogSynchronization
        {
            get
            {
                return (mCurrent == null) || mCurrent.LogSynchronization;
            }
        }


        /// <summary>
        /// A copy of the current settings, not entered (for a block on another thread).
        /// </summary>
        public static SynchronizationActionContext CloneCurrent()
        {
            return new SynchronizationActionContext(CurrentLogSynchronization);
        }


        /// <summary>
        /// Ends the block, restoring the outer settings.
        /// </summary>
        public void Dispose()
        {
            mCurrent = mParent;
        }
    }
}
