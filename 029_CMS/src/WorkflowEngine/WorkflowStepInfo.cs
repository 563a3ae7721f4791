namespace CMS.WorkflowEngine
{
    /// <summary>
    /// A step of a document workflow; workflow events name the step a document left (the step's
    /// data comes with the workflow engine).
    /// </summary>
    public class WorkflowStepInfo
    {
    }
}
