using System.Collections.Generic;
using System.Web;

namespace CMS.Base
{
    /// <summary>
    /// Debug of the operations of a request: each logged operation is added to the request's list (HttpContext item "RequestDebug") and its trace, unless DebugHelper.DisableDebug was called.
    /// </summary>
    public static class RequestDebug
    {
        /// <summary>
        /// Logs the operation with its parameter.
        /// </summary>
        public static void LogRequestOperation(string operation, string parameter = null)
        {
            HttpContext context = HttpContext.Current;
            if ((context == null) || DebugHelper.DebugDisabled)
            {
                return;
            }
            var operations = context.Items["RequestDebug"] as List<string>;
            if (operations == null)
            {
                context.Items["RequestDebug"] = operations = new List<string>();
            }
            string entry = (parameter == null) ? operation : operation + " " + parameter;
            operations.Add(entry);
            context.Trace.Write("RequestDebug", entry);
        }
    }
}
