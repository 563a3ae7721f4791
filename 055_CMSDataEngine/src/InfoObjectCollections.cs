using System.Collections;
using System.Collections.Generic;
using System.Linq;

using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// The collections of an object's related objects (children, bindings), one per object type, each
    /// holding the objects whose parent ID is the object's ID.
    /// </summary>
    public class InfoObjectCollections : IEnumerable<InfoObjectCollection>
    {
        private readonly GeneralizedInfo mParent;
        private readonly Dictionary<string, InfoObjectCollection> mCollections = new Dictionary<string, InfoObjectCollection>(System.StringComparer.OrdinalIgnoreCase);
        private bool mLoadBinaryData;


        /// <summary>
        /// Collections of the given types for the object.
        /// </summary>
        public InfoObjectCollections(GeneralizedInfo parent, IEnumerable<string> objectTypes)
        {
            mParent = parent;
            foreach (string type in objectTypes)
            {
                GetCollection(type);
            }
        }


        /// <summary>
        /// The collection of the object type.
        /// </summary>
        public InfoObjectCollection this[string objectType]
        {
            get { return GetCollection(objectType); }
        }


        /// <summary>
        /// Object types of the collections.
        /// </summary>
        public IEnumerable<string> CollectionNames
        {
            get { return mCollections.Keys.ToList(); }
        }


        /// <summary>
        /// Number of collections.
        /// </summary>
        public int Count
        {
            get { return mCollections.Count; }
        }


        /// <summary>
        /// Whether the collections load the binary data of their objects.
        /// </summary>
        public bool LoadBinaryData
        {
            get
            {
                return mLoadBinaryData;
            }
            set
            {
                mLoadBinaryData = value;
                foreach (var collection in mCollections.Values)
                {
                    collection.LoadBinaryData = value;
                }
            }
        }


        private InfoObjectCollection GetCollection(string objectType)
        {
            InfoObjectCollection collection;
            if (!mCollections.TryGetValue(objectType, out collection))
            {
                collection = new InfoObjectCollection(objectType) { LoadBinaryData = mLoadBinaryData };
                TypeInfo typeInfo = TypeInfo.GetTypeInfo(objectType);
                collection.WhereCondition = (typeInfo != null) ? typeInfo.ParentIDColumn + " = " + mParent.ObjectID : "1 = 0";
                if (mParent.IsDisconnected)
                {
                    collection.Load(Enumerable.Empty<BaseInfo>());
                }
                mCollections[objectType] = collection;
            }
            return collection;
        }


        public IEnumerator<InfoObjectCollection> GetEnumerator()
        {
            return mCollections.Values.ToList().GetEnumerator();
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
