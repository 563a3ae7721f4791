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
    }
}
