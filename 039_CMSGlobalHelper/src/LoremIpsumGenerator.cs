using System.Text;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Placeholder text for layouts.
    /// </summary>
    public static class LoremIpsumGenerator
    {
        private const string TEXT = "Lorem ipsum dolor sit amet, consectetur adipiscing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua. Ut enim ad minim veniam, quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur. Excepteur sint occaecat cupidatat non proident, sunt in culpa qui officia deserunt mollit anim id est laborum. ";


        /// <summary>
        /// The placeholder text repeated up to the given length (cut there); "" for 0 or less.
        /// </summary>
        public static string GetTextByLength(int length)
        {
            if (length <= 0)
            {
                return "";
            }
            var sb = new StringBuilder(length + TEXT.Length);
            while (sb.Length < length)
            {
                sb.Append(TEXT);
            }
            return sb.ToString(0, length);
        }
    }
}
