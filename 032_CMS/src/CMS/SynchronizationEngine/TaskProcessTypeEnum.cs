namespace CMS.SynchronizationEngine
{
    /// <summary>
    /// Process types for tasks.
    /// </summary>
    public enum TaskProcessTypeEnum
    {
        /// <summary>
        /// Synchronous per main object.
        /// </summary>
        SyncSnapshot = 0,


        /// <summary>
        /// Asynchronous per main object.
        /// </summary>
        AsyncSnapshot = 1,

        
        /// <summary>
        /// Asynchronous simple, no change identification.
        /// </summary>
        AsyncSimpleSnapshot = 2,


        /// <summary>
        /// Asynchronous simple objects.
        /// </summary>
        AsyncSimple = 3
    }
}
