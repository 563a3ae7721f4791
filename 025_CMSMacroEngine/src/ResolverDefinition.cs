using CMS.Base;
using CMS.DataEngine;

namespace CMS.MacroEngine
{
    /// <summary>
    /// Base of the classes that define the named macro resolvers of a module.
    /// </summary>
    public abstract class ResolverDefinition
    {
        /// <summary>
        /// Registers the names as string values that the caller supplies when resolving (empty until then).
        /// </summary>
        /// <param name="resolver">Resolver</param>
        /// <param name="names">Value names</param>
        protected static void RegisterStringValues(MacroResolver resolver, string[] names)
        {
            foreach (string name in names)
            {
                resolver.SetNamedSourceData(name, "", false);
            }
        }
    }


    /// <summary>
    /// The named macro resolvers that modules register (ExtendList&lt;MacroResolverStorage, MacroResolver&gt;).
    /// </summary>
    public class MacroResolverStorage
    {
        /// <summary>
        /// The resolver registered under the name, or null.
        /// </summary>
        /// <param name="name">Resolver name</param>
        public static MacroResolver GetRegisteredResolver(string name)
        {
            return ExtendList<MacroResolverStorage, MacroResolver>.Get(name);
        }
    }
}
