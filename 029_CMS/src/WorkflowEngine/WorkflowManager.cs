using CMS.DocumentEngine;

namespace CMS.WorkflowEngine
{
    /// <summary>
    /// Moves documents through their workflow steps (DocumentWorkflowStepID), raising the workflow events.
    /// </summary>
    public class WorkflowManager : AbstractWorkflowManager<TreeNode, TreeNode, WorkflowActionEnum>
    {
        /// <summary>
        /// Manager saving the documents with the provider.
        /// </summary>
        public WorkflowManager(TreeProvider tree)
        {
            TreeProvider = tree;
        }


        /// <summary>
        /// Provider saving the documents.
        /// </summary>
        public TreeProvider TreeProvider { get; private set; }


        /// <summary>
        /// Workflow manager of the tree provider's documents.
        /// </summary>
        public static WorkflowManager GetInstance(TreeProvider tree)
        {
            return new WorkflowManager(tree);
        }


        /// <summary>
        /// Workflow the document is in (that of its step), null for none.
        /// </summary>
        public WorkflowInfo GetNodeWorkflow(TreeNode node)
        {
            var step = GetStepInfo(node);
            return (step != null) ? new WorkflowInfo { WorkflowID = step.StepWorkflowID } : null;
        }


        /// <summary>
        /// True if the user may do the action in the document's step: one who may modify the document.
        /// </summary>
        public bool CheckStepPermissions(TreeNode node, CMS.SiteProvider.UserInfo user, WorkflowActionEnum action)
        {
            return DocumentSecurityHelper.IsAuthorizedPerDocument(node, NodePermissionsEnum.Modify, false, node.DocumentCulture, user) == AuthorizationResultEnum.Allowed;
        }


        public override string EventLogSource
        {
            get
            {
                return "Content";
            }
        }


        /// <summary>
        /// The step the document is in, null when it is in none.
        /// </summary>
        public WorkflowStepInfo GetStepInfo(TreeNode node)
        {
            return WorkflowStepInfoProvider.GetWorkflowStepInfo(node.GetIntegerValue("DocumentWorkflowStepID", 0));
        }


        /// <summary>
        /// Moves the document to the next step of its workflow (WorkflowEvents.Approve, the previous step in
        /// the arguments); an action step runs its actions (ActionsExecutor). Returns the step reached, null
        /// while the actions run in the background or when the document is in no step or the last one.
        /// </summary>
        public WorkflowStepInfo Approve(TreeNode node)
        {
            WorkflowStepInfo current = GetStepInfo(node);
            WorkflowStepInfo next = (current != null) ? WorkflowStepInfoProvider.GetNextStep(current) : null;
            if (next == null)
            {
                return null;
            }

            var e = new WorkflowEventArgs { Document = node, PreviousStep = current, TreeProvider = TreeProvider };
            using (var h = WorkflowEvents.Approve.StartEvent(e))
            {
                if (!h.CanContinue())
                {
                    return current;
                }
                MoveToStepInternal(node, node, next);
                if (next.StepType == WorkflowStepTypeEnum.Action)
                {
                    var args = new WorkflowActionEventArgs<TreeNode, TreeNode, WorkflowActionEnum> { InfoObject = node, StateObject = node, Manager = this, ActionStep = next };
                    next = new ActionsExecutor<TreeNode, TreeNode, WorkflowActionEnum>(args).Execute();
                }
                h.FinishEvent();
            }
            return next;
        }


        protected override void MoveToStepInternal(TreeNode infoObj, TreeNode stateObj, WorkflowStepInfo step)
        {
            stateObj.SetValue("DocumentWorkflowStepID", step.StepID);
            Save(stateObj);
        }


        protected internal override void SetAsyncActionStatusInternal(TreeNode infoObj, TreeNode stateObj, string status)
        {
            stateObj.SetValue("DocumentWorkflowActionStatus", status);
            Save(stateObj);
        }


        /// <summary>
        /// Saves the document with a provider of its own, as queued actions save from another thread.
        /// </summary>
        private void Save(TreeNode node)
        {
            DocumentHelper.UpdateDocument(node, new TreeProvider(TreeProvider.UserInfo));
        }
    }
}
