using System.Collections;
using System.Web;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Items kept for the rest of the current request, in named storages; nothing is kept outside a request.
    /// </summary>
    public static class RequestStockHelper
    {
        /// <summary>
        /// Keeps the value under the key in the storage.
        /// </summary>
        public static void Add(string storageKey, string key, object value)
        {
            Hashtable storage = GetStorage(storageKey, true);
            if (storage != null)
            {
                storage[key] = value;
            }
        }


        /// <summary>
        /// The value kept under the key in the storage, null for none.
        /// </summary>
        public static object GetItem(string storageKey, string key)
        {
            Hashtable storage = GetStorage(storageKey, false);
            return (storage != null) ? storage[key] : null;
        }


        /// <summary>
        /// Keeps the value under the key.
        /// </summary>
        public static void Add(string key, object value)
        {
            Add("", key, value);
        }


        /// <summary>
        /// Keeps the value under the key (in any case unless caseSensitive) for the rest of the request.
        /// </summary>
        public static void Add(string key, object value, bool caseSensitive)
        {
            Add(caseSensitive ? key : key.ToLowerInvariant(), value);
        }


        /// <summary>
        /// The value kept under the key, null for none.
        /// </summary>
        public static object GetItem(string key)
        {
            return GetItem("", key);
        }


        /// <summary>
        /// Drops the value kept under the key (Add(key, value)).
        /// </summary>
        public static void Remove(string key)
        {
            Hashtable storage = GetStorage("", false);
            if (storage != null)
            {
                storage.Remove(key);
            }
        }


        /// <summary>
        /// True if a value is kept under the key.
        /// </summary>
        public static bool Contains(string key)
        {
            Hashtable storage = GetStorage("", false);
            return (storage != null) && storage.ContainsKey(key);
        }


        /// <summary>
        /// The value kept under the key (in any case unless caseSensitive), null for none.
        /// </summary>
        public static object GetItem(string key, bool caseSensitive)
        {
            return GetItem(caseSensitive ? key : key.ToLowerInvariant());
        }


        private static Hashtable GetStorage(string storageKey, bool create)
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
            {
                return null;
            }
            string name = "RequestStock|" + storageKey;
            var storage = context.Items[name] as Hashtable;
            if ((storage == null) && create)
            {
                storage = new Hashtable();
                context.Items[name] = storage;
            }
            return storage;
        }
    }
}
