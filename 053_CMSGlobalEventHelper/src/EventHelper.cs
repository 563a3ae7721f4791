using System;

using CMS.SettingsProvider;
using CMS.GlobalHelper;

namespace CMS.GlobalEventHelper
{
    /// <summary>
    /// Provides access to custom handlers.
    /// </summary>
    public static class EventHelper
    {
        #region "Variables"

        private static string mHandlersAssemblyName;

        #endregion


        #region "Properties"

        /// <summary>
        /// Gets or sets handlers assembly name. This also provides 
        /// the default namespace.
        /// </summary>
        public static string HandlersAssemblyName
        {
            get
            {
                // Lazy load on first access; a null assigned through the setter makes the next
                // read load from the settings again.
                if (mHandlersAssemblyName == null)
                {
                    // The setting is read only while the cached value is null. If the key is
                    // absent, the default assembly name is used, so a missing setting still
                    // resolves to a name rather than null.
                    mHandlersAssemblyName = ValidationHelper.GetString(SettingsHelper.AppSettings["CMSCustomHandlersAssembly"], "CMS.CustomEventHandler");
                }

                return mHandlersAssemblyName;
            }
            set
            {
                // Setting this changes the assembly and namespace used for every later handler
                // lookup, because each Get method builds its class name from this property.
                mHandlersAssemblyName = value;
            }
        }
        
        #endregion


        #region "Public methods"

        

        /// <summary>
        /// Creates instance of given class name.
        /// </summary>
        /// <param name="className">Class name. Must be in form "ClassName" (i.e. without namespace). </param>
        /// <returns>Class instance.</returns>
        private static object GetHandlerObject(string className)
        {
            // The assembly name doubles as the namespace, so a handler class must sit in a
            // namespace equal to the assembly name. For example, with the default name and
            // "CustomDataHandler" this gives "CMS.CustomEventHandler.CustomDataHandler".
            string fullClassName = HandlersAssemblyName + "." + className;
            object result = ClassHelper.GetClass(HandlersAssemblyName, fullClassName);
            if (result == null)
            {
                // A class that cannot be created is turned into an exception rather than a null
                // result, so callers never receive null from the Get methods below.
                throw new ApplicationException("The class " + className + " couldn't be loaded.");
            }

            return result;
        }


        /// <summary>
        /// Returns true if use of custom event handlers is allowed.
        /// This method is obsolete, use property <see cref="SettingsKeyProvider.UseCustomHandlers"/> instead.
        /// </summary>
        [Obsolete("This method is obsolete, use property SettingsKeyProvider.UseCustomHandlers instead.")]
        public static bool UseCustomHandlers()
        {
            return SettingsKeyProvider.UseCustomHandlers;
        }


        /// <summary>
        /// Returns instance of custom security event handling class.
        /// </summary>
        public static AbstractSecurityHandler GetSecurityHandler()
        {
            // Each call goes through GetHandlerObject, so a new object is requested every time;
            // nothing here caches the handler. The cast throws InvalidCastException if the loaded
            // class does not derive from AbstractSecurityHandler.
            return (AbstractSecurityHandler) GetHandlerObject("CustomSecurityHandler");
        }


        /// <summary>
        /// Returns instance of custom data access event handling class.
        /// </summary>
        /// <remarks>
        /// Returns handler class regardless value in Web.config.
        /// </remarks>
        public static AbstractDataHandler GetDataHandler()
        {
            // The class name is fixed; the handler class in the configured assembly must be named
            // exactly CustomDataHandler and derive from AbstractDataHandler, or the cast fails.
            return (AbstractDataHandler) GetHandlerObject("CustomDataHandler");
        }


        /// <summary>
        /// Returns instance of custom exception handling class.
        /// </summary>
        public static AbstractExceptionHandler GetExceptionHandler()
        {
            // As with the other getters, a missing class raises ApplicationException and a class
            // of the wrong type raises InvalidCastException.
            return (AbstractExceptionHandler) GetHandlerObject("CustomExceptionHandler");
        }


        /// <summary>
        /// Returns instance of custom tree node event handling class.
        /// </summary>
        public static AbstractTreeNodeHandler GetTreeNodeHandler()
        {
            // The handler class must be named CustomTreeNodeHandler and derive from
            // AbstractTreeNodeHandler.
            return (AbstractTreeNodeHandler) GetHandlerObject("CustomTreeNodeHandler");
        }


        /// <summary>
        /// Returns instance of custom workflow event handling class.
        /// </summary>
        public static AbstractWorkflowHandler GetWorkflowHandler()
        {
            // The handler class must be named CustomWorkflowHandler and derive from
            // AbstractWorkflowHandler.
            return (AbstractWorkflowHandler) GetHandlerObject("CustomWorkflowHandler");
        }

        #endregion
    }
}
