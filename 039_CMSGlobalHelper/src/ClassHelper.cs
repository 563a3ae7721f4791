using System;
using System.Reflection;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Creates objects of classes named by assembly and class name.
    /// </summary>
    public static class ClassHelper
    {
        /// <summary>
        /// New object of the class with the given full name: looked up in the loaded assemblies
        /// (the parts are all built into one assembly), then in the named assembly. Null when the
        /// class is not found.
        /// </summary>
        public static object GetClass(string assemblyName, string className)
        {
            Type type = null;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(className, false);
                if (type != null)
                {
                    break;
                }
            }

            if (type == null)
            {
                try
                {
                    type = Assembly.Load(assemblyName).GetType(className, false);
                }
                catch (Exception)
                {
                    return null;
                }
            }

            return (type == null) ? null : Activator.CreateInstance(type);
        }


        /// <summary>
        /// New object of the class as T (GetClass), null when the class is not found or is no T.
        /// </summary>
        public static T GetClass<T>(string assemblyName, string className)
            where T : class
        {
            return GetClass(assemblyName, className) as T;
        }


        /// <summary>
        /// Empty object of the type: "" for a string, the default of a value type, a new object for a class with
        /// a parameterless constructor, else null (also for a null type).
        /// </summary>
        public static object GetEmptyObject(Type type)
        {
            if (type == null)
            {
                return null;
            }
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsValueType || (!type.IsAbstract && (type.GetConstructor(Type.EmptyTypes) != null)))
            {
                return Activator.CreateInstance(type);
            }
            return null;
        }
    }
}
