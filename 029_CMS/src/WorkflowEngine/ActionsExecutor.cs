using System;

using CMS.Base;
using CMS.DataEngine;

namespace CMS.WorkflowEngine
{
    /// <summary>
    /// Methods executor. Chooses between sync or async methods execution.
    /// </summary>
    public class ActionsExecutor<InfoType, StatusInfoType, ActionEnumType>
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


        #region "Properties"

        /// <summary>
        /// Gets action step arguments
        /// </summary>
        public WorkflowActionEventArgs<InfoType, StatusInfoType, ActionEnumType> Arguments
        {
            get
            {
                // Reading before the constructor has run, or after a null was passed in, throws
                // here rather than returning null, so callers never see a null argument set.
                if (mArguments == null)
                {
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
                    // The manager is taken from the arguments on first use and cached, so later
                    // changes to Arguments.Manager are not picked up by this executor.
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


        #region "Methods"

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="arguments">Parameters for the actions</param>
        public ActionsExecutor(WorkflowActionEventArgs<InfoType, StatusInfoType, ActionEnumType> arguments)
        {
            // Stored through the private setter; a null is only detected later, when Arguments is
            // read.
            Arguments = arguments;
        }


        /// <summary>
        /// Actions executor. 
        /// </summary>
        public WorkflowStepInfo Execute()
        {
            // Both context flags must be on for the background path; if either is off the actions
            // run on the calling thread.
            if (CMSActionContext.CurrentAllowAsyncActions && WorkflowActionContext.CurrentProcessActionsAsync)
            {
                // Run actions async
                RunAsync();
            }
            else
            {
                // Run actions sync
                return Run();
            }

            // On the background path no step is known yet, so callers must treat null as "queued",
            // not as "no step".
            return null;
        }


        /// <summary>
        /// Application handlers execution
        /// </summary>
        protected virtual WorkflowStepInfo Run()
        {
            // The step returned by the manager is passed straight back to the caller of Execute.
            return Manager.ProcessActions(Arguments);
        }


        /// <summary>
        /// Map execution of the actions
        /// </summary>
        private void RunAsync()
        {
            // Set async task queued action
            Manager.SetAsyncActionStatusInternal(Arguments.InfoObject, Arguments.StateObject, "##RUNNING##");

            // Initialize async worker
            var worker = new ActionsWorker<InfoType, StatusInfoType, ActionEnumType>(Arguments);

            // Run async worker
            CMSWorkerQueue.QueueWorker(worker);
        }
        #endregion
    }
}
