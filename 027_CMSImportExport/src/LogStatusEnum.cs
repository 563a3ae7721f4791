namespace CMS.ImportExport
{
    /// <summary>
    /// Log status is an indication if what kind of message is logged.
    /// </summary>
    public enum LogStatusEnum
    {
        /// <summary>
        /// Only informational.
        /// </summary>
        Info,


        /// <summary>
        /// Message that informs about error.
        /// </summary>
        Error,


        /// <summary>
        /// Message that informs about warning.
        /// </summary>
        Warning,


        /// <summary>
        /// Message that informs about end of process.
        /// </summary>
        Finish,


        /// <summary>
        /// Message that informs about start of process.
        /// </summary>
        Start
    }
}
