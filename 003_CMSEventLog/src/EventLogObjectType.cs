namespace CMS.EventLog
{
    /// <summary>
    /// Event log object type class.
    /// </summary>
    public static class EventLogObjectType
    {
        #region "Constants"

        /// <summary>
        /// Event type.
        /// </summary>
        public const string EVENT = "cms.eventlog";

        #endregion
    }
}
