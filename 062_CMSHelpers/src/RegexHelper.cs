using System.Collections.Concurrent;
using System.Text.RegularExpressions;

namespace CMS.Helpers
{
    /// <summary>
    /// Compiled regular expressions shared by pattern.
    /// </summary>
    public static class RegexHelper
    {
        private static readonly ConcurrentDictionary<string, Regex> mRegexes = new ConcurrentDictionary<string, Regex>();


        /// <summary>
        /// The regular expression of the pattern, made once (compiled, culture-invariant).
        /// </summary>
        public static Regex GetRegex(string pattern)
        {
            return mRegexes.GetOrAdd(pattern, p => new Regex(p, RegexOptions.Compiled | RegexOptions.CultureInvariant));
        }
    }
}
