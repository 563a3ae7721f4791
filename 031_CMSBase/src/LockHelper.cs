using System;
using System.Threading;

namespace CMS.Base
{
    /// <summary>
    /// Runs code under locks.
    /// </summary>
    public static class LockHelper
    {
        /// <summary>
        /// Runs the action under the lock; a caller finding it running waits for its end and does not run it again.
        /// </summary>
        public static void ExecuteOnce(Action action, object lockObject)
        {
            if (Monitor.TryEnter(lockObject))
            {
                try
                {
                    action();
                }
                finally
                {
                    Monitor.Exit(lockObject);
                }
            }
            else
            {
                lock (lockObject)
                {
                }
            }
        }
    }
}
