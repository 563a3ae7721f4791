using System;

using CMS.EventLog;
using CMS.Base;
using CMS.DataEngine;

namespace CMS.Synchronization
{
    /// <summary>
    /// Automatic synchronization worker.
    /// </summary>
    public class SynchronizationWorker : BaseSynchronizationWorker
    {
        #region "Properties"

        /// <summary>
        /// Logging parameters
        /// </summary>
        public LogObjectChangeSettings Settings { get; private set; }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Synchronization worker constructor
        /// </summary>
        /// <param name="settings">Logging parameters</param>
        public SynchronizationWorker(LogObjectChangeSettings settings)
        {
            // Stored unchecked; a null value is only reported when the worker runs, and
            // GetDuplicityKey would fail on it.
            Settings = settings;

            // Synchronization tasks must run in order in which they were created (tasks wait for completion of previous tasks)
            RunInSequence = true;
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Logs the object change as a server task
        /// </summary>
        protected override void RunWorkerAction()
        {
            // Every failure is written to the event log instead of being rethrown, so one failed
            // logging attempt does not stop the workers queued after it.
            try
            {
                // Both checks throw into the catch below, which only logs them; nothing is logged
                // as a task when either is missing.
                if (Settings == null)
                {
                    throw new Exception("[SynchronizationWorker]: Missing settings.");
                }

                if (Settings.InfoObj == null)
                {
                    throw new Exception("[SynchronizationWorker]: Object is not specified.");
                }

                // This task should not run asynchronously again in order not to make loop of data
                Settings.RunAsynchronously = false;

                // Log the task
                Settings.WorkerCall = true;
                // Called with RunAsynchronously off, so this call logs the change directly instead
                // of queuing another worker for the same settings.
                SynchronizationHelper.LogObjectChange(Settings);
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                // A thread abort caused by the thread being stopped on purpose is not logged; any
                // other abort is.
                if (!CMSThread.Stopped(ex))
                {
                    EventLogProvider.LogException("Synchronization", "LOGOBJECTTASK", ex);
                }
            }
            catch (Exception ex)
            {
                EventLogProvider.LogException("Synchronization", "LOGOBJECTTASK", ex);
            }
        }


        /// <summary>
        /// Returns duplication dupkey for specific worker.
        /// </summary>      
        /// <returns>Dupkey</returns>
        public override string GetDuplicityKey() 
        {
            // Workers whose settings give the same key count as duplicates of each other.
            return Settings.GetDuplicityKey("SynchronizationWorker");
        }

        #endregion
    }
}
