using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Caching;

using CMS.SettingsProvider;
using CMS.SiteProvider;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Items of the application cache.
    /// </summary>
    public static class CacheHelper
    {
        private static Cache Cache
        {
            get
            {
                return HttpRuntime.Cache;
            }
        }


        /// <summary>
        /// Cache key: the custom cache item name where one is given, else the key parts joined by '|', in lower case.
        /// </summary>
        /// <param name="cacheItemName">Custom cache item name, or null</param>
        /// <param name="keyParts">Key parts</param>
        public static string GetCacheItemName(object cacheItemName, params object[] keyParts)
        {
            string name = Convert.ToString(cacheItemName);
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }

            return string.Join("|", keyParts.Select(p => Convert.ToString(p))).ToLowerInvariant();
        }


        /// <summary>
        /// Adds the item to the cache.
        /// </summary>
        public static void Add(string key, object value, CacheDependency dependencies, DateTime absoluteExpiration, TimeSpan slidingExpiration, CacheItemPriority priority, CacheItemRemovedCallback onRemoveCallback = null)
        {
            Cache.Insert(key, value, dependencies, absoluteExpiration, slidingExpiration, priority, onRemoveCallback);
        }


        /// <summary>
        /// Gets the cached item, returns false if there is no item of the given type.
        /// </summary>
        public static bool TryGetItem<T>(string key, out T value)
        {
            object item = Cache.Get(key);
            if (item is T)
            {
                value = (T)item;
                return true;
            }

            value = default(T);
            return false;
        }


        /// <summary>
        /// Removes the item from the cache.
        /// </summary>
        public static void Remove(string key)
        {
            Cache.Remove(key);
        }


        /// <summary>
        /// Removes the item from the cache (the keys have no prefix here, so addPrefix changes nothing).
        /// </summary>
        public static void Remove(string key, bool addPrefix, bool keyIsLowerCase, bool logTask)
        {
            Remove(key);
        }


        /// <summary>
        /// Removes the cache items whose keys begin with the prefix (case ignored; the keys have no prefix here, so addPrefix changes nothing).
        /// </summary>
        public static void ClearCache(string prefix, bool addPrefix, bool logTask)
        {
            var keys = new List<string>();
            foreach (System.Collections.DictionaryEntry item in Cache)
            {
                string key = (string)item.Key;
                if (key.StartsWith(prefix ?? "", StringComparison.OrdinalIgnoreCase))
                {
                    keys.Add(key);
                }
            }
            keys.ForEach(Remove);
        }


        /// <summary>
        /// Touches the cache key (see TouchKeys), logging web farm tasks.
        /// </summary>
        public static void TouchKey(string key)
        {
            TouchKeys(new[] { key });
        }


        /// <summary>
        /// Touches the cache key (see TouchKeys).
        /// </summary>
        public static void TouchKey(string key, bool logTasks, bool ensureKey)
        {
            TouchKeys(new[] { key }, logTasks, ensureKey);
        }


        /// <summary>
        /// Touches the cache keys given one a line (see TouchKeys).
        /// </summary>
        public static void TouchKeys(string keys, bool logTasks, bool ensureKeys)
        {
            TouchKeys((keys ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries), logTasks, ensureKeys);
        }


        /// <summary>
        /// Touches the cache keys (see the overload below), logging web farm tasks.
        /// </summary>
        public static void TouchKeys(IEnumerable<string> keys)
        {
            TouchKeys(keys, true, false);
        }


        /// <summary>
        /// Touches the cache keys: stores a dummy item under each key (lower case), so that the cache items depending on the key are dropped.
        /// </summary>
        /// <param name="keys">Keys to touch; null is ignored</param>
        /// <param name="logTasks">Log web farm tasks so that the other servers touch the keys too (there are no web farm tasks yet)</param>
        /// <param name="ensureKeys">Only create the keys that are missing, leaving the existing ones and their dependent items untouched</param>
        public static void TouchKeys(IEnumerable<string> keys, bool logTasks, bool ensureKeys)
        {
            if (keys == null)
            {
                return;
            }

            foreach (string key in keys.Where(k => !string.IsNullOrEmpty(k)).Select(k => k.ToLowerInvariant()))
            {
                if (ensureKeys && (Cache.Get(key) != null))
                {
                    continue;
                }

                // Mono's cache fails to replace a NotRemovable item in place, so the old key goes
                // first (which drops the items depending on it, as touching should).
                Cache.Remove(key);
                Cache.Insert(key, DateTime.Now, null, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.NotRemovable, null);
            }
        }


        /// <summary>
        /// Creates the cache key (lower case) expiring at the time when it is missing; an existing key is left as it is.
        /// </summary>
        public static void EnsureKey(string key, DateTime expiration)
        {
            key = key.ToLowerInvariant();
            if (Cache.Get(key) == null)
            {
                Cache.Insert(key, DateTime.Now, null, expiration, Cache.NoSlidingExpiration);
            }
        }


        /// <summary>
        /// Prefix of the cache keys of cached macro expressions.
        /// </summary>
        public const string BaseCacheKey = "cachedmacro";


        /// <summary>
        /// Folder of the cache kept on disk (the file-system output cache), one subfolder a site.
        /// </summary>
        public static string PersistentDirectory
        {
            get
            {
                return "~/App_Data/Persistent";
            }
        }


        /// <summary>
        /// Minutes the site caches content for (settings key CMSCacheMinutes of the site, else the global one; 0 for none).
        /// </summary>
        public static int CacheMinutes(string siteName)
        {
            return SettingsKeyProvider.GetIntValue((string.IsNullOrEmpty(siteName) ? "" : siteName + ".") + "CMSCacheMinutes");
        }


        /// <summary>
        /// Dependency on the file (its physical path).
        /// </summary>
        public static CMSCacheDependency GetFileCacheDependency(string path)
        {
            return GetCacheDependency(new[] { path }, null);
        }


        /// <summary>
        /// Dependency on the cache keys given in the text, one per line.
        /// </summary>
        public static CMSCacheDependency GetCacheDependency(string dependencies)
        {
            return GetCacheDependency((dependencies ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }


        /// <summary>
        /// Dependency on the cache keys given in the strings, each of one or more lines.
        /// </summary>
        public static CMSCacheDependency GetCacheDependency(IEnumerable<string> dependencies)
        {
            return GetCacheDependency(null, dependencies);
        }


        /// <summary>
        /// Dependency on the files and on the cache keys (lines of the key strings, lower case, duplicates once).
        /// </summary>
        public static CMSCacheDependency GetCacheDependency(IEnumerable<string> files, IEnumerable<string> keys)
        {
            var keyList = (keys ?? Enumerable.Empty<string>())
                .SelectMany(k => (k ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                .Select(k => k.Trim().ToLowerInvariant()).Where(k => k != "").Distinct().ToArray();
            return new CMSCacheDependency((files ?? Enumerable.Empty<string>()).ToArray(), keyList);
        }


        #region "Performance counters"

        /// <summary>
        /// Items removed from the cache.
        /// </summary>
        public static CMSPerformanceCounter Removed { get; } = new CMSPerformanceCounter();

        /// <summary>
        /// Items that expired.
        /// </summary>
        public static CMSPerformanceCounter Expired { get; } = new CMSPerformanceCounter();

        /// <summary>
        /// Items dropped because a dependency changed.
        /// </summary>
        public static CMSPerformanceCounter DependencyChanged { get; } = new CMSPerformanceCounter();

        /// <summary>
        /// Items dropped to free memory.
        /// </summary>
        public static CMSPerformanceCounter Underused { get; } = new CMSPerformanceCounter();

        #endregion


        /// <summary>
        /// Base of the cache keys of content that varies by the view mode, the user (when asked) and the culture (when asked).
        /// </summary>
        public static string GetBaseCacheKey(bool includeUser, bool includeCulture)
        {
            var context = HttpContext.Current;
            string key = Convert.ToString(context?.Session?["CMSViewMode"] ?? "LiveSite");
            if (includeUser)
            {
                key += "|" + ((context?.User?.Identity?.IsAuthenticated == true) ? context.User.Identity.Name : "public");
            }
            if (includeCulture)
            {
                key += "|" + System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            }
            return key.ToLowerInvariant();
        }


        /// <summary>
        /// Cache keys of the dependencies (one a line; lower case, empty lines left out).
        /// </summary>
        public static string[] GetDependencyCacheKeys(string dependencies)
        {
            return (dependencies ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(k => k.Trim().ToLowerInvariant()).Where(k => k != "").ToArray();
        }
    
        /// <summary>
        /// Minutes files (images) of the site are kept in the cache (site setting CMSCacheImages, 0: not cached).
        /// </summary>
        public static int CacheImageMinutes(string siteName)
        {
            return SettingsKeyProvider.GetIntValue(siteName + ".CMSCacheImages");
        }


        /// <summary>
        /// Whether files of the site are kept in the cache.
        /// </summary>
        public static bool CacheImageEnabled(string siteName)
        {
            return CacheImageMinutes(siteName) > 0;
        }


        /// <summary>
        /// Whether a file of the size may be cached (site setting CMSMaxCacheFileSize in kB, 0: any size).
        /// </summary>
        public static bool CacheImageAllowed(string siteName, int size)
        {
            int maxKB = SettingsKeyProvider.GetIntValue(siteName + ".CMSMaxCacheFileSize");
            return (maxKB <= 0) || (size <= maxKB * 1024);
        }


        /// <summary>
        /// Minutes browsers may keep files of the site (site setting CMSClientCacheMinutes).
        /// </summary>
        public static int ClientCacheMinutes(string siteName)
        {
            return SettingsKeyProvider.GetIntValue(siteName + ".CMSClientCacheMinutes");
        }


        /// <summary>
        /// Whether browsers and proxies must revalidate cached files of the site (site setting CMSRevalidateClientCache).
        /// </summary>
        public static bool RevalidateClientCache(string siteName)
        {
            return SettingsKeyProvider.GetBoolValue(siteName + ".CMSRevalidateClientCache");
        }


        /// <summary>
        /// Priority of the cached items.
        /// </summary>
        public static CacheItemPriority CacheItemPriority => CacheItemPriority.Normal;
}
}
