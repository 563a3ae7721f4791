using CMS.Core;

namespace CMS.Base
{
    /// <summary>
    /// CMS static object instance manager which manages a unique static variable for each HttpContext instance in case of multiple contexts and for the main context only in case of a single context.
    /// </summary>
    public abstract class CMSStatic
    {
        #region "Variables"

        /// <summary>
        /// Indicates if only the main context is used.
        /// </summary>
        internal static bool MainContextOnly = true;

        #endregion


        #region "Properties"

        /// <summary>
        /// Indicates if multiple contexts are used.
        /// </summary>
        public static bool MultipleContextsUsed
        {
            get
            {
                // Derived from MainContextOnly, which starts true, so this is false until
                // something internal switches to multiple contexts.
                return !MainContextOnly;
            }
        }


        /// <summary>
        /// Identifier of the current context i.e. Thread handling current request with or without associated HttpContext.
        /// </summary>
        public static string CurrentContext
        {
            get
            {
                // Delegates to StaticContext, so the setter changes which context every CMSStatic
                // reads from until set again.
                return StaticContext.CurrentContextName;
            }
            set
            {
                StaticContext.CurrentContextName = value;
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Resizes the storage to the given size.
        /// </summary>
        /// <param name="storageSize">Storage size</param>
        protected internal abstract void ResizeStorage(int storageSize);


        /// <summary>
        /// Resets the value for the given context.
        /// </summary>
        /// <param name="contextIndex">Context index</param>
        protected internal abstract void Reset(int contextIndex);


        /// <summary>
        /// Resets the values.
        /// </summary>
        protected internal abstract void Reset();

        #endregion
    }
}
