namespace CMS.EmailEngine
{
    /// <summary>
    /// Status of an e-mail in the queue (stored as its number in CMS_Email.EmailStatus).
    /// </summary>
    public enum EmailStatusEnum
    {
        /// <summary>
        /// Waiting in the queue to be sent.
        /// </summary>
        Waiting = 1,
    }
}
