using System;
using System.Globalization;

namespace CMS
{
    /// <summary>
    /// Culture-independent string operations.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Lower case by the invariant culture.
        /// </summary>
        public static string ToLowerCSafe(this string value)
        {
            return value.ToLower(CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Upper case by the invariant culture.
        /// </summary>
        public static string ToUpperCSafe(this string value)
        {
            return value.ToUpper(CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Compares by the invariant culture.
        /// </summary>
        public static bool EqualsCSafe(this string value, string other, bool ignoreCase = false)
        {
            return string.Equals(value, other, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture);
        }


        /// <summary>
        /// Starts with the prefix, compared by the invariant culture.
        /// </summary>
        public static bool StartsWithCSafe(this string value, string prefix, bool ignoreCase = false)
        {
            return value.StartsWith(prefix, ignoreCase, CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Ends with the suffix, compared by the invariant culture.
        /// </summary>
        public static bool EndsWithCSafe(this string value, string suffix, bool ignoreCase = false)
        {
            return value.EndsWith(suffix, ignoreCase, CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Index of the character.
        /// </summary>
        public static int IndexOfCSafe(this string value, char character)
        {
            return value.IndexOf(character);
        }


        /// <summary>
        /// Index of the text in the value (invariant culture), -1 if not found.
        /// </summary>
        public static int IndexOfCSafe(this string value, string text, bool ignoreCase)
        {
            return value.IndexOf(text, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture);
        }


        /// <summary>
        /// Index of the last occurrence of the character, -1 if not found.
        /// </summary>
        public static int LastIndexOfCSafe(this string value, char character)
        {
            return value.LastIndexOf(character);
        }


        /// <summary>
        /// Index of the last occurrence of the character among the count characters ending at startIndex, -1 if not found
        /// or the start is negative.
        /// </summary>
        public static int LastIndexOfCSafe(this string value, char character, int startIndex, int count)
        {
            return (startIndex < 0) ? -1 : value.LastIndexOf(character, startIndex, count);
        }


        /// <summary>
        /// Index of the text in the string (ordinal), or -1.
        /// </summary>
        public static int IndexOfCSafe(this string value, string text)
        {
            return value.IndexOf(text, StringComparison.Ordinal);
        }
    }
}
