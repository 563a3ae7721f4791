using System;

namespace CMS
{
    /// <summary>
    /// Registers the class that holds the data of a custom class (by its class name), so that its type
    /// information can be found by that name like a registered object type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class RegisterCustomClassAttribute : RegisterObjectTypeAttribute
    {
        /// <summary>
        /// Registers the data container class of the class name.
        /// </summary>
        /// <param name="className">Class name</param>
        /// <param name="type">Data container class</param>
        public RegisterCustomClassAttribute(string className, Type type)
            : base(type, className)
        {
        }
    }
}
