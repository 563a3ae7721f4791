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
            return GetRegex(pattern, RegexOptions.None);
        }


        /// <summary>
        /// The regular expression of the pattern with the options, made once (compiled, culture-invariant).
        /// </summary>
        public static Regex GetRegex(string pattern, RegexOptions options)
        {
            return mRegexes.GetOrAdd((int)options + "|" + pattern, key => new Regex(pattern, options | RegexOptions.Compiled | RegexOptions.CultureInvariant));
        }


        /// <summary>
        /// Options of the regular expressions of the application: compiled, culture invariant.
        /// </summary>
        public const RegexOptions DefaultOptions = RegexOptions.Compiled | RegexOptions.CultureInvariant;
    }
}
