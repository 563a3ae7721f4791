namespace CMS.Forums
{
    /// <summary>
    /// Possible forums task types.
    /// </summary>
    public class ForumsTaskType
    {
        /// <summary>
        /// Update forum attachment.
        /// </summary>
        /// <remarks>Value is 'UPDATEFORUMATTACHMENT'.</remarks>
        public const string UpdateForumAttachment = "UPDATEFORUMATTACHMENT";

        /// <summary>
        /// Delete forum attachment.
        /// </summary>
        /// <remarks>Value is 'DELETEFORUMATTACHMENT'.</remarks>
        public const string DeleteForumAttachment = "DELETEFORUMATTACHMENT";
    }
}
