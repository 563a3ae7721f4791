using System.Text.RegularExpressions;
using System.Web;

namespace CMS.DataEngine
{
    /// <summary>
    /// HTML text helpers.
    /// </summary>
    public static class HTMLHelper
    {
        /// <summary>
        /// The text with the HTML special characters encoded.
        /// </summary>
        public static string HTMLEncode(string inputText)
        {
            return HttpUtility.HtmlEncode(inputText);
        }


        /// <summary>
        /// Plain text of the HTML: script and style elements go with their content, every other tag
        /// is replaced by tagReplacement, entities are decoded; without keepNewLines line breaks
        /// become spaces.
        /// </summary>
        /// <param name="htmlText">HTML text</param>
        /// <param name="keepNewLines">Keep the line breaks of the text</param>
        /// <param name="tagReplacement">Text put in place of each tag</param>
        public static string StripTags(string htmlText, bool keepNewLines, string tagReplacement)
        {
            if (string.IsNullOrEmpty(htmlText))
            {
                return htmlText;
            }
            string text = Regex.Replace(htmlText, @"<(script|style)\b.*?</\1\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = HttpUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", tagReplacement ?? ""));
            return keepNewLines ? text : Regex.Replace(text, @"\r?\n", " ");
        }
    

        /// <summary>
        /// The text with every line ending (CRLF, CR, LF) replaced by the given one.
        /// </summary>
        public static string EnsureLineEnding(string text, string lineEnding)
        {
            return System.Text.RegularExpressions.Regex.Replace(text ?? "", "\r\n|\r|\n", lineEnding);
        }
}
}
