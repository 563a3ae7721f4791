using System.Threading;

using CMS.DataEngine;

namespace CMS.Base
{
    /// <summary>
    /// A worker of which one instance runs at a time on its own CMSThread, calling Process every Interval
    /// milliseconds until Reset; Finish runs when it stops.
    /// </summary>
    public abstract class ThreadWorker<TThreadWorker>
        where TThreadWorker : ThreadWorker<TThreadWorker>, new()
    {
        private static readonly object mLock = new object();
        private static TThreadWorker mCurrent;


        /// <summary>
        /// Default interval between two runs of Process, in milliseconds.
        /// </summary>
        protected virtual int DefaultInterval
        {
            get
            {
                return 1000;
            }
        }


        /// <summary>
        /// Interval between two runs of Process, in milliseconds.
        /// </summary>
        protected virtual int Interval
        {
            get
            {
                return DefaultInterval;
            }
        }


        /// <summary>
        /// Does one pass of the work.
        /// </summary>
        protected abstract void Process();


        /// <summary>
        /// Runs when the worker stops.
        /// </summary>
        protected virtual void Finish()
        {
        }


        /// <summary>
        /// Starts the worker's thread unless one runs.
        /// </summary>
        public static void EnsureRunningThread()
        {
            lock (mLock)
            {
                if (mCurrent == null)
                {
                    var worker = new TThreadWorker();
                    mCurrent = worker;
                    new CMSThread(worker.Run, true, ThreadModeEnum.Async).Start(false);
                }
            }
        }


        /// <summary>
        /// Stops the running worker after its current pass; the next EnsureRunningThread starts a new one.
        /// </summary>
        public static void Reset()
        {
            lock (mLock)
            {
                mCurrent = null;
            }
        }


        private void Run()
        {
            try
            {
                while (mCurrent == this)
                {
                    Thread.Sleep(Interval);
                    Process();
                }
            }
            finally
            {
                lock (mLock)
                {
                    if (mCurrent == this)
                    {
                        mCurrent = null;
                    }
                }
                Finish();
            }
        }
    }
}
