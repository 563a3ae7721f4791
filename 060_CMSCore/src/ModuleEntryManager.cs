using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using CMS.SettingsProvider;

namespace CMS.Core
{
    /// <summary>
    /// Finds, creates and initializes the modules of the application.
    /// </summary>
    public static class ModuleEntryManager
    {
        private static readonly object lockObject = new object();
        private static List<ModuleInfo> mModules = new List<ModuleInfo>();
        private static bool mInitialized;


        /// <summary>
        /// Loaded modules.
        /// </summary>
        public static IEnumerable<ModuleInfo> Modules
        {
            get
            {
                return mModules;
            }
        }


        /// <summary>
        /// Returns true if the module of the given name is loaded.
        /// </summary>
        public static bool IsModuleLoaded(string moduleName)
        {
            return mModules.Any(m => string.Equals(m.Name, moduleName, StringComparison.OrdinalIgnoreCase));
        }


        /// <summary>
        /// Gets the loaded module object of the given name, or null.
        /// </summary>
        public static ModuleEntry GetModule(string moduleName)
        {
            return mModules.Where(m => string.Equals(m.Name, moduleName, StringComparison.OrdinalIgnoreCase)).Select(m => m.Module).FirstOrDefault(m => m != null);
        }


        /// <summary>
        /// Registers the object types of the application assemblies, finds their modules, creates them and runs their pre-initialization and initialization. Runs once.
        /// </summary>
        public static void Init()
        {
            lock (lockObject)
            {
                if (mInitialized)
                {
                    return;
                }
                mInitialized = true;

                var modules = new List<ModuleInfo>();
                foreach (var assembly in GetApplicationAssemblies())
                {
                    foreach (RegisterObjectTypeAttribute attribute in assembly.GetCustomAttributes(typeof(RegisterObjectTypeAttribute), false))
                    {
                        SettingsProvider.TypeInfo.RegisterObjectType(attribute.ObjectType, attribute.Type);
                    }

                    var registered = new HashSet<Type>();
                    foreach (RegisterModuleAttribute attribute in assembly.GetCustomAttributes(typeof(RegisterModuleAttribute), false))
                    {
                        registered.Add(attribute.Type);
                        if (typeof(ModuleMetadata).IsAssignableFrom(attribute.Type))
                        {
                            var metadata = (ModuleMetadata)Activator.CreateInstance(attribute.Type, true);
                            modules.Add(new ModuleInfo(metadata.Name));
                        }
                        else
                        {
                            modules.Add(((ModuleEntry)Activator.CreateInstance(attribute.Type, true)).Info);
                        }
                    }

                    foreach (var type in GetTypes(assembly).Where(t => typeof(ModuleEntry).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters && !registered.Contains(t)))
                    {
                        if (type.GetConstructor(new[] { typeof(ModuleInfo) }) != null)
                        {
                            // Modules of the older kind are named by their namespace
                            modules.Add(((ModuleEntry)Activator.CreateInstance(type, new ModuleInfo(type.Namespace))).Info);
                        }
                        else if (type.GetConstructor(Type.EmptyTypes) != null)
                        {
                            // Custom module loaders
                            modules.Add(((ModuleEntry)Activator.CreateInstance(type)).Info);
                        }
                    }
                }

                // Metadata of a module that has its module object as well is not kept twice
                modules = modules.Where(m => (m.Module != null) || !modules.Any(o => (o.Module != null) && string.Equals(o.Name, m.Name, StringComparison.OrdinalIgnoreCase))).ToList();
                mModules = modules;

                foreach (var info in modules.Where(m => m.Module != null))
                {
                    info.Module.PreInit();
                }
                foreach (var info in modules.Where(m => m.Module != null))
                {
                    info.Module.Init();
                }
            }
        }


        /// <summary>
        /// This assembly and the loaded assemblies that reference it.
        /// </summary>
        private static IEnumerable<Assembly> GetApplicationAssemblies()
        {
            var own = typeof(ModuleEntryManager).Assembly;
            var name = own.GetName().Name;

            return AppDomain.CurrentDomain.GetAssemblies().Where(a => (a == own) || (!a.IsDynamic && a.GetReferencedAssemblies().Any(r => r.Name == name)));
        }


        private static IEnumerable<Type> GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }
    }
}
