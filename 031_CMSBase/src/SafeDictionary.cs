using System.Collections.Generic;

namespace CMS.Base
{
    /// <summary>
    /// Dictionary that several threads can use at once. Reading a missing key gives the default value.
    /// </summary>
    public class SafeDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> mItems = new Dictionary<TKey, TValue>();
        private readonly object mLock = new object();


        /// <summary>
        /// Value of the key; the default value when the key is missing. Setting adds or replaces.
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                lock (mLock)
                {
                    TValue value;
                    return mItems.TryGetValue(key, out value) ? value : default(TValue);
                }
            }
            set
            {
                lock (mLock)
                {
                    mItems[key] = value;
                }
            }
        }


        /// <summary>
        /// Returns true if the key is present.
        /// </summary>
        public bool ContainsKey(TKey key)
        {
            lock (mLock)
            {
                return mItems.ContainsKey(key);
            }
        }


        /// <summary>
        /// Adds the value; throws when the key is already present.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            lock (mLock)
            {
                mItems.Add(key, value);
            }
        }


        /// <summary>
        /// Removes the key, returns false if it was not present.
        /// </summary>
        public bool Remove(TKey key)
        {
            lock (mLock)
            {
                return mItems.Remove(key);
            }
        }


        /// <summary>
        /// Snapshot of the keys, taken under the lock, so enumerating it never races with writers.
        /// </summary>
        public List<TKey> Keys
        {
            get
            {
                lock (mLock)
                {
                    return new List<TKey>(mItems.Keys);
                }
            }
        }


        /// <summary>
        /// Number of items.
        /// </summary>
        public int Count
        {
            get
            {
                lock (mLock)
                {
                    return mItems.Count;
                }
            }
        }


        /// <summary>
        /// Removes all items.
        /// </summary>
        public void Clear()
        {
            lock (mLock)
            {
                mItems.Clear();
            }
        }
    }
}
