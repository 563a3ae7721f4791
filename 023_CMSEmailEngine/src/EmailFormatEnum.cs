namespace CMS.EmailEngine
{
    /// <summary>
    /// Format of an e-mail's body.
    /// </summary>
    public enum EmailFormatEnum
    {
        /// <summary>
        /// HTML body (with the plain text as an alternate view when given).
        /// </summary>
        Html = 0,

        /// <summary>
        /// Plain text body.
        /// </summary>
        PlainText = 1,

        /// <summary>
        /// HTML and plain text.
        /// </summary>
        Both = 2
    }
}
