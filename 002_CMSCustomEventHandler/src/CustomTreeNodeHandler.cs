using CMS.GlobalEventHelper;
using CMS.DataEngine;
using CMS.DocumentEngine;

namespace CMS.CustomEventHandler
{
  /// <summary>
  /// CustomTreeNodeHandler class. It is expected this class shall only be modified by merge tool.
  /// </summary>
  public class CustomTreeNodeHandler : AbstractTreeNodeHandler
  {
    #region "Methods"

    /// <summary>
    /// Before page is inserted into tree.
    /// </summary>
    public override void OnBeforeInsert(object treeNodeObj, int parentNodeId, object tree)
    {
    }

    /// <summary>
    /// After page is inserted into tree.
    /// </summary>
    public override void OnAfterInsert(object treeNodeObj, int parentNodeId, object tree)
    {
    }

    /// <summary>
    /// Before page is updated.
    /// </summary>    
    public override void OnBeforeUpdate(object treeNodeObj, object tree)
    {
    }

    /// <summary>
    /// After page is updated.
    /// </summary>    
    public override void OnAfterUpdate(object treeNodeObj, object tree)
    {
    }

    /// <summary>
    /// Before page is deleted.
    /// </summary>
    public override void OnBeforeDelete(object treeNodeObj, object tree)
    {
    }

    /// <summary>
    /// After page is deleted.
    /// </summary>
    public override void OnAfterDelete(object treeNodeObj, object tree)
    {
    }

    /// <summary>
    /// Before page is moved.
    /// </summary>
    public override void OnBeforeMove(object treeNodeObj, int targetParentNodeId, object tree)
    {
    }

    /// <summary>
    /// After page is moved.
    /// </summary>
    public override void OnAfterMove(object treeNodeObj, object tree)
    {
    }

    /// <summary>
    /// Before page is copied.
    /// </summary>
    public override void OnBeforeCopy(object treeNodeObj, int targetParentNodeId, bool includeChildNodes, object tree)
    {
    }

    /// <summary>
    /// After page is copied.
    /// </summary>
    public override object OnAfterCopy(object treeNodeObj, object tree)
    {
        // Unlike the other page hooks, this one returns an object, and the caller receives it as
        // the copied page. Returning treeNodeObj unchanged passes the copy on as it came in.
        // Returning another object would hand that object back in its place, so anything returned
        // should be the page the caller expects to continue with.
        return treeNodeObj;
    }

    #endregion
  }
}
