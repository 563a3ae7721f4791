using CMS.DataEngine;

namespace CMS.MacroEngine
{
    /// <summary>
    /// Registration of the object collection methods at the engine start.
    /// </summary>
    internal static partial class MacroRegistrations
    {
        /// <summary>
        /// Where, OrderBy, TopN and Columns on every AbstractObjectCollection.
        /// </summary>
        static partial void RegisterCollections()
        {
            MacroMethodContainer.RegisterContainer(typeof(AbstractObjectCollectionMethods), typeof(AbstractObjectCollection));
        }
    }
}
