using System;

namespace CMS.GlobalEventHelper
{
    /// <summary>
    /// Custom exception handling base class.
    /// </summary>
    public abstract class AbstractExceptionHandler
    {
        /// <summary>
        /// Occurs when exception is detected by the application.
        /// </summary>
        /// <param name="e">Original exception.</param>
        public virtual void OnException(Exception e) 
        { 
        }
    }
}
