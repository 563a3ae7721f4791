using System;
using System.Web;

namespace CMS.Core
{
    /// <summary>
    /// Name of the context that the static objects of the current request or thread belong to.
    /// </summary>
    public static class StaticContext
    {
        [ThreadStatic]
        private static string mThreadContextName;

        private const string ITEM_KEY = "CMSStaticContextName";


        /// <summary>
        /// Current context name, kept per request where a request runs, per thread otherwise.
        /// </summary>
        public static string CurrentContextName
        {
            get
            {
                var context = HttpContext.Current;
                return (context != null) ? context.Items[ITEM_KEY] as string : mThreadContextName;
            }
            set
            {
                var context = HttpContext.Current;
                if (context != null)
                {
                    context.Items[ITEM_KEY] = value;
                }
                else
                {
                    mThreadContextName = value;
                }
            }
        }
    }
}
