using System.Collections;

namespace CMS.DataEngine
{
    /// <summary>
    /// Enumerable whose items may have names (code names), by which they can be listed and sorted.
    /// </summary>
    public interface INamedEnumerable : IEnumerable
    {
        /// <summary>
        /// Whether the items have names.
        /// </summary>
        bool ItemsHaveNames { get; }


        /// <summary>
        /// Whether the items come sorted by their names.
        /// </summary>
        bool SortNames { get; set; }


        /// <summary>
        /// Name of the item.
        /// </summary>
        string GetObjectName(object obj);
    }
}
