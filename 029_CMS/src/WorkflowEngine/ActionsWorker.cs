using System;
using System.Threading;

using CMS.Base;
using CMS.DataEngine;
using CMS.EventLog;

namespace CMS.WorkflowEngine
{
    /// <summary>
    /// Actions worker class for asynchronous action queue
    /// </summary>
    /// <typeparam name="InfoType">Workflow object type</typeparam>
    /// <typeparam name="StatusInfoType">Workflow status type</typeparam>
    /// <typeparam name="ActionEnumType">Workflow action type</typeparam>
    public class ActionsWorker<InfoType, StatusInfoType, ActionEnumType> : AbstractWorker
        where InfoType : BaseInfo
        where StatusInfoType : BaseInfo
        where ActionEnumType : struct, IConvertible
    {
        #region "Variables"

        /// <summary>
        /// Action arguments
        /// </summary>
        private WorkflowActionEventArgs<InfoType, StatusInfoType, ActionEnumType> mArguments = null;


        /// <summary>
        /// Workfow manager
        /// </summary>
        private AbstractWorkflowManager<InfoType, StatusInfoType, ActionEnumType> mManager = null;

        #endregion
        

        #region "Publica properties"

        /// <summary>
        /// Gets action step arguments
        /// </summary>
        public WorkflowActionEventArgs<InfoType, StatusInfoType, ActionEnumType> Arguments
        {
            get
            {
                if (mArguments == null)
                {
                    // The message names ActionsExecutor even though it is raised by the worker.
                    throw new NullReferenceException("[ActionsExecutor.Arguments]: Action arguments are not initialized!");
                }

                return mArguments;
            }
            private set
            {
                mArguments = value;
            }
        }


        /// <summary>
        /// Gets action manager
        /// </summary>
        public AbstractWorkflowManager<InfoType, StatusInfoType, ActionEnumType> Manager
        {
            get
            {
                if (mManager == null)
                {
                    // The manager is read from the arguments once and cached for the rest of the
                    // run.
                    mManager = Arguments.Manager;
                    if (mManager == null)
                    {
                        throw new NullReferenceException("[ActionsExecutor.Manager]: Manager is not initialized!");
                    }
                }
                return mManager;
            }
        }

        #endregion


        #region "Constructor"

        /// <summary>
        /// Constructor.
        /// </summary>
        public ActionsWorker(WorkflowActionEventArgs<InfoType, StatusInfoType, ActionEnumType> arguments)
        {
            Arguments = arguments;
            // Queued workers of this kind are processed one after another, so actions for several
            // items do not run in parallel.
            RunInSequence = true;
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Application level handlers execution
        /// </summary>
        public override void Run()
        {
            // Exceptions are logged rather than rethrown, since the job runs on a background
            // thread with no caller to receive them.
            try
            {
                // The resulting step is discarded because nothing waits for a background worker's
                // result.
                Manager.ProcessActions(Arguments);
            }
            catch (ThreadAbortException ex)
            {
                // If thread wasn't stopped properly, log it.
                if (!CMSThread.Stopped(ex))
                {
                    // A thread abort that CMSThread reports as a proper stop is ignored; any other
                    // abort is logged. The runtime re-raises ThreadAbortException after this catch
                    // block ends.
                    EventLogProvider.LogException(Manager.EventLogSource, "PROCESSACTION", ex);
                }
            }
            catch (Exception ex)
            {
                // Always log all other exception types
                EventLogProvider.LogException(Manager.EventLogSource, "PROCESSACTION", ex);
            }
        }

        #endregion
    }
}
