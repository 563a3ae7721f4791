using System.Collections.Generic;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// A figure the health monitoring reports: one global value and, optionally, one value per site.
    /// The values are kept in memory (there are no operating system performance counters here).
    /// </summary>
    public class CMSPerformanceCounter
    {
        private readonly object mLock = new object();
        private readonly Dictionary<string, long> mSiteValues = new Dictionary<string, long>(System.StringComparer.OrdinalIgnoreCase);
        private long mValue;


        /// <summary>
        /// Sets the global value to 0; with includeSites, drops the per-site values too.
        /// </summary>
        /// <param name="includeSites">Also reset the per-site values</param>
        public void Reset(bool includeSites)
        {
            lock (mLock)
            {
                mValue = 0;
                if (includeSites)
                {
                    mSiteValues.Clear();
                }
            }
        }


        /// <summary>
        /// Sets the global value.
        /// </summary>
        public void SetValue(long value)
        {
            SetValue(value, null);
        }


        /// <summary>
        /// Sets the value of the site; a null or empty site name sets the global value.
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="siteName">Site name, or null for the global value</param>
        public void SetValue(long value, string siteName)
        {
            lock (mLock)
            {
                if (string.IsNullOrEmpty(siteName))
                {
                    mValue = value;
                }
                else
                {
                    mSiteValues[siteName] = value;
                }
            }
        }


        /// <summary>
        /// Adds to the global value (a negative value subtracts).
        /// </summary>
        public void Increment(long value)
        {
            lock (mLock)
            {
                mValue += value;
            }
        }


        /// <summary>
        /// Value of the site (null or empty: the global value); 0 when the site has none.
        /// </summary>
        /// <param name="siteName">Site name, or null for the global value</param>
        public long GetValue(string siteName)
        {
            lock (mLock)
            {
                if (string.IsNullOrEmpty(siteName))
                {
                    return mValue;
                }

                long value;
                return mSiteValues.TryGetValue(siteName, out value) ? value : 0;
            }
        }


        /// <summary>
        /// Clears the counter: the global value and every site's value.
        /// </summary>
        public void Clear()
        {
            Reset(true);
        }
    }
}
