namespace CMS.GlobalEventHelper
{
    /// <summary>
    /// Custom workflow event handling base class.
    /// </summary>
    public abstract class AbstractWorkflowHandler
    {
        /// <summary>
        /// Occurs before document check-out.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="userInfoObj">UserInfo object.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnBeforeCheckOut(object treeNodeObj, object userInfoObj, object tree)
        {
        }

        /// <summary>
        /// Occurs after document check-out.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="userInfoObj">UserInfo object.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnAfterCheckOut(object treeNodeObj, object userInfoObj, object tree)
        {
        }

        /// <summary>
        /// Occurs before document check-in.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="userInfoObj">UserInfo object.</param>        
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnBeforeCheckIn(object treeNodeObj, object userInfoObj, object tree)
        {
        }

        /// <summary>
        /// Occurs after document check-in.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="userInfoObj">UserInfo object.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnAfterCheckIn(object treeNodeObj, object userInfoObj, object tree)
        {
        }

        /// <summary>
        /// Occurs before document approve command.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="userInfoObj">UserInfo object.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnBeforeApprove(object treeNodeObj, object userInfoObj, object tree)
        {
        }

        /// <summary>
        /// Occurs after document approve command.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="previousStepObj">Previous WorkflowStep object.</param>
        /// <param name="userInfoObj">UserInfo object.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnAfterApprove(object treeNodeObj, object previousStepObj, object userInfoObj, object tree)
        {
        }

        /// <summary>
        /// Occurs before document reject command.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="userInfoObj">UserInfo object.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnBeforeReject(object treeNodeObj, object userInfoObj, object tree)
        {
        }

        /// <summary>
        /// Occurs after document reject command.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="previousStepObj">Previous WorkflowStep object.</param>
        /// <param name="userInfoObj">UserInfo object.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnAfterReject(object treeNodeObj, object previousStepObj, object userInfoObj, object tree)
        {
        }

        /// <summary>
        /// Occurs before document publish command.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnBeforePublish(object treeNodeObj, object tree)
        {
        }

        /// <summary>
        /// Occurs after document publish command.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnAfterPublish(object treeNodeObj, object tree)
        {
        }
    }
}
