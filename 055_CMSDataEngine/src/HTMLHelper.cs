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
    }
}
