using System;

namespace CMS.Base
{
    /// <summary>
    /// Helper for dictionaries.
    /// </summary>
    [Obsolete("Class is not designed to be used in custom code and will be removed from public API.")]
    public class DictionaryHelper
    {
        #region "Variables"

        /// <summary>
        /// SEPARATOR serapates separate keys.
        /// </summary>
        public static string SEPARATOR = ";";

        /// <summary>
        /// SEPARATORS serapates separate keys.
        /// </summary>
        public static char[] SEPARATORS = new[] { ';' };

        #endregion


        #region "Methods"

        /// <summary>
        /// Gets the first key in the sequence of widgets.
        /// For example the result for "a;b;c" string is "a".
        /// </summary>
        /// <param name="key"> String of keys</param>
        [Obsolete("Use EditableItems.GetFirstKey instead.")]
        public static string GetFirstKey(string key)
        {
            // Uses the first separator only, e.g. "a;b;c" gives index 1 and "a"; a key with no
            // separator is returned whole.
            int index = key.IndexOf(SEPARATOR);
            if (index >= 0)
            {
                // A leading separator gives index 0, so ";b" returns an empty string.
                key = key.Substring(0, index);
            }
            return key;
        }

        #endregion

    }

}
