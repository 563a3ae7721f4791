/*
 * Exposes two macro methods to the engine: one looks up a resource string by key, and the other
 * resolves a custom macro by name through the evaluation context's resolver.
 */
using CMS.GlobalHelper;

namespace CMS.MacroEngine
{
    /// <summary>
    /// General methods of the engine, the targets of the rewritten old macros: {$key$} and {#name#}.
    /// </summary>
    internal class MacroBuiltInMethods : MacroMethodContainer
    {
        [MacroMethod(typeof(string), "Returns the resource string of the key.", 1)]
        [MacroMethodParam(0, "key", typeof(string), "Resource string key.")]
        public static object GetResourceString(EvaluationContext context, params object[] parameters)
        {
            // Reads only the first parameter, converted by GetStringParam with null as its
            // default.
            return ResHelper.GetString(GetStringParam(parameters[0], null));
        }


        [MacroMethod(typeof(object), "Resolves the custom macro of the name.", 1)]
        [MacroMethodParam(0, "name", typeof(string), "Custom macro name.")]
        [MacroMethodParam(1, "parameters", typeof(string), "Custom macro parameters.")]
        public static object ProcessCustomMacro(EvaluationContext context, params object[] parameters)
        {
            string name = GetStringParam(parameters[0], null);
            object result = null;
            bool match;
            // The name goes in as both arguments; the result is returned only on a match, and null
            // otherwise.
            context.Resolver.ResolveCustomMacro(name, name, ref result, out match);
            return match ? result : null;
        }
    }
}
