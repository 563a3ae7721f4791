using System;

namespace CMS.WebAnalytics
{
    /// <summary>
    /// Hits of a statistics code (and object and culture) on a site at a time, to be saved by
    /// HitLogProcessor.
    /// </summary>
    public class LogRecord
    {
        /// <summary>
        /// Statistics code.
        /// </summary>
        public string CodeName { get; set; }

        /// <summary>
        /// Name of the object the hits concern.
        /// </summary>
        public string ObjectName { get; set; }

        /// <summary>
        /// Code name of the site.
        /// </summary>
        public string SiteName { get; set; }

        /// <summary>
        /// Culture code.
        /// </summary>
        public string Culture { get; set; }

        /// <summary>
        /// Time of the hits.
        /// </summary>
        public DateTime LogTime { get; set; }

        /// <summary>
        /// Number of hits.
        /// </summary>
        public int Hits { get; set; }

        /// <summary>
        /// Value of the hits.
        /// </summary>
        public double Value { get; set; }
    }
}
