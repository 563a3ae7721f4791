using System;
using System.Collections.Generic;

using CMS.DataEngine;

namespace CMS.Base
{
    /// <summary>
    /// A thread worker processing the items queued for it, one after another, in each pass.
    /// </summary>
    public abstract class ThreadQueueWorker<TItem, TWorker> : ThreadWorker<TWorker>
        where TWorker : ThreadQueueWorker<TItem, TWorker>, new()
    {
        private static readonly object mQueueLock = new object();
        private static readonly Queue<TItem> mQueue = new Queue<TItem>();


        /// <summary>
        /// Events of the worker.
        /// </summary>
        public static ThreadQueueWorkerEvents<TItem> Events { get; } = new ThreadQueueWorkerEvents<TItem>();


        /// <summary>
        /// True if an item equal to one already waiting is not queued.
        /// </summary>
        protected virtual bool CheckDuplicity
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// Processes one item.
        /// </summary>
        protected abstract void ProcessItem(TItem item);


        /// <summary>
        /// Queues the item (dropped when CheckDuplicity finds it waiting) and, when ensureThread is true,
        /// starts the worker's thread unless one runs.
        /// </summary>
        public static void Enqueue(TItem item, bool ensureThread)
        {
            lock (mQueueLock)
            {
                if (!new TWorker().CheckDuplicity || !mQueue.Contains(item))
                {
                    mQueue.Enqueue(item);
                }
            }

            if (ensureThread)
            {
                EnsureRunningThread();
            }
        }


        /// <summary>
        /// Processes the items waiting, raising Events.ProcessItems around them.
        /// </summary>
        protected override void Process()
        {
            var args = new ThreadQueueWorkerEventArgs<TItem>();
            Events.ProcessItems.RaiseBefore(this, args);
            while (true)
            {
                TItem item;
                lock (mQueueLock)
                {
                    if (mQueue.Count == 0)
                    {
                        break;
                    }
                    item = mQueue.Dequeue();
                }
                ProcessItem(item);
                args.ItemsProcessed++;
            }
            Events.ProcessItems.RaiseAfter(this, args);
        }
    }


    /// <summary>
    /// Events of a thread queue worker.
    /// </summary>
    public class ThreadQueueWorkerEvents<TItem>
    {
        /// <summary>
        /// Raised around each pass over the queued items.
        /// </summary>
        public AdvancedHandler<ThreadQueueWorkerEventArgs<TItem>> ProcessItems { get; } = new AdvancedHandler<ThreadQueueWorkerEventArgs<TItem>>();
    }


    /// <summary>
    /// Arguments of a pass over the queued items.
    /// </summary>
    public class ThreadQueueWorkerEventArgs<TItem> : EventArgs
    {
        /// <summary>
        /// Number of items processed in the pass.
        /// </summary>
        public int ItemsProcessed { get; set; }
    }
}
