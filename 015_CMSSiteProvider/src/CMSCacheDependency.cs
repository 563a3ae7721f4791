using System.Collections.Generic;
using System.Linq;
using System.Web.Caching;

using CMS.GlobalHelper;

namespace CMS.SiteProvider
{
    /// <summary>
    /// What a cached item depends on: files and cache keys (a key touched by CacheHelper.TouchKeys drops the item).
    /// </summary>
    public class CMSCacheDependency
    {
        /// <summary>
        /// Dependency on nothing.
        /// </summary>
        public CMSCacheDependency()
            : this(null, null)
        {
        }


        /// <summary>
        /// Dependency on the files and the cache keys.
        /// </summary>
        public CMSCacheDependency(string[] files, string[] cacheKeys)
        {
            FileNames = files ?? new string[0];
            CacheKeys = cacheKeys ?? new string[0];
        }


        /// <summary>
        /// Files the item depends on.
        /// </summary>
        public string[] FileNames { get; private set; }


        /// <summary>
        /// Cache keys the item depends on (lower case).
        /// </summary>
        public string[] CacheKeys { get; private set; }


        /// <summary>
        /// Whether the dependencies the evaluation tracks by itself are added to these.
        /// </summary>
        public bool IncludeDefaultDependencies { get; set; }


        /// <summary>
        /// The ASP.NET cache dependency, null when there is nothing to depend on; the keys are created
        /// first where missing, since a dependency on a missing key would drop the item at once.
        /// </summary>
        public CacheDependency CreateCacheDependency()
        {
            if ((FileNames.Length == 0) && (CacheKeys.Length == 0))
            {
                return null;
            }
            CacheHelper.TouchKeys(CacheKeys, false, true);
            return new CacheDependency(FileNames, CacheKeys.ToArray());
        }


        /// <summary>
        /// The ASP.NET cache dependency of the files and keys (null for none).
        /// </summary>
        public static implicit operator CacheDependency(CMSCacheDependency dependency)
        {
            return dependency?.CreateCacheDependency();
        }
    }
}
