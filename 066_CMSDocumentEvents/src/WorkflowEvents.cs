using System;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.WorkflowEngine;

namespace CMS.DocumentEngine
{
    /// <summary>
    /// Events of the document workflow, raised by the code that moves a document through its steps.
    /// </summary>
    public static class WorkflowEvents
    {
        public static readonly AdvancedHandler<WorkflowEventArgs> Approve = new AdvancedHandler<WorkflowEventArgs>();

        public static readonly AdvancedHandler<WorkflowEventArgs> CheckIn = new AdvancedHandler<WorkflowEventArgs>();

        public static readonly AdvancedHandler<WorkflowEventArgs> CheckOut = new AdvancedHandler<WorkflowEventArgs>();

        public static readonly AdvancedHandler<WorkflowEventArgs> Publish = new AdvancedHandler<WorkflowEventArgs>();

        public static readonly AdvancedHandler<WorkflowEventArgs> Reject = new AdvancedHandler<WorkflowEventArgs>();
    }


    /// <summary>
    /// Arguments of a workflow event: the document, the step it left (approve, reject) and the
    /// tree provider doing the work.
    /// </summary>
    public class WorkflowEventArgs : EventArgs
    {
        public TreeNode Document { get; set; }

        public WorkflowStepInfo PreviousStep { get; set; }

        public TreeProvider TreeProvider { get; set; }
    }
}
