using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.MacroEngine
{
    /// <summary>
    /// Base class of the classes whose static [MacroMethod] methods "object M(EvaluationContext, params object[])" are macro methods of a target type (or general ones).
    /// </summary>
    public class MacroMethodContainer
    {
        private static readonly object mLock = new object();
        private static readonly Dictionary<Type, Dictionary<string, MacroMethod>> mMethods = new Dictionary<Type, Dictionary<string, MacroMethod>>();


        /// <summary>
        /// Registers the macro methods of the container for the objects of the target type; a null target registers them as general methods.
        /// </summary>
        public static void RegisterContainer(Type containerType, Type targetType)
        {
            targetType = targetType ?? typeof(object);
            lock (mLock)
            {
                Dictionary<string, MacroMethod> methods;
                if (!mMethods.TryGetValue(targetType, out methods))
                {
                    mMethods[targetType] = methods = new Dictionary<string, MacroMethod>(StringComparer.OrdinalIgnoreCase);
                }

                foreach (var mi in containerType.GetMethods(BindingFlags.Public | BindingFlags.Static))
                {
                    var attr = mi.GetCustomAttribute<MacroMethodAttribute>();
                    var args = mi.GetParameters();
                    if ((attr == null) || (args.Length != 2) || (args[0].ParameterType != typeof(EvaluationContext)) || (args[1].ParameterType != typeof(object[])))
                    {
                        continue;
                    }

                    var call = (Func<EvaluationContext, object[], object>)Delegate.CreateDelegate(typeof(Func<EvaluationContext, object[], object>), mi);
                    methods[mi.Name] = new MacroMethod(mi.Name, call)
                    {
                        ReturnType = attr.ReturnType,
                        Comment = attr.Comment,
                        MinimumParameters = attr.MinimumParameters,
                        Parameters = mi.GetCustomAttributes<MacroMethodParamAttribute>().OrderBy(p => p.Index).Select(p => Tuple.Create(p.Name, p.Type, p.Comment)).ToList()
                    };
                }
            }
        }


        /// <summary>
        /// Method of the name callable on the object: from the containers of its type, its base types and interfaces, then from the MacroMethods registrations allowed for it. Null if none.
        /// </summary>
        public static MacroMethod GetMethodForObject(object obj, string name)
        {
            if ((obj == null) || string.IsNullOrEmpty(name))
            {
                return null;
            }

            MacroMethods.EnsureRegistered();

            var types = new List<Type>();
            for (var t = obj.GetType(); t != null; t = t.BaseType)
            {
                types.Add(t);
            }
            types.InsertRange(types.Count - 1, obj.GetType().GetInterfaces());

            lock (mLock)
            {
                foreach (var t in types)
                {
                    Dictionary<string, MacroMethod> methods;
                    MacroMethod method;
                    if (mMethods.TryGetValue(t, out methods) && methods.TryGetValue(name, out method))
                    {
                        return method;
                    }
                }
            }

            var registered = MacroMethods.GetMethod(name);
            if ((registered != null) && (registered.AllowedTypes != null) && registered.AllowedTypes.Any(t => t.IsInstanceOfType(obj)))
            {
                return registered;
            }
            return null;
        }


        /// <summary>
        /// General method of the name: from the general containers, then from MacroMethods. Null if none.
        /// </summary>
        internal static MacroMethod GetGeneralMethod(string name)
        {
            MacroMethods.EnsureRegistered();
            lock (mLock)
            {
                Dictionary<string, MacroMethod> methods;
                MacroMethod method;
                if (mMethods.TryGetValue(typeof(object), out methods) && methods.TryGetValue(name, out method))
                {
                    return method;
                }
            }
            return MacroMethods.GetMethod(name);
        }


        /// <summary>
        /// Parameter as a string ("" for null); culture-formatted values use the given culture.
        /// </summary>
        public static string GetStringParam(object value, string culture)
        {
            var formattable = value as IFormattable;
            if ((formattable != null) && !string.IsNullOrEmpty(culture))
            {
                return formattable.ToString(null, new System.Globalization.CultureInfo(culture));
            }
            return MacroMethods.GetStringParam(value);
        }


        /// <summary>
        /// Parameter as an integer (0 if not a number).
        /// </summary>
        public static int GetIntParam(object value)
        {
            return MacroMethods.GetIntParam(value);
        }
    }
}
