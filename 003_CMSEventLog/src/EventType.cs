namespace CMS.EventLog
{
    /// <summary>
    /// Event types of the event log (one-letter codes stored in EventType; "W" warning and "I" information are used as literals).
    /// </summary>
    public static class EventType
    {
        /// <summary>
        /// Error.
        /// </summary>
        public const string ERROR = "E";
    }
}
