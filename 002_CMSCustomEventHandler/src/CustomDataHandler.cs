using CMS.GlobalEventHelper;
using CMS.DataEngine;

namespace CMS.CustomEventHandler
{
  /// <summary>
  /// CustomDataHandler class. It is expected this class shall only be modified by merge tool.
  /// </summary>
  public class CustomDataHandler : AbstractDataHandler
  {
    #region "Methods"

    /// <summary>
    /// Before object is inserted.
    /// </summary>
    public override void OnBeforeInsert(object dataObj, object conn)
    {
    }

    /// <summary>
    /// After object is inserted.
    /// </summary>
    public override void OnAfterInsert(object dataObj, object conn)
    {
    }

    /// <summary>
    /// Before object is updated.
    /// </summary>
    public override void OnBeforeUpdate(object dataObj, object conn)
    {
    }

    /// <summary>
    /// After object is updated.
    /// </summary>
    public override void OnAfterUpdate(object dataObj, object conn)
    {
    }

    /// <summary>
    /// Before object is deleted.
    /// </summary>
    public override void OnBeforeDelete(string className, int id, object conn)
    {
    }

    /// <summary>
    /// After object is deleted.
    /// </summary>
    public override void OnAfterDelete(string className, int id, object conn)
    {
    }

    #endregion
  }
}
