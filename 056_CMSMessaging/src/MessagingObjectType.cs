namespace CMS.Messaging
{
    /// <summary>
    /// Contains constants for messaging module object types.
    /// </summary>
    public class MessagingObjectType
    {
        /// <summary>
        /// Message.
        /// </summary>
        public const string MESSAGE = "messaging.message";


        /// <summary>
        /// Contact list.
        /// </summary>
        public const string CONTACTLIST = "messaging.contactlist";


        /// <summary>
        /// Ignore list.
        /// </summary>
        public const string IGNORELIST = "messaging.ignorelist";
    }
}
