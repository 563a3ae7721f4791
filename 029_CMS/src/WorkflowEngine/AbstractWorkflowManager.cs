using System;

using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.WorkflowEngine
{
    /// <summary>
    /// Moves objects through the steps of their workflow; the actions of action steps are run by ProcessActions.
    /// </summary>
    public abstract class AbstractWorkflowManager<InfoType, StatusInfoType, ActionEnumType>
        where InfoType : BaseInfo
        where StatusInfoType : BaseInfo
        where ActionEnumType : struct, IConvertible
    {
        /// <summary>
        /// Source of the event log entries of the manager.
        /// </summary>
        public virtual string EventLogSource
        {
            get
            {
                return "Workflow";
            }
        }


        /// <summary>
        /// Runs the action of the step and of the action steps following it, moving the object on,
        /// until a standard step; clears the action status and returns that step (null at the workflow's end).
        /// </summary>
        /// <param name="args">Arguments with the first action step</param>
        public WorkflowStepInfo ProcessActions(WorkflowActionEventArgs<InfoType, StatusInfoType, ActionEnumType> args)
        {
            WorkflowStepInfo step = args.ActionStep;
            while ((step != null) && (step.StepType == WorkflowStepTypeEnum.Action))
            {
                args.ActionStep = step;
                WorkflowActionInfo action = WorkflowActionInfoProvider.GetWorkflowActionInfo(step.StepActionID);
                if (action == null)
                {
                    throw new Exception("[AbstractWorkflowManager.ProcessActions]: Action of the step '" + step.StepName + "' not found.");
                }
                var actionObj = (BaseWorkflowAction<InfoType, StatusInfoType, ActionEnumType>)ClassHelper.GetClass(action.ActionAssemblyName, action.ActionClass);
                if (actionObj == null)
                {
                    throw new Exception("[AbstractWorkflowManager.ProcessActions]: Action class '" + action.ActionClass + "' not found.");
                }
                actionObj.Arguments = args;
                actionObj.Execute();

                step = WorkflowStepInfoProvider.GetNextStep(step);
                if (step != null)
                {
                    MoveToStepInternal(args.InfoObject, args.StateObject, step);
                }
            }

            SetAsyncActionStatusInternal(args.InfoObject, args.StateObject, null);
            return step;
        }


        /// <summary>
        /// Puts the object into the step and saves it.
        /// </summary>
        protected abstract void MoveToStepInternal(InfoType infoObj, StatusInfoType stateObj, WorkflowStepInfo step);


        /// <summary>
        /// Stores the status of the actions running for the object ("##RUNNING##", null when done).
        /// </summary>
        protected internal abstract void SetAsyncActionStatusInternal(InfoType infoObj, StatusInfoType stateObj, string status);
    }
}
