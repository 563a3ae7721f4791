namespace CMS.GlobalEventHelper
{
    /// <summary>
    /// Custom tree node event handling base class.
    /// </summary>
    public abstract class AbstractTreeNodeHandler
    {
        /// <summary>
        /// Event occurs before the insert command is executed for the TreeNode.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="parentNodeId">ID of parent node.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnBeforeInsert(object treeNodeObj, int parentNodeId, object tree)
        {
        }

        /// <summary>
        /// Event occurs after the insert command is executed for the TreeNode.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="parentNodeId">ID of parent node.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnAfterInsert(object treeNodeObj, int parentNodeId, object tree)
        {
        }

        /// <summary>
        /// Occurs before new culture version of the document is created.
        /// </summary>
        /// <param name="treeNodeObj">Document node to be updated.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnBeforeInsertNewCultureVersion(object treeNodeObj, object tree)
        {
        }

        /// <summary>
        /// Occurs after new culture version of the document has been created.
        /// </summary>
        /// <param name="treeNodeObj">Created node.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnAfterInsertNewCultureVersion(object treeNodeObj, object tree)
        {
        }

        /// <summary>
        /// Event occurs before the update command is executed for the TreeNode.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnBeforeUpdate(object treeNodeObj, object tree)
        {
        }

        /// <summary>
        /// Event occurs after the update command is executed for the TreeNode.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnAfterUpdate(object treeNodeObj, object tree)
        {
        }

        /// <summary>
        /// Event occurs before the delete command is executed for the TreeNode.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnBeforeDelete(object treeNodeObj, object tree)
        {
        }

        /// <summary>
        /// Event occurs after the delete command is executed for the TreeNode.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnAfterDelete(object treeNodeObj, object tree)
        {
        }

        /// <summary>
        /// Event occurs before the move command is executed for the TreeNode.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="targetParentNodeId">ID of new parent node.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnBeforeMove(object treeNodeObj, int targetParentNodeId, object tree)
        {
        }

        /// <summary>
        /// Event occurs after the move command is executed for the TreeNode.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnAfterMove(object treeNodeObj, object tree)
        {
        }

        /// <summary>
        /// Event occurs before the copy command is executed for the TreeNode.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="targetParentNodeId">ID of parent node.</param>
        /// <param name="includeChildNodes">Indicates if child node shall be copied.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual void OnBeforeCopy(object treeNodeObj, int targetParentNodeId, bool includeChildNodes, object tree)
        {
        }
        
        /// <summary>
        /// Event occurs after the copy command is executed for the TreeNode.
        /// </summary>
        /// <param name="treeNodeObj">TreeNode object.</param>
        /// <param name="tree">Instance of TreeProvider object used for operation.</param>
        public virtual object OnAfterCopy(object treeNodeObj, object tree)
        {
            // The copied node is returned so an override can substitute a different object; the
            // default returns the same instance it was given. An override should return a node
            // rather than null unless the caller handles null.
            return treeNodeObj;
        }
    }
}
