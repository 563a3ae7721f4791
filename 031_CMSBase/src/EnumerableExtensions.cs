using System.Collections;
using System.Collections.Generic;

namespace CMS.Base
{
    /// <summary>
    /// Extensions of enumerations.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The items of the enumeration as the type T (items of another type are left out).
        /// </summary>
        public static IEnumerable<T> As<T>(this IEnumerable source)
        {
            foreach (object item in source)
            {
                if (item is T)
                {
                    yield return (T)item;
                }
            }
        }
    }
}
