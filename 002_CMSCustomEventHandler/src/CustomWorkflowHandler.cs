using CMS.GlobalEventHelper;
using CMS.DataEngine;
using CMS.Workflow;

namespace CMS.CustomEventHandler
{
  /// <summary>
  /// CustomWorkflowHandler class. It is expected this class shall only be modified by merge tool.
  /// </summary>
  public class CustomWorkflowHandler : AbstractWorkflowHandler
  {
    #region "Methods"

    /// <summary>
    /// Before document is check out.
    /// </summary>
    public override void OnBeforeCheckOut(object treeNodeObj, object userInfoObj, object tree)
    {
    }

    /// <summary>
    /// After document is check out.
    /// </summary>
    public override void OnAfterCheckOut(object treeNodeObj, object userInfoObj, object tree)
    {
    }

    /// <summary>
    /// Before document is check in.
    /// </summary>
    public override void OnBeforeCheckIn(object treeNodeObj, object userInfoObj, object tree)
    {
    }

    /// <summary>
    /// After document is check in.
    /// </summary>
    public override void OnAfterCheckIn(object treeNodeObj, object userInfoObj, object tree)
    {
    }

    /// <summary>
    /// Before document is approved.
    /// </summary>
    public override void OnBeforeApprove(object treeNodeObj, object userInfoObj, object tree)
    {
    }

    /// <summary>
    /// After document is approved.
    /// </summary>
    public override void OnAfterApprove(object treeNodeObj, object previousStepObj, object userInfoObj, object tree)
    {
    }

    /// <summary>
    /// Before document is rejected.
    /// </summary>
    public override void OnBeforeReject(object treeNodeObj, object userInfoObj, object tree)
    {
    }

    /// <summary>
    /// After document is rejected.
    /// </summary>
    public override void OnAfterReject(object treeNodeObj, object previousStepObj, object userInfoObj, object tree)
    {
    }

    /// <summary>
    /// Before document is published.
    /// </summary>
    public override void OnBeforePublish(object treeNodeObj, object tree)
    {
    }

    /// <summary>
    /// After document is published.
    /// </summary>
    public override void OnAfterPublish(object treeNodeObj, object tree)
    {
    }

    #endregion
  }
}
