using CMS.EventLog;
using CMS.GlobalHelper;
using CMS.IO;
using CMS.SiteProvider;
using CMS.SettingsProvider;

namespace CMS.CMSHelper
{
    /// <summary>
    /// Data container for custom macros.
    /// </summary>
    public class CustomMacroContainer : ISimpleDataContainer
    {
        #region "Properties"

        /// <summary>
        /// Context resolver
        /// </summary>
        private ContextResolver mContextResolver;


        /// <summary>
        /// Context resolver
        /// </summary>
        public ContextResolver ContextResovler
        {
            get
            {
                return this.mContextResolver;
            }
            set
            {
                this.mContextResolver = value;
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="resolver">Macro context resolver</param>
        public CustomMacroContainer(ContextResolver resolver)
        {
            // Both properties may be null. Lookups then resolve every macro to null instead of
            // throwing.
            this.ContextResovler = resolver;
        }

        #endregion


        #region "IDataContainer Members"

        /// <summary>
        /// Gets the indexed property.
        /// </summary>
        /// <param name="columnName">Custom macro to resolve.</param>
        public object this[string columnName]
        {
            get
            {
                // Reads go through GetValue. The container is read-only, and any write throws
                // NotSupportedException.
                return this.GetValue(columnName);
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }


        /// <summary>
        /// Returns the value of the specified custom macro.
        /// </summary>
        /// <param name="customMacro">Macro to process.</param>
        public object GetValue(string customMacro)
        {
            object result = null;
            // Without a resolver the result stays null, so a missing resolver looks the same as an
            // unresolved macro.
            if (this.ContextResovler != null)
            {
                // Resolve custom macro or get the macro value from the context
                bool continueWithNext;
                // The macro text is passed both as the name and as the expression. The
                // continueWithNext flag is not used, and result stays null unless the resolver
                // sets it.
                this.ContextResovler.ResolveCustomMacro(customMacro, customMacro, ref result, out continueWithNext);
            }

            return result;
        }


        /// <summary>
        /// Sets the value of specified macro.
        /// </summary>
        /// <param name="customMacro">Macro to set</param>
        /// <param name="value">Value to set</param>
        public bool SetValue(string customMacro, object value)
        {
            // Macros cannot be assigned through this container, so this always throws.
            throw new System.NotSupportedException();
        }

        #endregion
    }


    /// <summary>
    /// Data container for path macros.
    /// </summary>
    public class PathMacroContainer : ISimpleDataContainer
    {
        #region "Properties"

        /// <summary>
        /// Context resolver
        /// </summary>
        private ContextResolver mContextResolver;


        /// <summary>
        /// Context resolver
        /// </summary>
        public ContextResolver ContextResovler
        {
            get
            {
                return this.mContextResolver;
            }
            set
            {
                this.mContextResolver = value;
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor
        /// </summary>       
        /// <param name="resolver">Macro context resolver</param>
        public PathMacroContainer(ContextResolver resolver)
        {
            this.ContextResovler = resolver;
        }

        #endregion


        #region "IDataContainer Members"

        /// <summary>
        /// Gets the indexed property.
        /// </summary>
        /// <param name="columnName">Path macro to resolve.</param>
        public object this[string columnName]
        {
            get
            {
                return this.GetValue(columnName);
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }


        /// <summary>
        /// Returns the value of the specified path macro.
        /// </summary>
        /// <param name="pathMacro">Macro to process.</param>
        public object GetValue(string pathMacro)
        {
            object result = null;
            // Without a resolver every path macro resolves to null.
            if (this.ContextResovler != null)
            {
                // Resolve path macro or get the macro value from the context
                bool continueWithNext;
                // The continueWithNext flag is not used. Result stays null unless the resolver
                // assigns it.
                this.ContextResovler.ResolvePathMacro(pathMacro, ref result, out continueWithNext);
            }

            return result;
        }


        /// <summary>
        /// Sets the value of specified macro.
        /// </summary>
        /// <param name="pathMacro">Macro to set</param>
        /// <param name="value">Value to set</param>
        public bool SetValue(string pathMacro, object value)
        {
            // Path macros are read-only here, so this always throws.
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
