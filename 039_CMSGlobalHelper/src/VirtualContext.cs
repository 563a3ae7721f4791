using System.Linq;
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


        /// <summary>
        /// True if the virtual context of the request names a user: its part after the prefix
        /// holds the segment "user" followed by the user name ("/cmsctx/user/name/...").
        /// </summary>
        public static bool IsUserInitialized
        {
            get
            {
                if (!IsInitialized)
                {
                    return false;
                }
                string url = HttpContext.Current.Request.RawUrl;
                string part = url.Substring(url.IndexOf(VirtualContextPrefix, StringComparison.OrdinalIgnoreCase) + VirtualContextPrefix.Length);
                string[] segments = part.Split('?')[0].Split('/');
                int index = Array.FindIndex(segments, s => s.Equals("user", StringComparison.OrdinalIgnoreCase));
                return (index >= 0) && (index + 1 < segments.Length) && (segments[index + 1] != "");
            }
        }


        /// <summary>
        /// True if the request is made through a preview link: its virtual context holds the segment "pv".
        /// </summary>
        public static bool IsPreviewLinkInitialized
        {
            get
            {
                return IsInitialized && HttpContext.Current.Request.RawUrl.Split('?')[0].Split('/').Contains("pv", StringComparer.OrdinalIgnoreCase);
            }
        }
    }
}
