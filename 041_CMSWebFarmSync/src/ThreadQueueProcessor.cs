using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Threading;

using CMS.Base;
using CMS.Core;
using CMS.DataEngine;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// Provides queuing functionality to process web farm tasks in a queue with impersonation and in a dedicated single thread.
    /// </summary>
    public class ThreadQueueProcessor
    {
        #region "Queue and Thread management"

        private static Queue<Tuple<string, Action>> mQueue;
        private readonly ManualResetEvent threadStartSignal = new ManualResetEvent(false);

        protected static Queue<Tuple<string, Action>> Queue
        {
            get
            {
                return mQueue ?? (mQueue = new Queue<Tuple<string, Action>>());
            }
            set
            {
                mQueue = value;
            }
        }

        protected static Thread PollThread;
        private static readonly object lockObject = new object();
        private static readonly object startThreadLockObject = new object();
        protected static bool ProcessingPaused = false;
        protected static int PollInterval = 100;

        /// <summary>
        /// Enqueues an action for later execution (which is being executed in a thread free of context and under the Windows identity of the process).
        /// The action is not enqueued if another action with the same key is already present in the queue.
        /// </summary>
        /// <param name="actionKey">A key identifying the action</param>
        /// <param name="action">An actual action</param>
        public static void Enqueue(string actionKey, Action action)
        {
            lock (lockObject)
            {
                // Deduplication only checks items still waiting; once a head is dequeued for
                // running, the same key can be queued again while it executes.
                if (Queue.All(item => item == null || item.Item1 != actionKey))
                {
                    Queue.Enqueue(new Tuple<string, Action>(actionKey, action));
                }
            }

            LockHelper.ExecuteOnce(EnsureThread, startThreadLockObject);
        }
        
        /// <summary>
        /// Processes the whole queue forever.
        /// </summary>
        private void ProcessQueue()
        {
            while (true)
            {
                // Count is read without the lock; this is fine because only this single thread
                // removes items, so a non-zero count cannot drop to zero before Dequeue.
                while (!ProcessingPaused && Queue.Count > 0)
                {
                    ProcessHead();
                }

                // When the queue is empty or processing is paused, the thread polls every
                // PollInterval milliseconds (100 by default) and never exits.
                Thread.Sleep(PollInterval);
            }
        }

        /// <summary>
        /// Dequeues the head of the queue for processing.
        /// </summary>
        protected void ProcessHead()
        {
            Tuple<string, Action> item;
            lock (lockObject)
            {
                // Only the dequeue is locked; the action runs outside the lock so Enqueue is not
                // blocked while a job executes.
                item = Queue.Dequeue();
            }

            if (item != null && item.Item2 != null)
            {
                WebFarmDebug.DebugCurrentRequest = WebFarmDebug.Settings.Enabled;
                TryAction(item.Item2);
            }
        }

        /// <summary>
        /// Tries to execute the given action and logs event in case of an error.
        /// </summary>
        /// <param name="action">Action to execute</param>
        private void TryAction(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed after logging so one failing job does not end the loop
                // and stop later jobs.
                CoreServices.EventLog.LogException("ThreadQueueProcessor", "TryAction", ex, true);
            }
        }

        /// <summary>
        /// Makes sure there is a running queue-processing thread.
        /// </summary>
        private static void EnsureThread()
        {
            if (PollThread == null || !PollThread.IsAlive)
            {
                // Start thread
                new ThreadQueueProcessor().RunAsync();
            }
        }

        private void RunAsync()
        {
            // Run the actual processing of the queue under the current Windows identity in a new thread
            var thd = new CMSThread(() => Run(WindowsIdentity.GetCurrent()), false, ThreadModeEnum.Async);
            PollThread = thd.InnerThread;
            thd.Start(false);

            // Waits up to one second for the new thread to signal it has started, so a second
            // EnsureThread call does not see a thread that is not yet alive and start another one.
            threadStartSignal.WaitOne(1000);
            threadStartSignal.Reset();
        }
        
        private void Run(WindowsIdentity wi)
        {
            threadStartSignal.Set();

            WindowsImpersonationContext impersonationCtx = null;

            try
            {
                impersonationCtx = wi.Impersonate();

                // Cycling the queue
                ProcessQueue();
            }
            finally
            {
                if (impersonationCtx != null)
                {
                    impersonationCtx.Undo();
                }
            }
        }

        #endregion
    }
}
