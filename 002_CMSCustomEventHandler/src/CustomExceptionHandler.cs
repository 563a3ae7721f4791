using System;

using CMS.GlobalEventHelper;

namespace CMS.CustomEventHandler
{
  /// <summary>
  /// CustomExceptionHandler class. It is expected this class shall only be modified by merge tool.
  /// </summary>
  public class CustomExceptionHandler : AbstractExceptionHandler
  {
    /// <summary>
    /// It is called when an exception is thrown and no exception has been handled to this time.
    /// </summary>
    /// <param name="e">Exception information</param>
    public override void OnException(Exception e)
    {
    }
  }
}
