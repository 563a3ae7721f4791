using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.WorkflowEngine;

[assembly: RegisterObjectType(typeof(WorkflowStepInfo), WorkflowStepInfo.OBJECT_TYPE)]

namespace CMS.WorkflowEngine
{
    /// <summary>
    /// A step of a workflow (table CMS_WorkflowStep): the steps of a workflow follow by StepOrder; an
    /// action step runs the class of its action (StepActionID) and goes on to the next step.
    /// </summary>
    [Serializable]
    public class WorkflowStepInfo : AbstractInfo<WorkflowStepInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.workflowstep";


        /// <summary>
        /// Display name.
        /// </summary>
        public virtual string StepDisplayName
        {
            get { return GetStringValue("StepDisplayName", ""); }
            set { SetValue("StepDisplayName", value); }
        }


        /// <summary>
        /// True for the first step of the workflow (editing).
        /// </summary>
        public virtual bool StepIsDefault => StepOrder <= 1;


        /// <summary>
        /// True for the last step of the workflow (published).
        /// </summary>
        public virtual bool StepIsPublished => WorkflowStepInfoProvider.GetNextStep(this) == null;


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(WorkflowStepInfoProvider), OBJECT_TYPE, "cms.workflowstep", "StepID", null, null, "StepName", "StepDisplayName", null, null, "StepWorkflowID", null);


        public WorkflowStepInfo()
            : base(TYPEINFO)
        {
        }


        public WorkflowStepInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        public virtual int StepID
        {
            get { return GetIntegerValue("StepID", 0); }
            set { SetValue("StepID", value); }
        }


        public virtual string StepName
        {
            get { return GetStringValue("StepName", ""); }
            set { SetValue("StepName", value); }
        }


        public virtual int StepWorkflowID
        {
            get { return GetIntegerValue("StepWorkflowID", 0); }
            set { SetValue("StepWorkflowID", value); }
        }


        /// <summary>
        /// Position of the step in its workflow.
        /// </summary>
        public virtual int StepOrder
        {
            get { return GetIntegerValue("StepOrder", 0); }
            set { SetValue("StepOrder", value); }
        }


        public virtual WorkflowStepTypeEnum StepType
        {
            get { return (WorkflowStepTypeEnum)GetIntegerValue("StepType", 0); }
            set { SetValue("StepType", (int)value); }
        }


        /// <summary>
        /// Action (CMS_WorkflowAction) an action step runs.
        /// </summary>
        public virtual int StepActionID
        {
            get { return GetIntegerValue("StepActionID", 0); }
            set { SetValue("StepActionID", value); }
        }
    }


    /// <summary>
    /// Kind of a workflow step.
    /// </summary>
    public enum WorkflowStepTypeEnum
    {
        /// <summary>
        /// The document waits in the step for a user.
        /// </summary>
        Standard = 0,

        /// <summary>
        /// The step runs its action and the document goes on to the next step.
        /// </summary>
        Action = 1
    }


    /// <summary>
    /// What a user does with a document in a workflow.
    /// </summary>
    public enum WorkflowActionEnum
    {
        /// <summary>
        /// Moves the document to the next step.
        /// </summary>
        Approve
    }
}
