using System.Linq;

using CMS.DataEngine;

namespace CMS.WorkflowEngine
{
    /// <summary>
    /// Reads the workflow steps.
    /// </summary>
    public class WorkflowStepInfoProvider : AbstractInfoProvider<WorkflowStepInfo, WorkflowStepInfoProvider>
    {
        /// <summary>
        /// The step with the ID, or null.
        /// </summary>
        public static WorkflowStepInfo GetWorkflowStepInfo(int stepId)
        {
            return (stepId > 0) ? ProviderObject.GetInfoById(stepId, false) : null;
        }


        /// <summary>
        /// The step following the given one in its workflow (by StepOrder), or null for the last one.
        /// </summary>
        public static WorkflowStepInfo GetNextStep(WorkflowStepInfo step)
        {
            var steps = new InfoObjectCollection(WorkflowStepInfo.OBJECT_TYPE)
            {
                WhereCondition = "StepWorkflowID = " + step.StepWorkflowID + " AND StepOrder > " + step.StepOrder,
                OrderBy = "StepOrder",
                TopN = 1
            };
            return steps.Cast<WorkflowStepInfo>().FirstOrDefault();
        }
    }
}
