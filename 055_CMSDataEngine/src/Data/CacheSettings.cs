using System.Web.Caching;

namespace CMS.DataEngine.Data
{
    /// <summary>
    /// Class containing settings for cache operations
    /// </summary>
    public class CacheSettings
    {
        #region "Variables"

        /// <summary>
        /// Number of minutes to cache the data
        /// </summary>
        protected int mCacheMinutes = 0;


        /// <summary>
        /// Cache dependency
        /// </summary>
        protected CacheDependency mCacheDependency = null;


        #endregion


        #region "Properties"

        /// <summary>
        /// Number of minutes to cache the data
        /// </summary>
        public int CacheMinutes
        {
            get
            {
                // Zero is the initial value; the meaning of zero or negative values is left to the
                // code that reads these settings.
                return this.mCacheMinutes;
            }
            set
            {
                this.mCacheMinutes = value;
            }
        }


        /// <summary>
        /// Cache dependency
        /// </summary>
        public CacheDependency CacheDependency
        {
            get
            {
                // Null by default, meaning the cached data depends on nothing beyond its duration.
                return this.mCacheDependency;
            }
            set
            {
                this.mCacheDependency = value;
            }
        }

        #endregion
    }
}
