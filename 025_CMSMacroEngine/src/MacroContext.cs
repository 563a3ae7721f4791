using System.Web;

using CMS.DataEngine;

namespace CMS.MacroEngine
{
    /// <summary>
    /// The engine's resolvers: the global one, where modules register their sources, and the one of the current request.
    /// </summary>
    public static class MacroContext
    {
        private const string CURRENT_KEY = "CMS.MacroEngine.CurrentResolver";

        private static readonly MacroResolver mGlobalResolver = new MacroResolver();

        [System.ThreadStatic]
        private static MacroResolver mThreadResolver;


        /// <summary>
        /// Root resolver of the application.
        /// </summary>
        public static MacroResolver GlobalResolver
        {
            get { return mGlobalResolver; }
        }


        /// <summary>
        /// Resolver of the current request (or thread outside a request), a child of the global resolver.
        /// </summary>
        public static MacroResolver CurrentResolver
        {
            get
            {
                var http = HttpContext.Current;
                if (http == null)
                {
                    return mThreadResolver ?? (mThreadResolver = GlobalResolver.CreateChild());
                }
                var resolver = http.Items[CURRENT_KEY] as MacroResolver;
                if (resolver == null)
                {
                    http.Items[CURRENT_KEY] = resolver = GlobalResolver.CreateChild();
                }
                return resolver;
            }
            set
            {
                if (HttpContext.Current == null)
                {
                    mThreadResolver = value;
                }
                else
                {
                    HttpContext.Current.Items[CURRENT_KEY] = value;
                }
            }
        }
    }
}
