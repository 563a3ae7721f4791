/*
 * Logs staging synchronization tasks for documents on a background thread. A caller sets the site
 * name, alias path, task type, node, source server ID and keep-data flag, then calls one of three
 * async methods. Each one starts a thread that checks its required input and passes these values
 * to DocumentHelper. Properties must be set before the async call, because the thread reads them
 * while it runs. Failures are written to the event log and never reach the caller.
 */
using System;
using System.Threading;

using CMS.DataEngine;
using CMS.DocumentEngine;
using CMS.EventLog;
using CMS.GlobalHelper;
using CMS.Staging;
using CMS.TreeEngine;
using CMS.WorkflowEngine;

namespace CMS.WorkflowEngine
{
    /// <summary>
    /// Encapsulates methods and properties used to log document synchronization tasks.
    /// </summary>
    public class DocumentTaskWorker
    {
        #region "Variables"

        /// <summary>
        /// Holds the most recently started thread; each async call replaces it, so the worker keeps
        /// a reference only to its last thread.
        /// </summary>
        private CMSThread mThread = null;

        private string mSiteName = null;
        private string mAliasPath = null;
        private TaskTypeEnum mTaskType;
        private TreeProvider mTree = null;
        private TreeNode mNode = null;
        private int mServerId = 0;
        /// <summary>
        /// Defaults to true and is read only by RunMultiple; the order-change and single-node paths
        /// ignore it.
        /// </summary>
        private bool mKeepTaskData = true;

        #endregion


        #region "Properties"

        /// <summary>
        /// Site name
        /// </summary>
        public string SiteName
        {
            set
            {
                mSiteName = value;
            }
            get
            {
                return mSiteName;
            }
        }


        /// <summary>
        /// Alias path
        /// </summary>
        public string AliasPath
        {
            set
            {
                mAliasPath = value;
            }
            get
            {
                return mAliasPath;
            }
        }


        /// <summary>
        /// Task type
        /// </summary>
        public TaskTypeEnum TaskType
        {
            set
            {
                mTaskType = value;
            }
            get
            {
                return mTaskType;
            }
        }


        /// <summary>
        /// Tree provider
        /// </summary>
        public TreeProvider Tree
        {
            get
            {
                // Creates a TreeProvider on first read and stores it, so every later call through
                // this worker reuses the same instance; there is no setter to supply one.
                return mTree ?? (mTree = new TreeProvider());
            }
        }


        /// <summary>
        /// Node to process the task for
        /// </summary>
        public TreeNode Node
        {
            set
            {
                mNode = value;
            }
            get
            {
                return mNode;
            }
        }


        /// <summary>
        /// Source server ID from which the task comes from
        /// </summary>
        public int ServerId
        {
            set
            {
                mServerId = value;
            }
            get
            {
                return mServerId;
            }
        }


        /// <summary>
        /// True if the processed task data should be kept. True by default.
        /// </summary>
        public bool KeepTaskData
        {
            set
            {
                mKeepTaskData = value;
            }
            get
            {
                return mKeepTaskData;
            }
        }

        #endregion


        #region "Change order method"

        /// <summary>
        /// Logs change order task for staging
        /// </summary>
        public void RunOrderChangeAsync()
        {
            // Returns as soon as the thread starts, so the caller gets no result and no exception
            // from the logging.
            mThread = new CMSThread(RunOrderChange);
            mThread.Start();
        }


        /// <summary>
        /// Logs change order task for staging
        /// </summary>
        private void RunOrderChange()
        {
            try
            {
                // Only AliasPath is checked, and SiteName may stay null. Throwing here sends a
                // missing path to the general catch below, so it ends up in the event log instead
                // of escaping the thread.
                if (AliasPath == null)
                {
                    throw new Exception("[DocumentTaskWorker]: Alias path is not specified.");
                }
                DocumentHelper.LogChangeOrderSynchronization(SiteName, AliasPath, Tree, false);
            }
            catch (ThreadAbortException ex)
            {
                // Reads the abort state as a string, with "" when it is missing. An abort whose
                // state is exactly "stop" is treated as a deliberate stop and not logged. An abort
                // with any other state, or none, is logged.
                string state = ValidationHelper.GetString(ex.ExceptionState, "");
                if (state != "stop")
                {
                    EventLogProvider ev = new EventLogProvider();
                    ev.LogEvent("Staging", "LOGTASK", ex);
                }
            }
            catch (Exception ex)
            {
                EventLogProvider ev = new EventLogProvider();
                ev.LogEvent("Staging", "LOGTASK", ex);
            }
        }

        #endregion


        #region "Multiple logging methods"

        /// <summary>
        /// Logs multiple tasks for staging
        /// </summary>
        public void RunMultipleAsync()
        {
            mThread = new CMSThread(RunMultiple);
            mThread.Start();
        }


        /// <summary>
        /// Logs multiple tasks for staging
        /// </summary>
        private void RunMultiple()
        {
            try
            {
                if (AliasPath == null)
                {
                    throw new Exception("[DocumentTaskWorker]: Alias path is not specified.");
                }
                // Unlike the order-change path, this also passes TaskType, ServerId (0 unless set)
                // and KeepTaskData.
                DocumentHelper.LogSynchronization(SiteName, AliasPath, TaskType, Tree, ServerId, KeepTaskData, false);
            }
            catch (ThreadAbortException ex)
            {
                string state = ValidationHelper.GetString(ex.ExceptionState, "");
                // Same rule as the order-change path: only an abort with state "stop" goes
                // unlogged.
                if (state != "stop")
                {
                    EventLogProvider ev = new EventLogProvider();
                    ev.LogEvent("Staging", "LOGTASK", ex);
                }
            }
            catch (Exception ex)
            {
                EventLogProvider ev = new EventLogProvider();
                ev.LogEvent("Staging", "LOGTASK", ex);
            }
        }

        #endregion


        #region "Single logging methods"

        /// <summary>
        /// Logs single tasks for staging
        /// </summary>
        public void RunAsync()
        {
            // Requires Node to be set rather than AliasPath; SiteName and KeepTaskData play no
            // part in this path.
            mThread = new CMSThread(Run);
            mThread.Start();
        }


        /// <summary>
        /// Logs single tasks for staging
        /// </summary>
        private void Run()
        {
            try
            {
                if (Node == null)
                {
                    throw new Exception("[DocumentTaskWorker]: Node is not specified.");
                }
                // The node itself is passed here instead of a site name and alias path.
                DocumentHelper.LogSynchronization(Node, TaskType, Tree, ServerId, false);
            }
            catch (ThreadAbortException ex)
            {
                string state = ValidationHelper.GetString(ex.ExceptionState, "");
                if (state != "stop")
                {
                    EventLogProvider ev = new EventLogProvider();
                    // Uses the event code "LOGDOCTASK" rather than "LOGTASK", so failures from
                    // this path can be told apart in the event log.
                    ev.LogEvent("Staging", "LOGDOCTASK", ex);
                }
            }
            catch (Exception ex)
            {
                EventLogProvider ev = new EventLogProvider();
                ev.LogEvent("Staging", "LOGDOCTASK", ex);
            }
        }

        #endregion
    }
}
