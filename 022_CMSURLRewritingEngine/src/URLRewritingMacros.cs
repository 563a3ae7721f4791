/*
 * Exposes the current request's route values to macros. Init registers two named sources on the
 * global resolver, both backed by GetCurrentRouteData, which wraps the values in a
 * DictionaryContainer or returns null when no route data is set.
 */
using CMS.MacroEngine;
using CMS.DataEngine;

using System.Web;
using System.Web.Routing;

namespace CMS.URLRewritingEngine
{
    /// <summary>
    /// URL rewriting macros.
    /// </summary>
    internal class URLRewritingMacros
    {
        /// <summary>
        /// Registers macro callbacks for URL rewriting engine.
        /// </summary>
        public static void Init()
        {
            var resolver = MacroContext.GlobalResolver;

            resolver.SetNamedSourceDataCallback("RouteData", x => GetCurrentRouteData(), false);
            // Second name is an alias served by the same callback.
            resolver.SetNamedSourceDataCallback("CurrentRouteData", x => GetCurrentRouteData(), false);
        }


        private static object GetCurrentRouteData()
        {
            var routeData = URLRewritingContext.CurrentRouteData;
            // Without route data the macro source resolves to null.
            if (routeData == null)
            {
                return null;
            }

            var routeDataContainer = new DictionaryContainer(routeData.Values);
            return routeDataContainer;
        }
    }
}
