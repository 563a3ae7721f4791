using System;
using System.Collections.Generic;
using System.Linq;

using CMS.Base;
using CMS.EventLog;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// Queue processor for webfarm actions that ensures proper processing order.
    /// </summary>
    public class ThreadQueueProcessor<T> : ThreadWorker<T> where T : ThreadWorker<T>, new()
    {
        #region "Variables"

        private static readonly object lockObject = new object();


        private static Queue<Tuple<string, Action>> mQueue;


        private static EventLogStrategies mEventLogStrategies;

        #endregion


        #region "Public properties"

        /// <summary>
        /// Queue processor queue.
        /// </summary>
        protected internal static Queue<Tuple<string, Action>> Queue
        {
            get
            {
                // Lazily created on first access; the setter can replace it, and entries in the
                // old queue are then no longer processed.
                return mQueue ?? (mQueue = new Queue<Tuple<string, Action>>());
            }
            set
            {
                mQueue = value;
            }
        }

        
        /// <summary>
        /// Logging strategy.
        /// </summary>
        protected internal static EventLogStrategies LoggingStrategy
        {
            get
            {
                if (mEventLogStrategies == null)
                {
                    mEventLogStrategies = new EventLogStrategies();
                    // By default, repeated identical failures are not logged as separate events.
                    mEventLogStrategies.CurrentEventlogStrategy = new PreventMultipleEventsLogStrategy();
                }

                return mEventLogStrategies;
            }
            set
            {
                mEventLogStrategies = value;
            }
        }


        #endregion


        #region "Control variables"

        /// <summary>
        /// Indicates whether processing is paused.
        /// </summary>
        protected internal static bool ProcessingPaused;

        
        /// <summary>
        /// Processor sleep interval.
        /// </summary>
        protected internal static int PollInterval = 100;

        #endregion


        #region "Properties"

        /// <summary>
        /// Queue processor interval in milliseconds.
        /// </summary>
        protected override int Interval
        {
            get
            {
                return PollInterval;
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Enqueues webfarm action.
        /// </summary>
        /// <param name="actionKey">Key that uniquely identifies the action and target</param>
        /// <param name="action">Action to be processed</param>
        public static void Enqueue(string actionKey, Action action)
        {
            lock (lockObject)
            {
                // A key already waiting is not queued again, so a repeat request before the first
                // runs is dropped; null entries are skipped by the check. The scan is linear in
                // the queue length.
                if (Queue.All(item => (item == null) || (item.Item1 != actionKey)))
                {
                    Queue.Enqueue(new Tuple<string, Action>(actionKey, action));
                }
            }

            // Runs outside the lock so starting the worker never holds up other callers waiting to
            // enqueue.
            EnsureRunningThread();
        }


        /// <summary>
        /// Checks queue, processes the action that is first in queue.
        /// </summary>
        protected override void Process()
        {
            ProcessQueue();
        }


        /// <summary>
        /// Processes all actions in the queue.
        /// </summary>
        protected virtual void ProcessQueue()
        {
            // Count is read without the lock; only this loop dequeues, so a nonzero count stays
            // nonzero until ProcessHead runs. Pausing takes effect between actions, never during
            // one.
            while (!ProcessingPaused && (Queue.Count > 0))
            {
                ProcessHead();
            }
        }


        /// <summary>
        /// Dequeues and processes the first action in the queue.
        /// </summary>
        protected internal void ProcessHead()
        {
            Tuple<string, Action> head;
            lock (lockObject)
            {
                // Enqueue and Dequeue share lockObject because Queue<T> is not safe for concurrent
                // use.
                head = Queue.Dequeue();
            }
            // The action runs outside the lock so a long action does not block Enqueue.
            if ((head != null) && (head.Item2 != null))
            {
                WebFarmDebug.DebugCurrentRequest = WebFarmDebug.Settings.Enabled;
                TryAction(head.Item2);
            }
        }


        private void TryAction(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // An exception from one action is logged and swallowed, so the loop goes on with
                // the next queued action.
                LoggingStrategy.CurrentEventlogStrategy.LogEvent(EventType.ERROR, "ThreadQueueProcessor", "TryAction", "", e);
            }
        }

        #endregion
    }
}
