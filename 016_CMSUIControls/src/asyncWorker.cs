using System;

namespace CMS.UIControls
{
    #region "Misc definition"

    /// <summary>
    /// Async action delegate
    /// </summary>
    /// <param name="parameter">Action parameter</param>
    public delegate void AsyncAction(object parameter);


    /// <summary>
    /// Values are explicit from 0 to 4, so changing one alters any stored or compared status.
    /// Finished and Error are terminal outcomes, while WaitForFinish means completion is still
    /// pending.
    /// </summary>
    public enum AsyncWorkerStatusEnum
    {
        /// <summary>
        /// Worker stopped
        /// </summary>
        Stopped = 0,
        /// <summary>
        /// Worker running
        /// </summary>
        Running = 1,
        /// <summary>
        /// Worker termiunated with finished status
        /// </summary>
        Finished = 2,
        /// <summary>
        /// Worker terminated with error status
        /// </summary>
        Error = 3,
        /// <summary>
        /// Waiting for worker to finish
        /// </summary>
        WaitForFinish = 4
    }

    #endregion
}
