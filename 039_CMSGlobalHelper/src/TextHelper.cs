namespace CMS.GlobalHelper
{
    /// <summary>
    /// Text helpers.
    /// </summary>
    public static class TextHelper
    {
        /// <summary>
        /// The text cut to the length, ending with "..." when cut.
        /// </summary>
        public static string LimitLength(string text, int maxLength)
        {
            if ((text == null) || (text.Length <= maxLength))
            {
                return text;
            }
            return text.Substring(0, maxLength - 3) + "...";
        }


        /// <summary>
        /// The text with its line ends as HTML line breaks.
        /// </summary>
        public static string EnsureHTMLLineEndings(string text)
        {
            return (text ?? "").Replace("\r\n", "<br />").Replace("\n", "<br />");
        }
    }
}
