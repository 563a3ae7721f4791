using System;
using System.Web.Caching;

using CMS.GlobalHelper;
using CMS.SiteProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// A section whose data comes from the cache when it is there; otherwise the caller loads the data
    /// (LoadData), sets Data and the section stores it for the given minutes when disposed.
    /// </summary>
    public class CachedSection<T> : IDisposable
    {
        private int mCacheMinutes;
        private readonly bool mUseCache;
        private bool mDataSet;
        private T mData;


        /// <summary>
        /// Opens the section: with caching on (useCache and minutes above 0) the cached item of the key
        /// (the custom name, else the name parts joined by '|') is put into data.
        /// </summary>
        public CachedSection(ref T data, int cacheMinutes, bool useCache, string cacheItemName, params object[] cacheItemNameParts)
        {
            mCacheMinutes = cacheMinutes;
            mUseCache = useCache && (cacheMinutes > 0);
            CacheItemName = CacheHelper.GetCacheItemName(cacheItemName, cacheItemNameParts ?? new object[0]);

            T cached;
            if (mUseCache && CacheHelper.TryGetItem(CacheItemName, out cached))
            {
                data = cached;
                LoadData = false;
            }
            else
            {
                LoadData = true;
            }
        }


        /// <summary>
        /// Key of the cached item.
        /// </summary>
        public string CacheItemName { get; private set; }


        /// <summary>
        /// Whether the loaded data will be cached (caching is on).
        /// </summary>
        public bool Cached => mUseCache;


        /// <summary>
        /// Whether the caller must load the data (it was not in the cache).
        /// </summary>
        public bool LoadData { get; private set; }


        /// <summary>
        /// What the stored data depends on (null for nothing but the time).
        /// </summary>
        public CMSCacheDependency CacheDependency { get; set; }


        /// <summary>
        /// Minutes the data stays in the cache (0: not cached).
        /// </summary>
        public int CacheMinutes
        {
            get { return mCacheMinutes; }
            set { mCacheMinutes = value; }
        }


        /// <summary>
        /// The loaded data, stored when the section is disposed.
        /// </summary>
        public T Data
        {
            get
            {
                return mData;
            }
            set
            {
                mData = value;
                mDataSet = true;
            }
        }


        /// <summary>
        /// Stores the loaded data (not null) when caching is on.
        /// </summary>
        public void Dispose()
        {
            if (LoadData && mUseCache && mDataSet && (mData != null))
            {
                CacheDependency dependency = (CacheDependency != null) ? CacheDependency.CreateCacheDependency() : null;
                CacheHelper.Add(CacheItemName, mData, dependency, DateTime.Now.AddMinutes(mCacheMinutes), Cache.NoSlidingExpiration, CacheItemPriority.Normal, null);
            }
        }
    }
}
