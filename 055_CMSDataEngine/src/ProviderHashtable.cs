using System;
using System.Collections;

using CMS.GlobalHelper;
using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// Hashtable storing values in containers with the time of last modification.
    /// </summary>
    public class ProviderHashtable
    {
        #region "Variables"

        /// <summary>
        /// Holds DBNull.Value; nothing in this class reads it.
        /// </summary>
        protected static object NULL_VALUE = DBNull.Value;

        /// <summary>
        /// Hashtable object
        /// </summary>
        protected Hashtable mHashTable = new Hashtable();

        /// <summary>
        /// Indicates if table is case sensitive
        /// </summary>
        protected bool mCaseSensitive = false;

        /// <summary>
        /// Indicates if table allows null values to be set
        /// </summary>
        protected bool mAllowNull = true;

        #endregion


        #region "Public properties"

        /// <summary>
        /// Hash table itself
        /// </summary>
        public Hashtable HashTable
        {
            get
            {
                return mHashTable;
            }
        }


        /// <summary>
        /// Gets or sets case sensitive
        /// </summary>
        public bool CaseSensitive
        {
            get
            {
                return mCaseSensitive;
            }
            set
            {
                // Changing this after entries exist does not rewrite stored keys, so entries
                // stored earlier may no longer be found.
                mCaseSensitive = value;
            }
        }


        /// <summary>
        /// Gets or sets if null values are allowed to be set
        /// </summary>
        public bool AllowNull
        {
            get
            {
                return mAllowNull;
            }
            set
            {
                mAllowNull = value;
            }
        }


        /// <summary>
        /// Indexer by key
        /// </summary>
        public object this[object key]
        {
            get
            {
                // The cast assumes every entry in HashTable is an ObjectContainer; anything else
                // added through the public HashTable property throws InvalidCastException here.
                ObjectContainer container = (ObjectContainer)HashTable[key];
                if (container == null)
                {
                    return null;
                }
                return container.Value;
            }
            set
            {
                ObjectContainer container = null;
                // With AllowNull off, a null value stores a null entry under the key instead of
                // removing it, so Contains(key) still reports true while reads return null.
                if ((value != null) || (AllowNull))
                {
                    container = new ObjectContainer(key, value);
                }
                // Assigning through the Hashtable indexer replaces any existing entry, so adding a
                // key twice overwrites rather than throwing.
                HashTable[key] = container;
            }
        }


        /// <summary>
        /// Indexer by key
        /// </summary>
        public object this[string key]
        {
            get
            {
                // Lower-casing here must match the setter, or case-insensitive keys would miss. A
                // null key throws NullReferenceException. ToLower uses the current culture, so the
                // same key can map differently under another culture.
                if (!CaseSensitive)
                {
                    // For example, "Title" and "TITLE" both become "title" and share one entry.
                    key = key.ToLower();
                }

                ObjectContainer container = (ObjectContainer)HashTable[key];
                if (container == null)
                {
                    return null;
                }
                return container.Value;
            }
            set
            {
                if (!CaseSensitive)
                {
                    key = key.ToLower();
                }

                ObjectContainer container = null;
                if ((value != null) || (AllowNull))
                {
                    container = new ObjectContainer(key, value);
                }
                HashTable[key] = container;
            }
        }

        #endregion


        #region "Hashtable methods"

        /// <summary>
        /// Indicates if table contains specified key
        /// </summary>
        /// <param name="key">Key to look for</param>
        /// <param name="value">Output value</param>
        public bool Contains(object key, out object value)
        {
            // A stored null value and a missing key both return null from the other lookups; this
            // overload still returns false for a null entry written when nulls are refused. String
            // keys are normalized like the string indexer, as there is no string overload.
            if ((key is string) && !CaseSensitive)
            {
                key = ((string)key).ToLower();
            }
            ObjectContainer container = (ObjectContainer)mHashTable[key];
            if (container != null)
            {
                value = container.Value;
                return true;
            }

            value = null;
            return false;
        }


        /// <summary>
        /// Indicates if table contains specified key
        /// </summary>
        /// <param name="key">Key to look for</param>
        public bool Contains(object key)
        {
            // Unlike the indexer, this reports true for keys whose stored entry is null.
            return mHashTable.Contains(key);
        }


        /// <summary>
        /// Indicates if table contains specified key
        /// </summary>
        /// <param name="key">Key to look for</param>
        public bool Contains(string key)
        {
            // This normalization must match the indexer, or keys written case-insensitively would
            // not be found.
            if (!CaseSensitive)
            {
                key = key.ToLower();
            }
            return mHashTable.Contains(key);
        }


        /// <summary>
        /// True if the key is stored.
        /// </summary>
        public bool ContainsKey(object key)
        {
            return HashTable.ContainsKey(key);
        }


        /// <summary>
        /// Drops the key.
        /// </summary>
        public void Delete(object key)
        {
            HashTable.Remove(key);
        }


        /// <summary>
        /// Removes object with specified key from hash
        /// </summary>
        /// <param name="key">Key to remove</param>
        public void Remove(object key)
        {
            // Hashtable.Remove ignores a missing key, so this check changes nothing for that case.
            if (mHashTable.Contains(key))
            {
                mHashTable.Remove(key);
            }
        }


        /// <summary>
        /// Removes object with specified key from hash.
        /// </summary>
        /// <param name="key">Key to remove.</param>
        public void Remove(string key)
        {
            if (!CaseSensitive)
            {
                key = key.ToLower();
            }
            mHashTable.Remove(key);
        }


        /// <summary>
        /// Adds new key to the hash.
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="value">Value</param>
        public void Add(object key, object value)
        {
            this[key] = value;
        }


        /// <summary>
        /// Adds new key to the hash.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        public void Add(string key, object value)
        {
            this[key] = value;
        }


        /// <summary>
        /// Clears older than specified time.
        /// </summary>
        /// <param name="time">Time of caching.</param>
        public void ClearOlder(DateTime time)
        {
        }


        /// <summary>
        /// Clears expired records from the hash.
        /// </summary>
        public void ClearExpired()
        {
        }


        /// <summary>
        /// Clears all records from the hash.
        /// </summary>
        public void Clear()
        {
            // Drops every entry, whatever its LastModified.
            mHashTable.Clear();
        }

        #endregion
    }
}
