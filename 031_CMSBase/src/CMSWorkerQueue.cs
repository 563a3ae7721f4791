using System;
using System.Collections.Generic;

using CMS.DataEngine;
using CMS.EventLog;

namespace CMS.Base
{
    /// <summary>
    /// Runs workers in the background: each on its own thread, the sequential ones one after another on one thread.
    /// </summary>
    public static class CMSWorkerQueue
    {
        private static readonly Queue<AbstractWorker> mQueue = new Queue<AbstractWorker>();
        private static readonly HashSet<string> mKeys = new HashSet<string>();
        private static bool mRunning;


        /// <summary>
        /// Queues the worker; a sequential worker whose duplicity key is already waiting is dropped.
        /// </summary>
        public static void QueueWorker(AbstractWorker worker)
        {
            if (!worker.RunInSequence)
            {
                new CMSThread(worker.Run).Start();
                return;
            }

            lock (mQueue)
            {
                string key = worker.GetDuplicityKey();
                if ((key != null) && !mKeys.Add(key))
                {
                    return;
                }
                mQueue.Enqueue(worker);
                if (mRunning)
                {
                    return;
                }
                mRunning = true;
            }
            new CMSThread(RunQueue).Start();
        }


        /// <summary>
        /// Runs the sequential workers until the queue is empty.
        /// </summary>
        private static void RunQueue()
        {
            while (true)
            {
                AbstractWorker worker;
                lock (mQueue)
                {
                    if (mQueue.Count == 0)
                    {
                        mRunning = false;
                        return;
                    }
                    worker = mQueue.Dequeue();
                    string key = worker.GetDuplicityKey();
                    if (key != null)
                    {
                        mKeys.Remove(key);
                    }
                }
                try
                {
                    worker.Run();
                }
                catch (Exception ex)
                {
                    // The queue goes on with the next worker
                    EventLogProvider.LogException("CMSWorkerQueue", "RUNWORKER", ex);
                }
            }
        }
    }
}
