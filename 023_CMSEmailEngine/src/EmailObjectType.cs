namespace CMS.EmailEngine
{
    /// <summary>
    /// Email object type
    /// </summary>
    public static class EmailObjectType
    {
        #region "Object type constants"

        /// <summary>
        /// Object type: email.
        /// </summary>
        public const string EMAIL = "cms.email";


        /// <summary>
        /// Object type: emailattachment.
        /// </summary>
        public const string EMAILATTACHMENT = "cms.emailattachment";


        /// <summary>
        /// Object type: emailtemplate.
        /// </summary>
        public const string EMAILTEMPLATE = "cms.emailtemplate";


        /// <summary>
        /// Object type: smtpserver.
        /// </summary>
        public const string SMTPSERVER = "cms.smtpserver";


        /// <summary>
        /// Object type: attachmentforemail.
        /// </summary>
        public const string ATTACHMENTFOREMAIL = "cms.attachmentforemail";

        /// <summary>
        /// Object type: emailuser.
        /// </summary>
        public const string EMAILUSER = "cms.emailuser";

        /// <summary>
        /// Object type: smtpserver bindings
        /// </summary>
        public const string SMTPSERVERSITE = "cms.smtpserversite";
        #endregion
    }
}
