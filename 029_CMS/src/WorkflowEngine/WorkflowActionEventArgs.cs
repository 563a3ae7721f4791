using System;

using CMS.DataEngine;

namespace CMS.WorkflowEngine
{
    /// <summary>
    /// Arguments of the actions of an action step: the object in the workflow, its state object, the
    /// manager and the step whose action runs.
    /// </summary>
    public class WorkflowActionEventArgs<InfoType, StatusInfoType, ActionEnumType> : EventArgs
        where InfoType : BaseInfo
        where StatusInfoType : BaseInfo
        where ActionEnumType : struct, IConvertible
    {
        /// <summary>
        /// Object in the workflow.
        /// </summary>
        public InfoType InfoObject { get; set; }


        /// <summary>
        /// Object holding the workflow state of InfoObject.
        /// </summary>
        public StatusInfoType StateObject { get; set; }


        /// <summary>
        /// Manager moving the object through the workflow.
        /// </summary>
        public AbstractWorkflowManager<InfoType, StatusInfoType, ActionEnumType> Manager { get; set; }


        /// <summary>
        /// Action step to process.
        /// </summary>
        public WorkflowStepInfo ActionStep { get; set; }
    }


    /// <summary>
    /// Action of an action step, the class a CMS_WorkflowAction row names.
    /// </summary>
    public abstract class BaseWorkflowAction<InfoType, StatusInfoType, ActionEnumType>
        where InfoType : BaseInfo
        where StatusInfoType : BaseInfo
        where ActionEnumType : struct, IConvertible
    {
        /// <summary>
        /// Arguments of the step being processed.
        /// </summary>
        public WorkflowActionEventArgs<InfoType, StatusInfoType, ActionEnumType> Arguments { get; set; }


        /// <summary>
        /// Does the action.
        /// </summary>
        public abstract void Execute();
    }


    /// <summary>
    /// Settings of workflow actions inside a using block on the current thread.
    /// </summary>
    public class WorkflowActionContext : IDisposable
    {
        [ThreadStatic]
        private static WorkflowActionContext mCurrent;

        private readonly WorkflowActionContext mParent;


        /// <summary>
        /// Starts a block; inherits the outer settings.
        /// </summary>
        public WorkflowActionContext()
        {
            mParent = mCurrent;
            ProcessActionsAsync = CurrentProcessActionsAsync;
            mCurrent = this;
        }


        /// <summary>
        /// Whether the actions of action steps run in the background.
        /// </summary>
        public bool ProcessActionsAsync { get; set; }


        /// <summary>
        /// Whether the actions on the current thread run in the background (true outside any block).
        /// </summary>
        public static bool CurrentProcessActionsAsync
        {
            get
            {
                return (mCurrent == null) || mCurrent.ProcessActionsAsync;
            }
        }


        /// <summary>
        /// Ends the block, restoring the outer settings.
        /// </summary>
        public void Dispose()
        {
            mCurrent = mParent;
        }
    }
}
