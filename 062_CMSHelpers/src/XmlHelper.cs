using System.Xml;

namespace CMS.Helpers
{
    /// <summary>
    /// XML text helpers.
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// The text with the XML special characters (&amp; &lt; &gt; &quot; &apos;) encoded.
        /// </summary>
        public static string XMLEncode(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&apos;");
        }


        /// <summary>
        /// The text with the XML entities of XMLEncode decoded.
        /// </summary>
        public static string XMLDecode(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return text.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
        }


        /// <summary>
        /// Value of the node's attribute, "" when the node or the attribute is missing.
        /// </summary>
        public static string GetAttributeValue(XmlNode node, string attributeName)
        {
            XmlAttribute attribute = (node != null) && (node.Attributes != null) ? node.Attributes[attributeName] : null;
            return (attribute != null) ? attribute.Value : "";
        }
    }
}
