namespace CMS.Polls
{
    /// <summary>
    /// Name and types of polls module objects.
    /// </summary>
    public static class PollsObjectType
    {
        #region "Constants"

        /// <summary>
        /// Poll object type.
        /// </summary>
        public const string POLL = "polls.poll";


        /// <summary>
        /// Group poll object type.
        /// </summary>
        public const string GROUPPOLL = "polls.grouppoll";


        /// <summary>
        /// Poll list object type.
        /// </summary>
        public const string POLLLIST = "polls.polllist";


        /// <summary>
        /// Poll answer object type.
        /// </summary>
        public const string POLLANSWER = "polls.pollanswer";


        /// <summary>
        /// Poll role object type.
        /// </summary>
        public const string POLLROLE = "polls.pollrole";


        /// <summary>
        /// Poll site object type.
        /// </summary>
        public const string POLLSITE = "polls.pollsite";


        /// <summary>
        /// Object type for grouped poll objects.
        /// </summary>
        public const string GROUP_POLLS = "##POLLS##";

        #endregion
    }
}
