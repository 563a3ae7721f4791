using System;
using System.Web;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Virtual context of a request: a URL whose path carries the virtual context prefix.
    /// </summary>
    public static class VirtualContext
    {
        /// <summary>
        /// Path segment that starts the virtual context part of a URL.
        /// </summary>
        public const string VirtualContextPrefix = "/cmsctx/";


        /// <summary>
        /// True if the current request is made in a virtual context.
        /// </summary>
        public static bool IsInitialized
        {
            get
            {
                var context = HttpContext.Current;
                return (context != null) && (context.Request.RawUrl.IndexOf(VirtualContextPrefix, StringComparison.OrdinalIgnoreCase) >= 0);
            }
        }
    }
}
