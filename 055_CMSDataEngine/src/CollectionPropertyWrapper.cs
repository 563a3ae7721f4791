using System.Collections;

namespace CMS.DataEngine
{
    /// <summary>
    /// Enumerates one property of each object of a collection, as ObjectProperty items.
    /// </summary>
    /// <typeparam name="T">Type of the objects</typeparam>
    public class CollectionPropertyWrapper<T> : IEnumerable
        where T : BaseInfo
    {
        /// <summary>
        /// Wrapper of the property of the collection's objects.
        /// </summary>
        public CollectionPropertyWrapper(InfoObjectCollection collection, string propertyName)
        {
            Collection = collection;
            PropertyName = propertyName;
        }


        /// <summary>
        /// The wrapped collection.
        /// </summary>
        public InfoObjectCollection Collection { get; protected set; }


        /// <summary>
        /// Name of the wrapped property.
        /// </summary>
        public string PropertyName { get; private set; }


        /// <summary>
        /// The property of the object.
        /// </summary>
        protected virtual ObjectProperty GetProperty(T obj)
        {
            return new ObjectProperty(obj, PropertyName);
        }


        public IEnumerator GetEnumerator()
        {
            if (Collection == null)
            {
                yield break;
            }
            foreach (object obj in Collection)
            {
                yield return GetProperty((T)obj);
            }
        }
    }
}
