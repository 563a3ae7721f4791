using System;
using System.Collections.Generic;

using CMS.Core;

namespace CMS.SettingsProvider
{
    /// <summary>
    /// Base class of the modules: registers contexts, commands and object types, and runs its initialization.
    /// </summary>
    public class ModuleEntry
    {
        #region "Variables"

        private readonly Dictionary<string, Func<object[], object>> mCommands = new Dictionary<string, Func<object[], object>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, IContext> mContexts = new Dictionary<string, IContext>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> mObjectTypes = new List<string>();

        #endregion


        #region "Properties"

        /// <summary>
        /// Module settings.
        /// </summary>
        public ModuleInfo Info
        {
            get;
            private set;
        }


        /// <summary>
        /// Module metadata.
        /// </summary>
        public ModuleMetadata Metadata
        {
            get;
            private set;
        }


        /// <summary>
        /// Indicates whether the module can be installed.
        /// </summary>
        public bool IsInstallable
        {
            get;
            private set;
        }


        /// <summary>
        /// Indicates whether the module is found by the module discovery.
        /// </summary>
        public bool IsDiscoverable
        {
            get;
            protected set;
        }


        /// <summary>
        /// All loaded modules.
        /// </summary>
        public static IEnumerable<ModuleInfo> Modules
        {
            get
            {
                return ModuleEntryManager.Modules;
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Creates the module from its settings.
        /// </summary>
        /// <param name="info">Module settings</param>
        public ModuleEntry(ModuleInfo info)
        {
            Info = info;
            Metadata = new ModuleMetadata(info.Name);
            info.Module = this;
            IsDiscoverable = true;
        }


        /// <summary>
        /// Creates the module from its metadata.
        /// </summary>
        /// <param name="metadata">Module metadata</param>
        /// <param name="isInstallable">Indicates whether the module can be installed</param>
        public ModuleEntry(ModuleMetadata metadata, bool isInstallable)
        {
            Metadata = metadata;
            IsInstallable = isInstallable;
            Info = new ModuleInfo(metadata.Name) { Module = this };
            IsDiscoverable = true;
        }

        #endregion


        #region "Initialization"

        /// <summary>
        /// Pre-initializes the module, called by the module loader.
        /// </summary>
        internal void PreInit()
        {
            OnPreInit();
        }


        /// <summary>
        /// Initializes the module, called by the module loader.
        /// </summary>
        internal void Init()
        {
            RegisterContexts();
            RegisterCommands();
            RegisterObjectTypes();
            OnInit();
        }


        /// <summary>
        /// Pre-initialization of the module.
        /// </summary>
        protected virtual void OnPreInit()
        {
        }


        /// <summary>
        /// Initialization of the module.
        /// </summary>
        protected virtual void OnInit()
        {
        }


        /// <summary>
        /// Registers the module contexts.
        /// </summary>
        protected virtual void RegisterContexts()
        {
        }


        /// <summary>
        /// Registers the module commands.
        /// </summary>
        protected virtual void RegisterCommands()
        {
        }


        /// <summary>
        /// Registers the module object types.
        /// </summary>
        protected virtual void RegisterObjectTypes()
        {
        }


        /// <summary>
        /// Clears the module hashtables.
        /// </summary>
        /// <param name="logTasks">Log web farm tasks</param>
        public virtual void ClearHashtables(bool logTasks)
        {
        }

        #endregion


        #region "Registration"

        /// <summary>
        /// Registers the context object under the given name.
        /// </summary>
        protected void RegisterContext(string name, IContext context)
        {
            mContexts[name] = context;
        }


        /// <summary>
        /// Registers the command under the given name.
        /// </summary>
        protected void RegisterCommand(string name, Func<object[], object> command)
        {
            mCommands[name] = command;
        }


        /// <summary>
        /// Registers the object type name of this module and its info class.
        /// </summary>
        protected void RegisterObjectType<InfoType>(string objectType)
        {
            mObjectTypes.Add(objectType);
            TypeInfo.RegisterObjectType(objectType, typeof(InfoType));
        }


        /// <summary>
        /// Gets the object types registered by the module.
        /// </summary>
        public List<string> GetRegisteredObjectTypes()
        {
            return new List<string>(mObjectTypes);
        }


        /// <summary>
        /// Runs the module command.
        /// </summary>
        /// <param name="commandName">Command name</param>
        /// <param name="parameters">Command parameters</param>
        public object ProcessCommand(string commandName, object[] parameters)
        {
            Func<object[], object> command;
            if (!mCommands.TryGetValue(commandName, out command))
            {
                throw new NotSupportedException("[ModuleEntry.ProcessCommand]: Module '" + Info.Name + "' has no command '" + commandName + "'.");
            }

            return command(parameters);
        }


        /// <summary>
        /// Gets the context registered by the module, or null.
        /// </summary>
        public IContext GetContext(string name)
        {
            IContext context;
            return mContexts.TryGetValue(name, out context) ? context : null;
        }

        #endregion


        #region "Static methods"

        /// <summary>
        /// Returns true if the module of the given name is loaded.
        /// </summary>
        public static bool IsModuleLoaded(string moduleName)
        {
            return ModuleEntryManager.IsModuleLoaded(moduleName);
        }


        /// <summary>
        /// Runs the command of the given module. Returns null if the module is not loaded.
        /// </summary>
        /// <param name="moduleName">Module name</param>
        /// <param name="commandName">Command name</param>
        /// <param name="parameters">Command parameters</param>
        public static object ProcessModuleCommand(string moduleName, string commandName, object[] parameters)
        {
            var module = ModuleEntryManager.GetModule(moduleName);
            if (module == null)
            {
                return null;
            }

            return module.ProcessCommand(commandName, parameters);
        }


        /// <summary>
        /// Gets the context object of the given name from the loaded modules, or null.
        /// </summary>
        public static IContext GetModuleContext(string name)
        {
            foreach (var info in Modules)
            {
                var context = (info.Module != null) ? info.Module.GetContext(name) : null;
                if (context != null)
                {
                    return context;
                }
            }

            return null;
        }

        #endregion
    }
}
