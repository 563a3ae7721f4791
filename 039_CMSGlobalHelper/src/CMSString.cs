namespace CMS.GlobalHelper
{
    /// <summary>
    /// Culture-independent string comparison.
    /// </summary>
    public static class CMSString
    {
        /// <summary>
        /// Compares the strings by the invariant culture.
        /// </summary>
        public static bool Equals(string strA, string strB, bool ignoreCase)
        {
            return strA.EqualsCSafe(strB, ignoreCase);
        }


        /// <summary>
        /// True if the objects are equal as the strings the conversion makes of them (ordinal).
        /// </summary>
        public static bool Equals(object objA, object objB, System.Func<object, string> toString)
        {
            return string.Equals(toString(objA), toString(objB), System.StringComparison.Ordinal);
        }


        /// <summary>
        /// Compares the strings by the invariant culture (less than 0, 0, greater than 0).
        /// </summary>
        public static int Compare(string strA, string strB, bool ignoreCase)
        {
            return string.Compare(strA, strB, System.Globalization.CultureInfo.InvariantCulture, ignoreCase ? System.Globalization.CompareOptions.IgnoreCase : System.Globalization.CompareOptions.None);
        }
    }
}
