namespace CMS.DataEngine
{
    /// <summary>
    /// Provider hashtable of the info objects of one object type, keyed by the given column(s).
    /// Update and Delete are the provider's own changes; Remove drops an entry locally only (when
    /// another server reports a change). There are no web farm tasks yet, so Update and Delete
    /// change this server's table only.
    /// </summary>
    public abstract class ProviderDictionary : ProviderHashtable
    {
        /// <summary>
        /// Dictionary of the object type keyed by the columns.
        /// </summary>
        /// <param name="objectType">Object type of the stored objects</param>
        /// <param name="columnNames">Key column, or key columns joined by ';'</param>
        protected ProviderDictionary(string objectType, string columnNames)
        {
            ObjectType = objectType;
            ColumnNames = columnNames;
            lock (mDictionaries)
            {
                mDictionaries.Add(new System.WeakReference(this));
            }
        }


        private static readonly System.Collections.Generic.List<System.WeakReference> mDictionaries = new System.Collections.Generic.List<System.WeakReference>();


        /// <summary>
        /// The dictionaries made so far (and still used) of the object type.
        /// </summary>
        internal static System.Collections.Generic.List<ProviderDictionary> GetDictionaries(string objectType)
        {
            var result = new System.Collections.Generic.List<ProviderDictionary>();
            lock (mDictionaries)
            {
                foreach (System.WeakReference reference in mDictionaries)
                {
                    var dictionary = reference.Target as ProviderDictionary;
                    if ((dictionary != null) && string.Equals(dictionary.ObjectType, objectType, System.StringComparison.OrdinalIgnoreCase))
                    {
                        result.Add(dictionary);
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Object type of the stored objects.
        /// </summary>
        public string ObjectType { get; private set; }


        /// <summary>
        /// Key column, or key columns joined by ';'.
        /// </summary>
        public string ColumnNames { get; private set; }


        /// <summary>
        /// True when the key has an entry (possibly a stored null for an object known not to exist);
        /// value is the stored object.
        /// </summary>
        public bool Contains(object key, out IInfoObject value)
        {
            object stored;
            bool found = Contains(key, out stored);
            value = stored as IInfoObject;
            return found;
        }


        /// <summary>
        /// Empties the dictionary.
        /// </summary>
        /// <param name="logTasks">Not used: there are no web farm tasks yet</param>
        public void Clear(bool logTasks)
        {
            Clear();
        }
    }


    /// <summary>
    /// Provider dictionary keyed by an integer column (usually the ID).
    /// </summary>
    public class ProviderIntDictionary : ProviderDictionary
    {
        /// <summary>
        /// Dictionary of the object type keyed by the integer column.
        /// </summary>
        public ProviderIntDictionary(string objectType, string columnName)
            : base(objectType, columnName)
        {
        }


        /// <summary>
        /// Stores the object under the key.
        /// </summary>
        public void Update(int key, IInfoObject value)
        {
            this[key] = value;
        }


        /// <summary>
        /// Drops the key's entry.
        /// </summary>
        public void Delete(int key)
        {
            Remove(key);
        }
    }


    /// <summary>
    /// Provider dictionary keyed by a string (a code name, or several columns' values), case-insensitive.
    /// </summary>
    public class ProviderStringDictionary : ProviderDictionary
    {
        /// <summary>
        /// Dictionary of the object type keyed by the column(s), joined by ';'.
        /// </summary>
        public ProviderStringDictionary(string objectType, string columnNames)
            : base(objectType, columnNames)
        {
        }


        /// <summary>
        /// Stores the object under the key.
        /// </summary>
        public void Update(string key, IInfoObject value)
        {
            this[key] = value;
        }


        /// <summary>
        /// Drops the key's entry.
        /// </summary>
        public void Delete(string key)
        {
            Remove(key);
        }
    }


    /// <summary>
    /// Provider dictionary keyed by a GUID column.
    /// </summary>
    public class ProviderGuidDictionary : ProviderDictionary
    {
        /// <summary>
        /// Dictionary of the object type keyed by the GUID column.
        /// </summary>
        public ProviderGuidDictionary(string objectType, string columnName)
            : base(objectType, columnName)
        {
        }


        /// <summary>
        /// Stores the object under the key.
        /// </summary>
        public void Update(System.Guid key, IInfoObject value)
        {
            this[key] = value;
        }


        /// <summary>
        /// Drops the key's entry.
        /// </summary>
        public void Delete(System.Guid key)
        {
            Remove(key);
        }
    }


    /// <summary>
    /// Web farm tasks of the provider dictionaries keyed by TKey.
    /// </summary>
    public static class ProviderDictionary<TKey, TValue>
    {
        /// <summary>
        /// Drops the key (the data) from this server's dictionaries of the object type (the target, before an optional "|columns").
        /// </summary>
        public static void ProcessWebFarmTask(string target, string data, byte[] binaryData)
        {
            string objectType = (target ?? "").Split('|')[0];
            object key = (typeof(TKey) == typeof(int)) ? (object)CMS.GlobalHelper.ValidationHelper.GetInteger(data, 0)
                : (typeof(TKey) == typeof(System.Guid)) ? (object)CMS.GlobalHelper.ValidationHelper.GetGuid(data, System.Guid.Empty) : data;
            foreach (ProviderDictionary dictionary in ProviderDictionary.GetDictionaries(objectType))
            {
                dictionary.Remove(key);
            }
        }
    }
}
