using System;

namespace CMS
{
    /// <summary>
    /// Registers a module class or a module metadata class of the assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class RegisterModuleAttribute : Attribute
    {
        /// <summary>
        /// Registered type.
        /// </summary>
        public Type Type
        {
            get;
            private set;
        }


        /// <summary>
        /// Registers the given module or module metadata type.
        /// </summary>
        public RegisterModuleAttribute(Type type)
        {
            Type = type;
        }
    }
}
