using System.Text;

namespace CMS
{
    /// <summary>
    /// Extension methods of StringBuilder.
    /// </summary>
    public static class StringBuilderExtensions
    {
        /// <summary>
        /// Appends the strings in order.
        /// </summary>
        public static StringBuilder Append(this StringBuilder sb, params object[] values)
        {
            foreach (var value in values)
            {
                sb.Append(value);
            }
            return sb;
        }
    }
}
